/// <summary>
/// Card roll modes: a random, normal or golden outcome.
/// </summary>
public enum RollCardType
{
    Random,
    Normal,
    Golden
}
