/// <summary>
/// Eight upgradable parts, from MaxSpeed and Brake to GearBox, Nos, Body and Reserve.
/// </summary>
public enum UpgradePart
{
    MaxSpeed,
    MaxAcc,
    Brake,
    HorizontalSpeed,
    GearBox,
    Nos,
    Body,
    Reserve
}
