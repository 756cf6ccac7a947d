using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row of one card in the card lists; its button opens the card's info.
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
