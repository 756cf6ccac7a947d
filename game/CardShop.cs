/*
 * Runs a daily offer of two normal cards and one golden card drawn from GameManager's card pools.
 * Update calls RefreshCardShop every frame, which compares today with
 * GameManager.Instance.cardShopTime. When the day has changed it rerolls the three offers through
 * intializeCardsOfDay, and it always writes a countdown to midnight. Start wires each offer to two
 * buttons: one opens the accept panel for buying, the other passes the card to
 * GameManager.CardPanelButtonPressed with true.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CardShop : MonoBehaviour
{
    /// <summary>
    /// Percent threshold compared against the 1 to 100 roll in rollCard.
    /// </summary>
    public float goldCardChance;

    public Button buyNormalCardButton1;
    public Button buyNormalCardButton2;
    public Button buyGoldenCardButton;

    public Button buyNormalCardImgButton1;
    public Button buyNormalCardImgButton2;
    public Button buyGoldenCardImgButton;

    public Image buyNormalCardImage1;
    public Image buyNormalCardImage2;
    public Image buyGoldenCardImage;

    public GameObject acceptPanel;

    public GameObject cardNotification;
    public GameObject cardShopNotification;

    public Card cardHelper1;
    public Card cardHelper2;
    public Card cardHelper3;

    public Text timeText;

    /// <summary>
    /// Builds a key from a prefix and an index, so 2 gives "cardShopId2".
    /// </summary>
    public string getCardShopId(int i)
    {
        return "cardShopId" + i.ToString();
    }

    void Start()
    {
        intializeShopCards();
    }

    void Update()
    {
        RefreshCardShop();
    }

    /// <summary>
    /// Picks a random card id from one pool and returns the cardsSource entry with that id; if no
    /// entry matches, the new Card created here is returned.
    /// </summary>
    public Card rollCard(RollCardType rct)
    {
        int cardId = 0;
        Card returnedCard = new Card();
        int rollNumber = 0;
        // Called before the id pools below are read.
        GameManager.Instance.separateCards();

        if (rct == RollCardType.Random)
        {
            // Range with int bounds excludes the upper bound, so the roll is 1 to 100; a
            // goldCardChance of 15 makes rolls 1 to 15 golden, which is about 15 percent.
            rollNumber = UnityEngine.Random.Range(1, 101);
        }
        else if (rct == RollCardType.Normal)
        {
            // 102 is above any chance up to 100, which forces the normal pool.
            rollNumber = 102;
        }
        else if (rct == RollCardType.Golden)
        {
            // 0 is at or below any non-negative chance, which forces the golden pool.
            rollNumber = 0;
        }

        if (rollNumber <= goldCardChance)
        {
            cardId = GameManager.Instance.goldCardsId[UnityEngine.Random.Range(0, GameManager.Instance.goldCardsId.Count)];
        }
        else
        {
            cardId = GameManager.Instance.normalCardsId[UnityEngine.Random.Range(0, GameManager.Instance.normalCardsId.Count)];
        }

        // The loop does not stop at a match, so if ids repeat, the last entry wins.
        for (int i = 0; i < GameManager.Instance.cardsSource.Count; i++)
        {
            if (cardId == GameManager.Instance.cardsSource[i].id)
            {
                returnedCard = GameManager.Instance.cardsSource[i];
            }
        }

        return returnedCard;
    }

    public void buyCard(Card card)
    {
        acceptPanel.SetActive(true);
        acceptPanel.GetComponent<AcceptPanel>().Setup(card);
    }

    public void buyCardHelper1()
    {
        buyCard(cardHelper1);
    }

    public void buyCardHelper2()
    {
        buyCard(cardHelper2);
    }

    public void buyCardHelper3()
    {
        buyCard(cardHelper3);
    }

    public void buyCardHelper11()
    {
        GameManager.Instance.CardPanelButtonPressed(cardHelper1, true);
    }

    public void buyCardHelper22()
    {
        GameManager.Instance.CardPanelButtonPressed(cardHelper2, true);
    }

    public void buyCardHelper33()
    {
        GameManager.Instance.CardPanelButtonPressed(cardHelper3, true);
    }

    public void buyCardBooster(int cost)
    {
        AudioManager.Instance.Play("openMenu");
        acceptPanel.SetActive(true);
        acceptPanel.GetComponent<AcceptPanel>().SetupBoostCard(cost);
    }
    public void intializeShopCards()
    {
        buyNormalCardImage1.sprite = cardHelper1.icon;
        buyNormalCardImage2.sprite = cardHelper2.icon;
        buyGoldenCardImage.sprite = cardHelper3.icon;
        // Listeners are added only once; later rerolls change just the cardHelper fields and
        // sprites, and the handlers read those fields at click time, so they act on the current
        // offers.
        buyNormalCardButton1.onClick.AddListener(buyCardHelper1);
        buyNormalCardImgButton1.onClick.AddListener(buyCardHelper11);
        buyNormalCardButton2.onClick.AddListener(buyCardHelper2);
        buyNormalCardImgButton2.onClick.AddListener(buyCardHelper22);
        buyGoldenCardButton.onClick.AddListener(buyCardHelper3);
        buyGoldenCardImgButton.onClick.AddListener(buyCardHelper33);
    }

    public void intializeCardsOfDay()
    {
        cardNotification.SetActive(true);
        cardShopNotification.SetActive(true);
        Card firstCard = rollCard(RollCardType.Normal);
        Card secondCard = rollCard(RollCardType.Normal);
        // Rerolls until the two normal offers are different card objects.
        while (firstCard == secondCard)
        {
            secondCard = rollCard(RollCardType.Normal);
        }

        Card goldenCard = rollCard(RollCardType.Golden);
        cardHelper1 = firstCard;
        cardHelper2 = secondCard;
        cardHelper3 = goldenCard;
        buyNormalCardImage1.sprite = cardHelper1.icon;
        buyNormalCardImage2.sprite = cardHelper2.icon;
        buyGoldenCardImage.sprite = cardHelper3.icon;

    }

    public void RefreshCardShop()
    {
        // Within the same year, a later DayOfYear means a new day; any change of year also
        // rerolls.
        if (DateTime.Now.Year == GameManager.Instance.cardShopTime.Year)
        {
            var diff = DateTime.Now.DayOfYear - GameManager.Instance.cardShopTime.DayOfYear;
            
            if (diff > 0)
            {
                intializeCardsOfDay();
                GameManager.Instance.cardShopTime = DateTime.Now;
            }
        }
        else
        {
            intializeCardsOfDay();
            GameManager.Instance.cardShopTime = DateTime.Now;
        }

        // Seconds left until midnight: at 18:30:00 the elapsed time is 66600, which leaves 19800,
        // shown as 05 : 30 : 00.
        var remainsTime = 86400 - (int)DateTime.Now.TimeOfDay.TotalSeconds;
        timeText.text = ChangeToClockForm(remainsTime) + " : ىﺪﻌﺑ ﺩﺎﻬﻨﺸﯿﭘ ﻥﺎﻣﺯ";
    }

    /// <summary>
    /// Takes whole hours from TotalHours, then the minutes and seconds that remain after
    /// subtracting them; 1.5 hours gives 01 : 30 : 00.
    /// </summary>
    string ChangeToClockForm(TimeSpan diff)
    {

        int hours = (int)diff.TotalHours;
        int mins = (int)(diff.TotalMinutes - (hours * 60));
        int secs = (int)(diff.TotalSeconds - (hours * 3600) - (mins * 60));
        string hour = "";
        string min = "";
        string sec = "";

        if (hours < 10)
            hour = "0" + hours.ToString();
        else
            hour = hours.ToString();
        if (mins < 10)
            min = "0" + mins.ToString();
        else
            min = mins.ToString();
        if (secs < 10)
            sec = "0" + secs.ToString();
        else
            sec = secs.ToString();

        return hour + " : " + min + " : " + sec;
    }

    public string ChangeToClockForm(int time)
    {

        // Splits seconds into hours, minutes and seconds: 3725 gives 1, 2 and 5, formatted as 01 :
        // 02 : 05. Values under ten get a leading zero.
        int hours = time / 3600;
        int mins = time % 3600 / 60;
        int secs = time % 3600 % 60;
        string hour = "";
        string min = "";
        string sec = "";

        if (hours < 10)
            hour = "0" + hours.ToString();
        else
            hour = hours.ToString();
        if (mins < 10)
            min = "0" + mins.ToString();
        else
            min = mins.ToString();
        if (secs < 10)
            sec = "0" + secs.ToString();
        else
            sec = secs.ToString();

        return hour + " : " + min + " : " + sec;
    }
}
