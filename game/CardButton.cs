using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row of one card in the card lists; its button opens the card's info. Like BuildingButton it
/// redraws itself every half second, so the level follows card gains.
/// </summary>
public class CardButton : MonoBehaviour
{
    public Button button;
    public Image icon;
    public Text myName;
    public Text levelText;

    private Card card;

    void Start()
    {
        button.onClick.AddListener(OpenCardInfo);
        InvokeRepeating("Main", 0, 0.5f);
    }

    void Main()
    {
        Setup(card);
    }

    public void Setup(Card currentCard)
    {
        card = currentCard;
        icon.sprite = card.icon;
        myName.text = card.name;
        levelText.text = card.level + " : ﺢﻄﺳ";
    }

    void OpenCardInfo()
    {
        GameManager.Instance.CardPanelButtonPressed(card, false);
    }
}
