/*
 * Fills one card-detail panel from a Card, and also runs a queue of newly gained cards that are
 * shown one at a time with animations. Setup writes the name, level, icon, texts, colors and one
 * bonus line per talent, after SetCardType has stored the type label on the card.
 * AddToQueueOfShowNewCard stores a snapshot of the level and bonus text. ShowNewCard reuses Setup
 * and then overwrites those two fields with the snapshot. CloseNewCardPanel and its coroutine
 * remove the head of idleCards, then hide the panel or show the next entry.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardInfo : MonoBehaviour
{
    public Button close;
    public Text myName, level;
    public Text bonusNumber, bonusText;
    public Text boldDiscussion, discussion;
    public Text typeName;
    public Image icon;
    public Image background;
    public GameObject panel;
    public GameObject childPanel;
    public GameObject lockedImages;

    public Sprite goldenBoard, normalBoard;

    public Animator newCardAnim, asgharAnim;
    /// <summary>
    /// Queue of cards waiting to be shown; while the panel is open, index 0 is the card on screen.
    /// </summary>
    public List<IdleCard> idleCards;

    public GameObject asghar;
    bool closingNewCard;

    void Start()
    {
    }

    /// <summary>
    /// With inCardShop true the panel previews the next level: the level text and every bonus use
    /// level + 1, and a level 0 card is not shown as locked.
    /// </summary>
    public void Setup(Card card, bool inCardShop = false)
    {
        myName.text = card.name;
        int currentCardLevel = card.level;
        if (!inCardShop)
            level.text = currentCardLevel + " : ﺢﻄﺳ";
        else
            level.text = (currentCardLevel + 1) + " : ﺢﻄﺳ";
        icon.sprite = card.icon;
        boldDiscussion.text = card.boldDiscussion;
        discussion.text = card.discussion;
        
        // Must run before the next line, because it writes the label into card.typeName.
        SetCardType(card);
        typeName.text = card.typeName;

        
        // Cleared here because both branches below append with +=.
        bonusNumber.text = string.Empty;
        bonusText.text = string.Empty;

        if (card.cardType == CardType.Golden)
        {
            background.sprite = goldenBoard;
            boldDiscussion.color = Color.white;
            discussion.color = new Color(0.81f, 0.81f, 0.81f, 0.7f); 
            myName.color = Color.black;
        } else
        {
            background.sprite = normalBoard;
            boldDiscussion.color = Color.black;
            discussion.color = new Color(0.19f, 0.19f, 0.19f, 0.7f);
            myName.color = Color.white;
        }
     
        // Level 0 outside the shop marks a card that is not unlocked yet, so no bonus numbers are
        // listed.
        if (card.level == 0 && !inCardShop)
        {
            bonusNumber.text += string.Empty;
            bonusText.text += "ﻪﻠﻔﻗ";
            lockedImages.SetActive(true);
        }
        else
        {
            for (int i = 0; i < card.TalentTypeList.Count; i++)
            {
                // Each line after the first gets a newline in both columns, so every number stays
                // on the same row as its talent text.
                if (i >= 1)
                {
                    bonusNumber.text += "\n";
                    bonusText.text += "\n";
                }
                var cardBonus = 0f;
                if (inCardShop)
                    cardBonus = card.GetCardBonus(card.level + 1);
                else
                    cardBonus = card.GetCardBonus(card.level);
                // Cost-reducing talents show x divided by the bonus instead of multiplied: with x
                // = 2 and a bonus of 1.25 the line reads x1.6 rather than x2.5. The "#.##" format
                // keeps at most two decimals and drops trailing zeros.
                if(card.TalentTypeList[i].abilityType == AbilityType.ReduceAllCost|| card.TalentTypeList[i].abilityType == AbilityType.ReduceCost)
                {
                    bonusNumber.text += "x" + (card.TalentTypeList[i].x * (1/cardBonus)).ToString("#.##");
                }
                else
                {
                    bonusNumber.text += "x" + (card.TalentTypeList[i].x * cardBonus).ToString("#.##");
                }
                // Called before discussion is read, so the appended text reflects this talent's
                // current values.
                card.TalentTypeList[i].setTalentDisscusion();
                bonusText.text += card.TalentTypeList[i].discussion;
            }
            lockedImages.SetActive(false);
        }

    }

    /// <summary>
    /// Builds the same bonus column that Setup builds at the card's current level, but without
    /// talent texts; the result serves as the snapshot stored when a card is queued.
    /// </summary>
    public string getBonusText(Card card)
    {
        string bonusText = string.Empty;
        for (int i = 0; i < card.TalentTypeList.Count; i++)
        {
            if (i >= 1)
            {
                bonusText += "\n";
            }
            var cardBonus = card.GetCardBonus(card.level);
            if (card.TalentTypeList[i].abilityType == AbilityType.ReduceAllCost || card.TalentTypeList[i].abilityType == AbilityType.ReduceCost)
            {
                bonusText += "x" + (card.TalentTypeList[i].x * (1 / cardBonus)).ToString("#.##");
            }
            else
            {
                bonusText += "x" + (card.TalentTypeList[i].x * cardBonus).ToString("#.##");
            }
        }
        return bonusText;
    }

    public void Close()
    {
        panel.SetActive(false);
    }

    public void AddToQueueOfShowNewCard(Card card)
    {
        // Level and bonus are copied now, so the popup shows the values from the moment the card
        // was gained.
        idleCards.Add(new IdleCard(card, card.level, getBonusText(card)));
        // Only the first entry of an empty queue opens the panel; later entries wait until the
        // closing coroutine reaches them.
        if(idleCards.Count <= 1)
        {
            ShowNewCard();
        }
        GameManager.Instance.cardShop.cardNotification.SetActive(true);
    }

    public void ShowNewCard()
    {
        asghar.SetActive(true);
        panel.SetActive(true);
        Setup(idleCards[0].card);
        // Overwrites what Setup just wrote: the raw level number and the stored bonus string
        // replace the live values.
        level.text = idleCards[0].level.ToString();
        bonusNumber.text = idleCards[0].bonusNumberStr;
        newCardAnim.SetTrigger("openingNewCard");
        asgharAnim.SetTrigger("hapinessAsghar");
    }

    public void CloseNewCardPanel()
    {
        // A second press during the closing animation would take the next card off the queue too.
        if (closingNewCard)
        {
            return;
        }
        closingNewCard = true;
        newCardAnim.SetTrigger("closingNewCard");
        StartCoroutine(CloseNewCardPanelIEnumerator());
    }

    IEnumerator CloseNewCardPanelIEnumerator()
    {
        // The shown card leaves the queue as soon as closing starts; the 0.5 second wait lets the
        // closing animation play before either the next card appears or the panel hides.
        idleCards.RemoveAt(0);
        yield return new WaitForSeconds(0.5f);
        closingNewCard = false;
        if (idleCards.Count == 0)
        {
            panel.SetActive(false);
            asghar.SetActive(false);
        }
        else
        {
            ShowNewCard();
        }
    }

    /// <summary>
    /// Stores a display label in card.typeName: fixed strings for some types, and for building
    /// types the name of the matching GameManager.Instance.buildings entry by position. Any type
    /// not listed keeps its old label.
    /// </summary>
    public void SetCardType(Card card)
    {
        if (card.cardType == CardType.Golden)
            card.typeName = "ﯽﯾﻼﻃ ﺕﺭﺎﻛ";
        else if (card.cardType == CardType.BurstCash)
            card.typeName = "ﻝﻮﭘ ﻥﺎﻓﻮﻃ";
        else if (card.cardType == CardType.TapProfit)
            card.typeName = "ﭗﺗ";
        else if (card.cardType == CardType.LuckChance)
            card.typeName = "ﯽﺴﻧﺎﺷ ﺵﻮﺧ";
        else if (card.cardType == CardType.Restaurant)
            card.typeName = GameManager.Instance.buildings[0].name;
        else if (card.cardType == CardType.Entertainment)
            card.typeName = GameManager.Instance.buildings[1].name;
        else if (card.cardType == CardType.PostOffice)
            card.typeName = GameManager.Instance.buildings[2].name;
        else if (card.cardType == CardType.PowerPlant)
            card.typeName = GameManager.Instance.buildings[3].name;
        else if (card.cardType == CardType.Hotel)
            card.typeName = GameManager.Instance.buildings[4].name;
        else if (card.cardType == CardType.DepartmentStore)
            card.typeName = GameManager.Instance.buildings[5].name;
        else if (card.cardType == CardType.Armory)
            card.typeName = GameManager.Instance.buildings[6].name;
        else if (card.cardType == CardType.ThemePark)
            card.typeName = GameManager.Instance.buildings[7].name;
        else if (card.cardType == CardType.Bank)
            card.typeName = GameManager.Instance.buildings[8].name;
        else if (card.cardType == CardType.MediaCenter)
            card.typeName = GameManager.Instance.buildings[9].name;
        else if (card.cardType == CardType.Combo)
            card.typeName = "ﻩﺩﺎﻌﻟﺍ ﻕﻮﻓ ﺕﺭﺎﻛ";
    }

}
