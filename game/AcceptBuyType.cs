/// <summary>
/// Two purchase choices: a single card or a whole pack.
/// </summary>
public enum AcceptBuyType
{
    oneCard,
    pack
}
