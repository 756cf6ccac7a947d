/// <summary>
/// Achievement categories; several share names with SkillType members, such as QuickCash and
/// AutoTap.
/// </summary>
public enum AchievmentType
{
    Tap,
    NetWorth,
    BPPs,
    RocketBoy,
    QuickCash,
    BusinessSuperCharged,
    AutoTap,
    CashStack,
    HandOfMidas,
    TechCard,
    PrestigeBonus,
}
