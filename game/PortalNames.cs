/// <summary>
/// The stores the game is published on; PortalManager.MyPortal picks one.
/// </summary>
public enum PortalNames
{
	Apple,
	Play,
	Bazaar
}
