/*
 * Runs a repeating daily login reward. Setup compares the local date with lastDayCollected to
 * advance, keep or reset the day index currentCollectable, and it shows the reward panel dailyObj
 * while that day is uncollected. Start wires the collect button to CollectPrize, which marks the
 * day collected, stamps the current time and pays the reward chosen by the index. Update calls
 * SetupUI every frame, which redraws the calendar, button, timer and labels from
 * currentCollectable, currentState, isCollected and the remainingTime that Setup last stored.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 14-day login calendar, indices 0 to 13. The get* methods return fixed storage key names.
/// </summary>
public class DailyReward : MonoBehaviour
{
    /// <summary>
    /// Index of the day whose reward is offered. Setup moves it forward or resets it, CollectPrize
    /// picks the reward by it, and SetupUI uses it to index the calendar lists.
    /// </summary>
    public int currentCollectable;

    /// <summary>
    /// Time of the last collection, written by CollectPrize. As a field it defaults to
    /// DateTime.MinValue, whose year differs from now, so Setup takes the date-subtraction path,
    /// gets a gap far above 1 and restarts at day 0.
    /// </summary>
    public DateTime lastDayCollected;

    public Button collectButton;

    public Text timerText;

    public Text dayNumberText;
    public Text dayText;

    public Image bigIcon;

    public List<GameObject> selectedIcons;
    public List<GameObject> numbers;
    public List<GameObject> checkMarks;
    public List<Image> icons;

    public Sprite buttonOn;
    public Sprite buttonOff;
    public Image buttonImage;

    public DateTime lastDayCollectedDefault = DateTime.MinValue;

    /// <summary>
    /// True once the current day's reward is taken. Setup clears it when a new day is reached, and
    /// SetupUI uses it to disable the button and show the check mark.
    /// </summary>
    public bool isCollected;
    public bool isIncreased;

    /// <summary>
    /// 0 means the gap is under one day, 1 that the one-day advance has already been applied, and 2
    /// that the reset has already been applied.
    /// </summary>
    public int currentState;

    public GameObject dailyObj;

    /// <summary>
    /// Seconds left until the next local midnight, set only in Setup.
    /// </summary>
    int remainingTime;

    /// <summary>
    /// Suffix for the timer once the reward is collected; the next field is the suffix used while
    /// it can still be collected.
    /// </summary>
    private string nextReward = ": ﯼﺪﻌﺑ ﻩﺰﯾﺎﺟ";
    private string collectableWithin = ": ﺎﺗ ﺖﻓﺎﯾﺭﺩ ﻞﺑﺎﻗ ﻩﺰﯾﺎﺟ";

    public Text disText;

    public string getCurrentCollectable()
    {
        return "dailyCurrentCollectable";
    }

    public string getLastDayCollected()
    {
        return "dailyLastDayCollected";
    }

    public string getIsCollected()
    {
        return "dailyCollected";
    }

    public string getIsIncreased()
    {
        return "dailyIsIncreased";
    }

    public string getCurrentState()
    {
        return "dailyCurrentState";
    }

    void Start()
    {
        // CollectPrize does not test isCollected itself, so a repeat collection is blocked by
        // SetupUI making the button non-interactable while the flag is true.
        collectButton.onClick.AddListener(CollectPrize);
        
    }

    void Update()
    {
        // Redraws every frame, so a change to any of the shared fields shows on the next frame.
        SetupUI();
    }

    /// <summary>
    /// diff is whole days since the last collection, counted in calendar days across a year
    /// boundary too. currentState records which branch already ran for that gap, so the increment or
    /// reset happens once rather than every call.
    /// </summary>
    public void Setup()
    {
        int diff;
        if(DateTime.Now.Year == lastDayCollected.Year)
        {
            // Example: a last collection on day 100 with today on day 102 gives 2, which takes the
            // reset branch.
            diff = DateTime.Now.DayOfYear - lastDayCollected.DayOfYear;
           
        }
        else
        {
            // Across a year boundary a DayOfYear difference would go negative, so whole dates are
            // subtracted instead: 31 December to 1 January gives 1.
            diff = (DateTime.Now.Date - lastDayCollected.Date).Days;
        }
        // At 18:30:00 TotalSeconds is 66600, so 19800 remain, which ChangeToClockForm shows as 05
        // : 30 : 00.
        remainingTime = 86400 - (int)DateTime.Now.TimeOfDay.TotalSeconds;
        if (diff < 1)
        {
            // A gap below 1, including a negative one when the clock is behind lastDayCollected,
            // changes only the state.
            currentState = 0;
        }
        else if (diff == 1)
        {
            // Collecting sets lastDayCollected to now, so a later Setup on that day sees a gap of
            // 0 and sets state 0, which lets the next day's advance run again.
            if (currentState != 1)
            {
                isCollected = false;
                // The next consecutive day moves forward, and after day 13 it wraps back to 0.
                if (currentCollectable < 13)
                {
                    currentCollectable++;
                }
                else if (currentCollectable == 13)
                {
                    currentCollectable = 0;
                }
                currentState = 1;
            }
        }
        else if (diff > 1)
        {
            // Missing more than one day restarts the calendar at the first day.
            if (currentState != 2)
            {
                isCollected = false;
                currentState = 2;
            }
            // Unlike the flag reset, the index is forced to 0 on every call while the gap exceeds
            // one day.
            currentCollectable = 0;
        }
        if (isCollected == false)
            dailyObj.SetActive(true);
        else
            dailyObj.SetActive(false);
    }

    /// <summary>
    /// Pays the reward for currentCollectable. Rewards are diamonds, one day of business profit, or
    /// a card one level higher.
    /// </summary>
    public void CollectPrize()
    {
        // Setting the flag and timestamp first means a Setup run later the same day finds a gap of
        // 0 and leaves the index alone.
        isCollected = true;
        lastDayCollected = DateTime.Now;
        string addingCoinDis = " ﯽﺘﻓﺮﮔ ﺱﺎﻤﻟﺍ ﺎﺗ ";
        // Diamond days add the amount and post a notification with that number appended to the
        // text. Money and card days post no notification here.
        switch (currentCollectable)
        {
            case 0:
                GameManager.Instance.AddValueDiamonds(3);
                GameManager.Instance.notificate(addingCoinDis + 3);
                break;
            case 1:
                GameManager.Instance.AddValueDiamonds(5);
                GameManager.Instance.notificate(addingCoinDis + 5);
                break;
            case 2:
                GameManager.Instance.AddValueDiamonds(7);
                GameManager.Instance.notificate(addingCoinDis + 7);
                break;
            case 3:
                GameManager.Instance.AddValueDiamonds(10);
                GameManager.Instance.notificate(addingCoinDis + 10);
                break;
            case 4:
                GameManager.Instance.AddValueTotalMoney(GameManager.Instance.GetBusinessProfit(86400));
                break;
            case 5:
                GameManager.Instance.AddValueDiamonds(15);
                GameManager.Instance.notificate(addingCoinDis + 15);
                break;
            case 6:

               // Day 6 uses a normal roll. Day 13 below uses RollCardType.Golden with the same
               // level step.
               Card card = GameManager.Instance.cardShop.rollCard(RollCardType.Normal);
                
                // The card from rollCard is the shared source entry, so the level change applies
                // to the card itself.
                card.level += 1;
                card.Use(false);
                GameManager.Instance.shopCardList.RefreshDisplay();
                GameManager.Instance.showNewCard.GetComponent<CardInfo>().AddToQueueOfShowNewCard(card);
                break;
            case 7:
                GameManager.Instance.AddValueDiamonds(3);
                GameManager.Instance.notificate(addingCoinDis + 3);
                break;
            case 8:
                GameManager.Instance.AddValueTotalMoney(GameManager.Instance.GetBusinessProfit(86400));
                break;
            case 9:
                GameManager.Instance.AddValueDiamonds(5);
                GameManager.Instance.notificate(addingCoinDis + 5);
                break;
            case 10:
                GameManager.Instance.AddValueDiamonds(7);
                GameManager.Instance.notificate(addingCoinDis + 7);
                break;
            case 11:
                GameManager.Instance.AddValueDiamonds(10);
                GameManager.Instance.notificate(addingCoinDis + 10);
                break;
            case 12:
                GameManager.Instance.AddValueTotalMoney(GameManager.Instance.GetBusinessProfit(86400));
                break;
            case 13:
                Card newCard = GameManager.Instance.cardShop.rollCard(RollCardType.Golden);
                newCard.level += 1;
                newCard.Use(false);
                GameManager.Instance.showNewCard.GetComponent<CardInfo>().AddToQueueOfShowNewCard(newCard);
                GameManager.Instance.shopCardList.RefreshDisplay();
                break;

        }
    }

    /// <summary>
    /// All three state branches run the same code. Lists must hold at least currentCollectable + 1
    /// entries.
    /// </summary>
    public void SetupUI()
    {
        // The label choice follows the reward kinds in CollectPrize: money on days 4, 8 and 12, a
        // normal card on 6, a golden card on 13, and diamonds otherwise.
        if (currentCollectable == 4 || currentCollectable == 8 || currentCollectable == 12)
        {
            disText.text = "ﻝﻮﭘ ﺵﺭﺎﺑ";
        }
        else if (currentCollectable == 6)
        {
            disText.text = "ﯽﻟﻮﻤﻌﻣ ﺕﺭﺎﮐ";
        }
        else if (currentCollectable == 13)
        {
            disText.text = "ﯽﯾﻼﻃ ﺕﺭﺎﮐ";
        }
        else
        {
            disText.text = "ﺱﺎﻤﻟﺍ";
        }
        // A currentState outside 0 to 2 skips the calendar refresh, while the labels and big icon
        // at the end still update.
        if (currentState == 0)
        {
            selectedIcons[currentCollectable].SetActive(true);
            // When collected, the button is turned off with the off sprite, the timer takes the
            // next-reward suffix, and today's number is swapped for a check mark. Otherwise each
            // of these is reversed.
            if (isCollected == true)
            {
                collectButton.interactable = false;
                buttonImage.sprite = buttonOff;
                timerText.text = ChangeToClockForm(remainingTime) + nextReward;
                numbers[currentCollectable].SetActive(false);
                checkMarks[currentCollectable].SetActive(true);
            }
            else
            {
                collectButton.interactable = true;
                buttonImage.sprite = buttonOn;
                timerText.text = ChangeToClockForm(remainingTime) + collectableWithin;
                numbers[currentCollectable].SetActive(true);
                checkMarks[currentCollectable].SetActive(false);
            }
            // Days before the current one show check marks, and later days show their numbers.
            for (int i = 0; i < checkMarks.Count; i++)
            {
                // The loop bound is checkMarks.Count, but numbers and selectedIcons are indexed
                // with the same i, so they need at least as many entries. Only the current day
                // keeps its selected icon.
                if(i != currentCollectable)
                {
                    if (i < currentCollectable)
                    {
                        numbers[i].SetActive(false);
                        checkMarks[i].SetActive(true);
                    }
                    else
                    {
                        numbers[i].SetActive(true);
                        checkMarks[i].SetActive(false);
                    }
                    selectedIcons[i].SetActive(false);
                }
            
            }

        }
        else if (currentState == 1)
        {
            selectedIcons[currentCollectable].SetActive(true);
            if (isCollected == true)
            {
                collectButton.interactable = false;
                buttonImage.sprite = buttonOff;
                timerText.text = ChangeToClockForm(remainingTime) + nextReward;
                numbers[currentCollectable].SetActive(false);
                checkMarks[currentCollectable].SetActive(true);
            }
            else
            {
                collectButton.interactable = true;
                buttonImage.sprite = buttonOn;
                timerText.text = ChangeToClockForm(remainingTime) + collectableWithin;
                numbers[currentCollectable].SetActive(true);
                checkMarks[currentCollectable].SetActive(false);
            }
            for (int i = 0; i < checkMarks.Count; i++)
            {
                if (i != currentCollectable)
                {
                    if (i < currentCollectable)
                    {
                        numbers[i].SetActive(false);
                        checkMarks[i].SetActive(true);
                    }
                    else
                    {
                        numbers[i].SetActive(true);
                        checkMarks[i].SetActive(false);
                    }
                    selectedIcons[i].SetActive(false);
                }
              
            }
        }
        else if (currentState == 2)
        {
            selectedIcons[currentCollectable].SetActive(true);
            if (isCollected == true)
            {
                collectButton.interactable = false;
                buttonImage.sprite = buttonOff;
                timerText.text = ChangeToClockForm(remainingTime) + nextReward;
                numbers[currentCollectable].SetActive(false);
                checkMarks[currentCollectable].SetActive(true);
            }
            else
            {
                collectButton.interactable = true;
                buttonImage.sprite = buttonOn;
                timerText.text = ChangeToClockForm(remainingTime) + collectableWithin;
                numbers[currentCollectable].SetActive(true);
                checkMarks[currentCollectable].SetActive(false);
            }
            for (int i = 0; i < checkMarks.Count; i++)
            {
                if (i != currentCollectable)
                {
                    if (i < currentCollectable)
                    {
                        numbers[i].SetActive(false);
                        checkMarks[i].SetActive(true);
                    }
                    else
                    {
                        numbers[i].SetActive(true);
                        checkMarks[i].SetActive(false);
                    }
                    selectedIcons[i].SetActive(false);
                }
              
            }
        }
        
        // Days are shown counting from 1.
        dayNumberText.text = (currentCollectable + 1).ToString() + ": ﺯﻭﺭ";
        dayText.text = (currentCollectable + 1).ToString() + " ﺯﻭﺭ : ﻪﻧﺍﺯﻭﺭ ﺰﯾﺍﻮﺟ";
        // The big icon copies the sprite of the current day's entry in icons.
        bigIcon.sprite = icons[currentCollectable].sprite;
    }

    /// <summary>
    /// Splits seconds into hours, minutes and seconds and pads each value below 10 with a leading
    /// zero, so 3725 gives 01 : 02 : 05.
    /// </summary>
    public string ChangeToClockForm(int time)
    {

        // Hours are not capped, so 100 hours or more prints three digits.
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
