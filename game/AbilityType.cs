/// <summary>
/// Kinds of ability effect, from profit upgrades and auto collect to cost reductions.
/// </summary>
public enum AbilityType
{
    UpgradeProfit, //0
    UpgradeAllProfit, //1
    UpgradeTapProfit,//2
    AutoCollect, //3
    UpgradeSkill,//4
    ReduceCost,//5
    ReduceAllCost//6
}
