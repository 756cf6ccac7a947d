/// <summary>
/// Enumerates the selectable ad networks; the six members take implicit values 0 through 5 in
/// declaration order.
/// </summary>
public enum AdTypes
{
	Admob,
	Chartboost,
	Adcolony,
	Adad,
	Adplay,
	Tapsell
}
