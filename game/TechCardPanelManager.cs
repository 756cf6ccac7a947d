using UnityEngine;

/// <summary>
/// Counts the cards the player has received, for the TechCard achievement.
/// </summary>
public class TechCardPanelManager : MonoBehaviour
{
    /// <summary>
    /// Every card received raises that card's level by one, so the count is the sum of the levels.
    /// </summary>
    public int getNumberCards()
    {
        int number = 0;
        for (int i = 0; i < GameManager.Instance.cardsSource.Count; i++)
        {
            number += GameManager.Instance.cardsSource[i].level;
        }
        return number;
    }
}
