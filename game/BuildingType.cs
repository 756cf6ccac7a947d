/// <summary>
/// Ten building kinds, numbered 0 to 9 in declared order.
/// </summary>
public enum BuildingType
{
    Restaurant, //0
    Entertainment, //1
    PostOffice,
    PowerPlant,
    Hotel,
    DepartmentStore,
    Armory,
    ThemePark,
    Bank,
    MediaCenter //9
}
