/// <summary>
/// Five skill kinds, numbered 0 to 4 in declared order.
/// </summary>
public enum SkillType
{
    QuickCash,
    BusinessSuperCharged,
    AutoTap,
    CashStackChance,
    HandOfMidas
}
