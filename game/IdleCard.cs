/// <summary>
/// A card waiting in CardInfo's reveal queue, with the level and bonus text it had when queued.
/// </summary>
[System.Serializable]
public class IdleCard
{
    public Card card;
    public int level;
    public string bonusNumberStr;

    public IdleCard(Card card, int level, string bonusNumberStr)
    {
        this.card = card;
        this.level = level;
        this.bonusNumberStr = bonusNumberStr;
    }
}
