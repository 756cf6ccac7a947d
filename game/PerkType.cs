/// <summary>
/// Seven perk kinds, numbered 0 to 6 in declared order.
/// </summary>
public enum PerkType
{
    MakeItRain,
    ResetSkillCD,
    DoubleProfit,
    BuyDiamond,
    Instagram,
    Telegram,
    Cloth

}
