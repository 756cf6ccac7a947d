/// <summary>
/// Card kinds: four general effects, one card per building kind, then a Combo card.
/// </summary>
public enum CardType
{
    Golden, //0
    BurstCash,
    TapProfit,
    LuckChance,
    Restaurant,
    Entertainment,
    PostOffice,
    PowerPlant,
    Hotel,
    DepartmentStore,
    Armory,
    ThemePark,
    Bank,
    MediaCenter,
    Combo //14
}
