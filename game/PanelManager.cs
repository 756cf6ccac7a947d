/*
 * Keeps the main HUD in step with GameManager and opens or closes every menu and popup. Each frame
 * Update writes money, income, net worth and diamonds into the labels, then refreshes skill icons,
 * the player level, the buy-all button, the diamond popup countdown, the fat cat option button and
 * the rank medal. Once a second, SetupNotifications counts affordable buildings, affordable
 * abilities and collectable achievements for the badge counters. The four main panels open and
 * close through Animator triggers, and the other panels are switched directly with SetActive.
 * Shared state links some calls: OpenNotEnoughtDimondsPanel picks the pack that BuyDiamond later
 * buys, and it holds the diamond popup open against DiamondNotificationWait.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelManager : MonoBehaviour
{
    public Text totalMoneyText;

    /// <summary>
    /// Income label in a longer form; BusinessPerSecondText2 shows the same BPPS value with a
    /// shorter prefix.
    /// </summary>
    public Text BusinessPerSecondText;
    public Text BusinessPerSecondText2;
    /// <summary>
    /// Shows "(unlocked/total)" for abilities, filled in by SetupBuyAllAbility.
    /// </summary>
    public Text abilitiesUnlockNumber;
    public Text maxNetWorth;
    public Text rocketBoyMoneyAmt;
    public Text rocketBoyAcceptMoneyAmt;
    /// <summary>
    /// Enabled only while the first remaining ability is affordable, with its sprite switched
    /// between buyAllAbilityOnImg and buyAllAbilityOffImg to match.
    /// </summary>
    public Button buyAllAbilityButton;

    public Image buyAllAbilityImg;
    public Image rankUpPanelIcon;
    public Image rankUpIcon;

    public Sprite buyAllAbilityOffImg;
    public Sprite buyAllAbilityOnImg;

    /// <summary>
    /// Each badge text is paired with one of the notification image objects below; the image is
    /// hidden whenever the count is zero.
    /// </summary>
    public Text buildingNotificationText;
    public Text abilityNotificationText;
    public Text achievmentNotificationText;

    public Text notEnoughNumberText;
    public Text notEnoughPriceText;
    public GameObject buildingNotificationImage;
    public GameObject abilityNotificationImage;
    public GameObject achievmentNotificationImage;

    public Slider levelSlider;
    public Text levelNameText;

    public Text totalDiomondsText;
    public Text fatCatTimerText;
    public Text doubleProfitTimerText;
    public Text rocketBoyEnableText;
    public Text diamondNotificationText;
    public Text idleIncomeText;

    /// <summary>
    /// One name per twelve player levels, so index = level / 12; any level past the end of the list
    /// reuses the last name.
    /// </summary>
    public List<string> playerLevelNames;
    /// <summary>
    /// Each entry must carry a Skill component; SetupSkills shows it only when that skill's level
    /// is above zero.
    /// </summary>
    public List<GameObject> skills;

    public GameObject Stats;
    public GameObject Skills;
    public GameObject option;
    public GameObject dailyRewards;
    public GameObject achievment;
    public GameObject prestigePanel;
    public GameObject helpPanel;
    public GameObject creditPanel;
    public GameObject acceptPrestigePanel;
    public GameObject notEnoughtDimondsPanel;
    public GameObject tutorialPanel;
    public GameObject fatCatPanel;
    public GameObject fatCatTimer;
    public GameObject diamondNotification;
    public GameObject rocketBoyPanel;
    public GameObject rocketBoyAcceptPanel;
    public GameObject fatCatAcceptPanel;
    public GameObject idleIncomePanel;
    public GameObject rateGamePanel;
    public GameObject rocketBoySecond;
    public GameObject rocketBoySecondAccept;
    public GameObject rankUpPanel;
    public GameObject rankPanel;
    public GameObject openExitAcceptPanel;



    /// <summary>
    /// Indexed 0 to 3 by DisableAll and EnablePanel, so it needs four assigned entries; Unity
    /// serializes this public array, so the length set in the Inspector replaces this initializer.
    /// </summary>
    public GameObject[] panels = new GameObject[4];
    /// <summary>
    /// Seconds left before the diamond popup hides itself; set to 3 by an auto-closing
    /// OpenDiamondNotification and counted down each frame by DiamondNotificationWait.
    /// </summary>
    public double diamondNotificationTimer = 0;

    /// <summary>
    /// While true, DiamondNotificationWait will not hide the diamond popup, so the popup stays up
    /// under the not-enough-diamonds panel.
    /// </summary>
    public bool diamondNotificationisOpen = false;

    public Animator canvasAnim;

    public Button fatCatOptionButton;


    /// <summary>
    /// Index 0 to 4 of the pack chosen by OpenNotEnoughtDimondsPanel; BuyDiamond appends it to "hc"
    /// to form the product id.
    /// </summary>
    int diamondAmount = 0;

    public string getLastPlayerName()
    {
        return "lastPlayerName";
    }

    /// <summary>
    /// Indexed by rank - 1, so rank 1 shows medals[0]; a rank of 0 has no medal.
    /// </summary>
    public Sprite[] medals;

    // Use this for initialization
    void Start ()
    {

       

        // The method is found by name at run time, so renaming SetupNotifications without updating
        // this string stops the badge counts without a compile error.
        InvokeRepeating("SetupNotifications", 0f, 1f);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Runs every frame, so skill visibility and the level label follow GameManager changes
        // without explicit calls.
        SetupSkills();
        PlayerLevelSetup();


        // Each money label is built from a fixed prefix plus GameManager.TextNumber's formatted
        // value; the diamond label uses the raw integer.
        totalMoneyText.text = "ﻥﺎﻣﻮﺗ " + GameManager.Instance.TextNumber(GameManager.Instance.totalMoney);
        BusinessPerSecondText.text = "ﻪﯿﻧﺎﺛ / ﻥﺎﻣﻮﺗ " + GameManager.Instance.TextNumber(GameManager.Instance.BPPS) + " :ﺪﻣﺁﺭﺩ";
        BusinessPerSecondText2.text = "ﻥﺎﻣﻮﺗ " + GameManager.Instance.TextNumber(GameManager.Instance.BPPS);
        maxNetWorth.text = GameManager.Instance.TextNumber(GameManager.Instance.MaxNetWorth);
        totalDiomondsText.text = GameManager.Instance.diamonds.ToString();

        SetupBuyAllAbility();
        DiamondNotificationWait();
        fatCatOption();
        RankIcon();
    }

    public void DisableAll()
    {
        // Fires closeAll only when at least one main panel is showing, so the animator never
        // receives a close trigger with nothing open.
        if (panels[0].activeSelf || panels[1].activeSelf || panels[2].activeSelf || panels[3].activeSelf)
            canvasAnim.SetTrigger("closeAll");
    }

    /// <summary>
    /// Toggles main panel n (0 to 3): a second tap on an open panel closes it, and tapping a closed
    /// one first closes any other main panel before opening this one.
    /// </summary>
    public void EnablePanel(int n)
    {
        AudioManager.Instance.Play("tap");

        if (panels[n].activeSelf)
        {
            // whichPanel must be set before the trigger so the animator's transition knows which
            // panel to animate.
            canvasAnim.SetInteger("whichPanel", n);
            canvasAnim.SetTrigger("closePanel");
        }
        else
        {
            DisableAll();

            canvasAnim.SetInteger("whichPanel", n);
            canvasAnim.SetTrigger("openPanel");
            // Opening panel 2 clears the card badge, unless the card shop's own notification is
            // still showing.
            if(n == 2 && !GameManager.Instance.cardShop.cardShopNotification.activeSelf)
            {
                GameManager.Instance.cardShop.cardNotification.SetActive(false);
            }

            // Opening panel 0 removes the pointing-finger button for good; the null check keeps a
            // later open from calling Destroy again.
            if(n == 0 && GameManager.Instance.WFPlayerPanelButton != null)
            {
                Destroy(GameManager.Instance.WFPlayerPanelButton);
            }
        }

    }
    void SetupBuyAllAbility()
    {
        // The Count check comes first so abilities[0] is never read from an empty list. Only the
        // first entry's cost is tested.
        if(GameManager.Instance.abilities.Count == 0 || GameManager.Instance.totalMoney < GameManager.Instance.abilities[0].cost)
        {
            buyAllAbilityButton.interactable = false;
            buyAllAbilityImg.sprite = buyAllAbilityOffImg;
        }         
        else
        {
            buyAllAbilityButton.interactable = true;
            buyAllAbilityImg.sprite = buyAllAbilityOnImg;

        }

        // Unlocked count is source size minus what remains; with 30 source abilities and 25
        // remaining it shows "(5/30)".
        abilitiesUnlockNumber.text = "(" + (GameManager.Instance.abilitiesSource.Count - GameManager.Instance.abilities.Count) + "/" + GameManager.Instance.abilitiesSource.Count + ")";
    }

    public void SetupNotifications()
    {
        BuildingNotification();
        AbilityNotification();
        AchievmentNotification();
    }

    public void BuildingNotification()
    {
        int count = 0;

        // Counts only buildings still at level 0 whose upgrade cost fits in current money, so the
        // badge reflects unbuilt buildings the player can afford.
        for (int i = 0; i < GameManager.Instance.buildings.Count; i++)
        {
            if (GameManager.Instance.buildings[i].level == 0 && GameManager.Instance.totalMoney >= GameManager.Instance.buildings[i].getUpgradeCost())
            {
                count++;
            }
        }
     

        if(count > 0)
        {
            buildingNotificationImage.SetActive(true);
            buildingNotificationText.text = count.ToString();
        }else
        {
            buildingNotificationText.text = string.Empty;
            buildingNotificationImage.SetActive(false);
        }
    }

    public void AbilityNotification()
    {
        int count = 0;

        for (int i = 0; i < GameManager.Instance.abilities.Count; i++)
        {
            // Stops after nine entries, so the ability badge never shows more than 9.
            if(i == 9)
            {
                break;
            }

            if (GameManager.Instance.totalMoney >= GameManager.Instance.abilities[i].cost)
            {
                count++;
            }
        }


        if (count > 0)
        {
            abilityNotificationImage.SetActive(true);
            abilityNotificationText.text = count.ToString();
        }
        else
        {
            abilityNotificationText.text = string.Empty;
            abilityNotificationImage.SetActive(false);
        }
    }

    public void PerkNotification()
    {
       
    }

    public void PlayerLevelSetup()
    {
       string space =  " ";
        

        // Net worth of one or two digits is level 1, and the slider shows progress toward 100; for
        // example 45 gives a slider of 0.45.
        if (GameManager.Instance.NumberOfDigitsDouble(GameManager.Instance.MaxNetWorth) == 1 || GameManager.Instance.NumberOfDigitsDouble(GameManager.Instance.MaxNetWorth) == 2)
        {
            GameManager.Instance.playerLevel = 1;
            levelSlider.value = (float)(GameManager.Instance.MaxNetWorth / 100);
            levelNameText.text = playerLevelNames[0] + space + "(" + GameManager.Instance.playerLevel + ")";
        }
        else
        {
            // Level is the digit count minus one, and the slider is net worth over ten to that
            // digit count. A 5-digit worth gives level 4 and a slider of worth / 10^5.
            GameManager.Instance.playerLevel = GameManager.Instance.NumberOfDigitsDouble(GameManager.Instance.MaxNetWorth) - 1;

            double nextPowerOfTen = GameManager.Instance.HelpPowDouble(10, GameManager.Instance.NumberOfDigitsDouble(GameManager.Instance.MaxNetWorth));

            levelSlider.value = (float)(GameManager.Instance.MaxNetWorth / nextPowerOfTen);

            int nameIndex = 0;

            // Integer division picks the name band: level 26 gives 26 / 12 = 2, and with three
            // names the check 2 >= 2 clamps to the last index.
            if (GameManager.Instance.playerLevel / 12 >= playerLevelNames.Count - 1)
            {
                nameIndex = playerLevelNames.Count - 1;
            }
            else
            {
                nameIndex = GameManager.Instance.playerLevel / 12;
            }


            levelNameText.text = playerLevelNames[nameIndex] + space + "(" + GameManager.Instance.playerLevel + ")";
        }

        // The label includes the level number, so any level change fires this, even within one
        // name band. Each change grants 2 diamonds, plays a sound and a burst of particles, and
        // queues a voice line.
        if(lastPlayerName != levelNameText.text)
        {
            GameManager.Instance.backGround.GetComponent<BackGround>().GenerateStarExplosionParticle(levelNameText.transform.position);
            GameManager.Instance.AddValueDiamonds(2);
            AudioManager.Instance.Play("changePlayerLevel");

            StartCoroutine(PlayDialog());
        }

        // Stored after the comparison so the reward fires once per change and not every frame.
        lastPlayerName = levelNameText.text;


       
    }

    /// <summary>
    /// Public, so Unity serializes it; it holds the level label from the previous frame for the
    /// comparison in PlayerLevelSetup.
    /// </summary>
    public string lastPlayerName;

    public void SetupSkills()
    {
        for (int i = 0; i < skills.Count; i++)
        {
            if (skills[i].GetComponent<Skill>().level == 0)
            {
                skills[i].SetActive(false);
            }else
            {
                skills[i].SetActive(true);
            }
        }
    }

    public void OpenStats()
    {
        
        Stats.SetActive(true);
        AudioManager.Instance.Play("openMenu");

    }
    public void OpenSkills(bool isOpen)
    {
        if(isOpen)
        {
            Skills.SetActive(true);
        }else
        {
            Skills.SetActive(false);
        }

        AudioManager.Instance.Play("openMenu");
    }
    public void OpenOption(bool isOpen)
    {
        if (isOpen)
        {
            option.SetActive(true);
        }
        else
        {
            option.SetActive(false);
        }

        AudioManager.Instance.Play("openMenu");
    }

    public void OpenDailyRewards(bool isOpen)
    {
        if (isOpen)
        {
            dailyRewards.SetActive(true);
        }
        else
        {
            dailyRewards.SetActive(false);
        }

        AudioManager.Instance.Play("openMenu");
    }

    public void OpenAchievments(bool isOpen)
    {
        if (isOpen)
        {
            achievment.SetActive(true);
        }
        else
        {
            achievment.SetActive(false);
        }

        AudioManager.Instance.Play("openMenu");
    }

    public void OpenPrestigePanel(bool isOpen)
    {
        if (isOpen)
        {
            prestigePanel.SetActive(true);
            // The card bonus text is refreshed every time the panel opens, and the second label
            // copies the first so both match.
            GetComponent<PrestigePanel>().bonusCardText.text = "+ " + GameManager.Instance.GetPrestigeCardNumber().ToString();
            GetComponent<PrestigePanel>().bonusCardText2.text = GetComponent<PrestigePanel>().bonusCardText.text;
        }
        else
        {
            prestigePanel.SetActive(false);
        }

        AudioManager.Instance.Play("openMenu");
    }

    public void OpenHelpPanel(bool isOpen)
    {
        if (isOpen)
        {
            helpPanel.SetActive(true);
        }
        else
        {
            helpPanel.SetActive(false);
        }

        AudioManager.Instance.Play("openMenu");
    }

    public void OpenCreditPanel(bool isOpen)
    {
        if (isOpen)
        {
            creditPanel.SetActive(true);
        }
        else
        {
            creditPanel.SetActive(false);
        }

        AudioManager.Instance.Play("openMenu");
    }

    public void OpenTutorialPanel(bool isOpen)
    {
        if (isOpen)
        {
            tutorialPanel.SetActive(true);
        }
        else
        {
            tutorialPanel.SetActive(false);

            // The header still shows the welcome text only on the first close; clearing it stops
            // the finger hint from being created again on later closes.
            if (GameManager.Instance.tutorial.headerText.text == GameManager.Instance.tutorial.welcomeHeaderString)
            {
                GameManager.Instance.tutorial.headerText.text = string.Empty;
                GameManager.Instance.whiteFingerTab = GameManager.Instance.tutorial.SetFinger(transform, new Vector3(1, 3, 0));
            }
        }
    }

    public void OpenAcceptPrestigePanel(bool isOpen)
    {
        if (isOpen)
        {
            // The first prestige needs net worth of at least 20,000,000,000,000. Later prestiges
            // need net worth strictly above lastPrestigeWorth, so equalling it is refused.
            if(GameManager.Instance.prestigeCount == 0)
            {
                if(GameManager.Instance.MaxNetWorth >= 20000000000000)
                {
                    acceptPrestigePanel.SetActive(true);
                    prestigePanel.SetActive(false);
                }else
                {
                    GameManager.Instance.notificate(".ﺪﯿﻧﺰﺑ ﺍﺭ ﺭﺎﺒﺘﻋﺍ ﺎﺗ ﺪﯾﺭﺍﺩ ﺯﺎﯿﻧ ﻥﺎﻣﻮﺗ  20  T ﻪﺑ ﻞﻗﺍﺪﺣ ﺎﻤﺷ");

                    Debug.Log("You need to reach 20T to prestige!");
                }
            }else
            {
                if (GameManager.Instance.MaxNetWorth > GameManager.Instance.lastPrestigeWorth)
                {
                    acceptPrestigePanel.SetActive(true);
                    prestigePanel.SetActive(false);
                }
                else
                {
                    GameManager.Instance.notificate(".ﺪﯿﻧﺰﺑ ﺍﺭ ﺭﺎﺒﺘﻋﺍ ﺎﺗ ﺪﯾﺭﺍﺩ ﺯﺎﯿﻧ ﻥﺎﻣﻮﺗ  " + GameManager.Instance.TextNumber(GameManager.Instance.lastPrestigeWorth) + " ﻪﺑ ﻞﻗﺍﺪﺣ ﺎﻤﺷ");
                    Debug.Log("You need at least " + GameManager.Instance.TextNumber(GameManager.Instance.lastPrestigeWorth) + "to prestige!");
                }

            }
          
        }
        else
        {
            acceptPrestigePanel.SetActive(false);
        }

        // Plays on every call, including refusals where no panel changes.
        AudioManager.Instance.Play("openMenu");
    }

    public void OpenNotEnoughtDimondsPanel(int price)
    {
        notEnoughtDimondsPanel.SetActive(true);

        diamondNotificationisOpen = true;
        // Opened without auto-close, so only CloseNotEnoughtDimondsPanel hides it again.
        OpenDiamondNotification(true,false);

        int packPrice = 0;
        int diamonds = 0;

        string diamondWord = "ﺱﺎﻤﻟﺍ ";
        string tomanWord = "ﻥﺎﻣﻮﺗ ";
        string thousandWord = "ﺭﺍﺰﻫ";


        // Chooses the smallest pack whose diamond count covers the price. For example, price 700
        // falls in (500, 1200], so it picks prices[2], shows 1200 diamonds and sets diamondAmount
        // to 2.
        if (price <= 180)
        {
            packPrice = GameManager.Instance.prices[0];
            diamonds = 180;
            diamondAmount = 0;
        }
        else if (price > 180 && price <= 500)
        {
            packPrice = GameManager.Instance.prices[1];
            diamonds = 500;
            diamondAmount = 1;
        }
        else if (price > 500 && price <= 1200)
        {
            packPrice = GameManager.Instance.prices[2];
            diamonds = 1200;
            diamondAmount = 2;
        }
        else if (price > 1200 && price <= 3200)
        {
            packPrice = GameManager.Instance.prices[3];
            diamonds = 3200;
            diamondAmount = 3;
        }
        else if (price > 3200 && price <= 6500)
        {
            packPrice = GameManager.Instance.prices[4];
            diamonds = 6500;
            diamondAmount = 4;
        }

        notEnoughNumberText.text = diamondWord + diamonds;
        notEnoughPriceText.text = tomanWord + thousandWord + " " + packPrice;
    }

    public void CloseNotEnoughtDimondsPanel()
    {
        notEnoughtDimondsPanel.SetActive(false);
        // Clearing the flag together with the hide keeps DiamondNotificationWait from holding a
        // closed popup open.
        diamondNotificationisOpen = false;
        OpenDiamondNotification(false,false);
    }

    public void BuyDiamond()
    {
        // Buys the pack last chosen by OpenNotEnoughtDimondsPanel, so that panel must have been
        // opened first to pick the right id.
        StoreManager.Instance.PurchaseItem("hc" + diamondAmount);
    }

    public void BuyBiggest()
    {
        // Always buys pack index 4, the 6500-diamond tier in OpenNotEnoughtDimondsPanel.
        StoreManager.Instance.PurchaseItem("hc" + 4);
    }

    public void OpenFatCatPanel(bool isOpen)
    {
        if (isOpen)
        {
            fatCatPanel.SetActive(true);

            // Random.Range with integer bounds excludes the upper bound, so this yields 1 or 2 and
            // picks one of the two clips.
            switch (UnityEngine.Random.Range(1, 3))
            {
                case 1:
                    AudioManager.Instance.Play("heydar3",50);
                    break;
                case 2:
                    AudioManager.Instance.Play("heydar4",50);
                    break;
            }

        }
        else
        {
            fatCatPanel.SetActive(false);
        }


        AudioManager.Instance.Play("openMenu");
    }

    public void OpenFatCatTimer(bool isOpen)
    {
        if (isOpen)
        {
            fatCatTimer.SetActive(true);
        }
        else
        {
            fatCatTimer.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the double-profit time left on the main screen, in the perk's clock form.
    /// </summary>
    public void SetTimerDoubleProfit(double time)
    {
        doubleProfitTimerText.text = GameManager.Instance.DoubleProfit.changeToClockForm((int)time);
    }

    public void OpenDiamondNotification(bool isOpen, bool autoClose)
    {
        // The count is refreshed on every call, closing ones included.
        diamondNotificationText.text = GameManager.Instance.diamonds.ToString();

        if (isOpen)
        {
            diamondNotification.SetActive(true);

            if (autoClose)
            {
                // The countdown runs only for auto-close; without it the popup stays until closed
                // or until DiamondNotificationWait finds the timer at zero.
                diamondNotificationTimer = 3;
            }
        }
        else
        {
            diamondNotification.SetActive(false);
        }
    }

    public void OpenRocketBoyPanel(bool isOpen)
    {
        if (isOpen)
        {
            rocketBoyPanel.SetActive(true);
        }
        else
        {
            AudioManager.Instance.Play("openMenu");
            rocketBoyPanel.SetActive(false);
        }

    }

    public void OpenRocketBoyAcceptPanel(bool isOpen)
    {
        if (isOpen)
        {
            rocketBoyAcceptPanel.SetActive(true);
        }
        else
        {
            rocketBoyAcceptPanel.SetActive(false);
            AudioManager.Instance.Play("openMenu");
        }
    }


    public void OpenRocketBoySecondPanel(double moneyAmt)
    {
        rocketBoyMoneyAmt.text = "+ " + GameManager.Instance.TextNumber(moneyAmt);
        rocketBoySecond.SetActive(true);

    }
    public void CloseRocketBoySecondPanel()
    {
        rocketBoySecond.SetActive(false);
        AudioManager.Instance.Play("openMenu");

    }

    public void OpenRocketBoySecondAcceptPanel(double moneyAmt)
    {
        rocketBoyAcceptMoneyAmt.text = "+ " + GameManager.Instance.TextNumber(moneyAmt);
        rocketBoySecondAccept.SetActive(true);
    }
    public void CloseRocketBoySecondAcceptPanel()
    {
        rocketBoySecondAccept.SetActive(false);
        AudioManager.Instance.Play("openMenu");

    }
    public void OpenFatCatAcceptPanel(bool isOpen)
    {
        if (isOpen)
        {
            fatCatAcceptPanel.SetActive(true);
        }
        else
        {
            fatCatAcceptPanel.SetActive(false);
            AudioManager.Instance.Play("openMenu");

        }
    }

    public void OpenIdleIncomePanel(bool isOpen, double idleIncome)
    {
        if (isOpen)
        {
            idleIncomeText.text = GameManager.Instance.TextNumber(idleIncome);
            idleIncomePanel.SetActive(true);

            // The panel closes itself after GameManager.idleincomeNotificatonTime seconds through
            // WaitIdlePanel.
            StartCoroutine(WaitIdlePanel());

        }
        else
        {
            idleIncomePanel.SetActive(false);
        }
    }

    public void OpenRankUpPanel(bool isOpen)
    {
        // Read before the isOpen check, so rank must be at least 1 even when closing, or
        // medals[-1] throws.
        rankUpPanelIcon.sprite = medals[GameManager.Instance.rank - 1];

        if (isOpen)
        {

                rankUpPanel.SetActive(true);
           
        }
        else
        {
            rankUpPanel.SetActive(false);
            AudioManager.Instance.Play("openMenu");

        }
    }

    public void OpenExitAcceptPanel(bool isOpen)
    {
        if (isOpen)
        {
            openExitAcceptPanel.SetActive(true);
            AudioManager.Instance.Play("openMenu");
        }
        else
        {
            openExitAcceptPanel.SetActive(false);
            AudioManager.Instance.Play("openMenu");
        }
    }

    IEnumerator WaitIdlePanel()
    {
        yield return new WaitForSeconds(GameManager.Instance.idleincomeNotificatonTime);
        // The 0 is ignored, since the income value is only used when opening.
        OpenIdleIncomePanel(false,0);
    }


    public void OpenRateGamePanel(bool isOpen)
    {
        if (isOpen)
        {
            rateGamePanel.SetActive(true);

        }
        else
        {
            rateGamePanel.SetActive(false);
            AudioManager.Instance.Play("openMenu");
        }
    }

    public void DiamondNotificationWait()
    {
        // Counts down by frame time and clamps at zero; for example 0.01 minus a 0.016 frame gives
        // -0.006, which becomes 0, and the popup hides that same frame.
        if (diamondNotificationTimer > 0)
        {
            diamondNotificationTimer -= Time.deltaTime;
        }

        if (diamondNotificationTimer < 0)
        {
            diamondNotificationTimer = 0;
        }

        // While the timer is zero and nothing holds the popup open, this hides it every frame.
        if (diamondNotificationTimer == 0 && !diamondNotificationisOpen)
        {
            OpenDiamondNotification(false,false);
        }
    }

    public void AchievmentNotification()
    {
        int count = 0;

        for (int i = 0; i < GameManager.Instance.achievments.Count; i++)
        {
            // An achievement counts as collectable when its collect button is interactable, so the
            // badge follows each button's state.
            if (GameManager.Instance.achievments[i].collectButton.interactable)
            {
                count++;
            }
        }


        if (count > 0)
        {
            achievmentNotificationImage.SetActive(true);
            achievmentNotificationText.text = count.ToString();
        }
        else
        {
            achievmentNotificationText.text = string.Empty;
            achievmentNotificationImage.SetActive(false);
        }
    }


    public void RocketBoyEnableText()
    {
        // Picks one of two fixed labels depending on GameManager.rocketBoyEnable.
        if (GameManager.Instance.rocketBoyEnable)
        {
            rocketBoyEnableText.text = "ﺩﺎﯿﺑ ﮓﻨﺷﻮﻫ";
        }
        else
        {
            rocketBoyEnableText.text = "ﺩﺎﯿﻧ ﮓﻨﺷﻮﻫ";
        }
    }

    public void fatCatOption()
    {
        // The option button is enabled only when the fat cat timer is zero and comeBackTimer is
        // non-zero; a running timer or a zero comeBackTimer disables it.
        if(GameManager.Instance.fatCat.timer > 0 || GameManager.Instance.fatCat.comeBackTimer == 0)
        {
            fatCatOptionButton.interactable = false;
        }else if(GameManager.Instance.fatCat.timer == 0 && GameManager.Instance.fatCat.comeBackTimer != 0)
        {
            fatCatOptionButton.interactable = true;

        }

    }

    public void RocketBoyCollect(bool isFirst)
    {
        if (isFirst)
        {
            // The first rocket reward gives 5 diamonds and closes the first accept panel.
            GameManager.Instance.AddValueDiamonds(5);
            OpenRocketBoyAcceptPanel(false);
        }
        else
        {

            // The second reward grants the 1200 seconds of business profit that its panels show.
            GameManager.Instance.AddValueTotalMoney(GameManager.Instance.GetBusinessProfit(1200));
            CloseRocketBoySecondAcceptPanel();
        }

        AudioManager.Instance.Play("openMenu");
    }

    void RankIcon()
    {
        // Rank 0 hides the medal panel; rank 3, for example, shows medals[2].
        if(GameManager.Instance.rank > 0)
        {
            rankPanel.SetActive(true);

            rankUpIcon.sprite = medals[GameManager.Instance.rank - 1];
        }else
        {
            rankPanel.SetActive(false);
        }
    }

    IEnumerator PlayDialog()
    {
        // Picked at once from 1 or 2, then used after a three-second wait, so the voice line plays
        // after the level-up effects.
        int rand = UnityEngine.Random.Range(1, 3);

       yield return new WaitForSeconds(3);

        if (rand == 1)
            AudioManager.Instance.Play("asghar13");

        if (rand == 2)
            AudioManager.Instance.Play("asghar14");
    }}
