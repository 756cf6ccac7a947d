/*
 * Holds the state of an idle business game in one scene-wide singleton and drives it: money,
 * diamonds, buildings, abilities, cards, skills, prestige, rank, timers and statistics. Awake
 * loads every value from PlayerPrefs, applies the owned cards, credits income earned while the app
 * was closed and rebuilds the scene. After that, Update collects building income and ticks timers
 * every frame, while Start schedules slower checks by method name. Spending and earning go through
 * the AddValue and SubValue helpers, and earning can push the player into RankUP, which runs a
 * full reset Prestige. Save and Load must write and read the same PlayerPrefs keys in matching
 * formats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using ScottGarland;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by position. UpgradeButtonPressed takes a list index as its id, and BuildScene pairs
    /// entry i with the background's buildingsObj[i] and buttons[i], so those lists must stay in
    /// the same order.
    /// </summary>
    public List<Building> buildings;
    /// <summary>
    /// Abilities still on sale. refreshAbiltyList fills it from abilitiesSource and each purchase
    /// removes the bought entry, so this is the list the ability shop shows.
    /// </summary>
    public List<Ability> abilities;
    /// <summary>
    /// Every ability in the game. Only each entry's isUsed flag is saved, and that flag decides
    /// whether refreshAbiltyList offers the ability again.
    /// </summary>
    public List<Ability> abilitiesSource;
    /// <summary>
    /// All cards. Only their levels are saved and loaded, and UseCards applies each one at startup
    /// after Load has restored those levels.
    /// </summary>
    public List<Card> cardsSource;
    /// <summary>
    /// Read at fixed positions: index 0 supplies the quick cash level, and 1 to 4 are paired with
    /// the super charge, auto tap, cash stack and hand of midas effects in RocketBoyClicked and
    /// DisableSkill. Load also scales building timing by entry 1, so at least five entries are
    /// required.
    /// </summary>
    public List<Skill> skills;
    /// <summary>
    /// Building level milestones in ascending order. CheckStateUpgrade reacts from index 1 on,
    /// while BuildScene maps indices 0 to Count - 2 onto background floors, so entry j is the level
    /// at which floor j appears.
    /// </summary>
    public List<int> bonusUpgradeLevels;

    public ShopScrollList shopAbilitiesList;
    public ShopScrollList shopBuildingList;
    public ShopScrollList shopCardList;
    public ShopScrollList shopCardList2;
    public ShopScrollList notificationList;

    /// <summary>
    /// Starting money for a player with no save; Load uses it only when the totalMoney key is
    /// absent.
    /// </summary>
    public double totalMoneyDefault;
    public double totalMoney;

    public Player player;
    public float autoTapTimer;
    /// <summary>
    /// Its selected index chooses the batch size in FastBuyValue: 0, 1 and 2 buy 1, 10 and 100
    /// levels, and 3 buys as many as the money allows.
    /// </summary>
    public Dropdown buildingDropdown;

    /// <summary>
    /// The last milestone level that every building reached together. CheckStateUpgrade sets it,
    /// Save and Load keep it, and a reset prestige clears it.
    /// </summary>
    public int reachedSynergy;


    public GameObject businessInfo;
    public GameObject cardInfo;
    public GameObject showNewCard;
    /// <summary>
    /// Starting diamonds for a player with no save; Load uses it only when the diamonds key is
    /// absent.
    /// </summary>
    public int diamondsDefault;
    public int diamonds;

    /// <summary>
    /// The perk whose countdown Update ticks every frame. CalculateTime reads its doubleProfitTimer
    /// and shortens it for the time spent away, and Save and Load persist it.
    /// </summary>
    public Perk DoubleProfit;

    public DateTime enterTime;
    private DateTime enterTimeDefault = DateTime.MinValue;
    /// <summary>
    /// Overwritten every frame in Update, so the saved value is the moment of the last frame before
    /// a pause or quit. The next Awake measures offline time from it.
    /// </summary>
    public DateTime exitTime;
    private DateTime exitTimeDefault = DateTime.MinValue;
    /// <summary>
    /// True only when no save exists: Load defaults the stored flag to 1, and Awake's first-run
    /// branch clears it before anything is saved.
    /// </summary>
    public bool firstEnter;
    private static GameManager _instance;
    public int handOfMidas = 1;
    public int autoTapLevel = 1;
    /// <summary>
    /// Multiplier for the double profit perk: 2 while its timer runs and 1 otherwise. Perk and
    /// CalculateTime both set it.
    /// </summary>
    public int doubleProfit = 1;
    /// <summary>
    /// Card ids split by type. separateCards fills both lists once, putting golden cards in
    /// goldCardsId and every other type in normalCardsId.
    /// </summary>
    public List<int> normalCardsId;
    public List<int> goldCardsId;
    public int playerLevel = 1;
    /// <summary>
    /// Seconds of play summed from Time.deltaTime and saved, so the total spans sessions.
    /// CheckForceRateGame compares it in whole minutes.
    /// </summary>
    public double totalTimePlayed;
    public GameObject rocketBoySkill;
    /// <summary>
    /// Seconds until the rocket boy may enter. RocketBoyTimer counts it down to 0 and
    /// RocketBoyClicked sets it back to 120; the value is not saved.
    /// </summary>
    public double rocketBoyTimer = 120;
    public bool rocketBoyEnable = true;
    public double totalProfit;
    /// <summary>
    /// Total money earned. Every AddValueTotalMoney raises it and spending never lowers it. It
    /// gates prestige and sets the prestige bonus and card count, and only RankUP sets it back to
    /// 0.
    /// </summary>
    public double MaxNetWorth;
    /// <summary>
    /// Copy of totalMoney taken each frame, after Collect and before the rest of Update's timers.
    /// </summary>
    public double oldTotalMoney;
    /// <summary>
    /// Time of the last card shop roll. It is stamped on the first run and saved as a binary
    /// DateTime.
    /// </summary>
    public DateTime cardShopTime;
    private DateTime cardShopTimeDefault = DateTime.MinValue;
    public int prestigeCount;
    /// <summary>
    /// MaxNetWorth at the last prestige. Later prestiges must exceed it, and GetPrestigeCardNumber
    /// only counts thresholds above it.
    /// </summary>
    public double lastPrestigeWorth;
    /// <summary>
    /// Multiplier applied to base incomes at the last prestige, kept for the achievement and the
    /// save.
    /// </summary>
    public double lastPrestigeBonus;
    /// <summary>
    /// Install moment, stamped on the first run; DayCounter measures daySinceInstall from it.
    /// </summary>
    public DateTime firstenterTime;
    private DateTime firstEnterTimeDefault = DateTime.MinValue;
    /// <summary>
    /// Highest BPPS seen so far; UpdateBPPS raises it and refreshes the matching achievement.
    /// </summary>
    public double maxBPPS;
    /// <summary>
    /// Business profit per second, GetBusinessProfit(1), recalculated every half second.
    /// </summary>
    public double BPPS;

    //Stats
    public int totalRocketBoys;
    /// <summary>
    /// Lifetime counters for statistics and achievements. Each is saved and loaded under its own
    /// key, and neither prestige nor rank up clears any of them.
    /// </summary>
    public int totalQuickCash;
    public int totalBusinessSuperCharged;
    public int totalAutoTap;
    public int totalCashStack;
    public int totalHandOfMidas;
    public int totalBusinessUpgrades;
    public int totalImprovements;
    public int totalUnlockables;
    /// <summary>
    /// Days since firstenterTime, kept current by DayCounter.
    /// </summary>
    public int daySinceInstall;
    //

    public CardShop cardShop;

    public GameObject backGround;

    public List<Achievment> achievments;
    /// <summary>
    /// Net worth thresholds that each grant one random card at prestige. GetPrestigeCardNumber
    /// stops at the first unmet threshold, so the array must be in ascending order.
    /// </summary>
    public double[] levelStatesCardsPrestige;

    public PanelManager panelManager;

    public TechCardPanelManager techCardPanelManager;

    public FatCat fatCat;
    /// <summary>
    /// Set to 2 while fatCat.timer is running, and back to 1 when CalculateTime finds that the
    /// timer ran out during the absence.
    /// </summary>
    public int fatCatMult = 1;

    public GameObject rocketBoy;
    public float idleincomeNotificatonTime;

    public AndroidBridge myAndroidBridge;

    /// <summary>
    /// Minutes between forced ads; UpdateNextForceAdTime turns this into the deadline stored in
    /// nextForceAdTime.
    /// </summary>
    public double nextForceAdTimeDefault;
    /// <summary>
    /// Time.time in seconds after which CheckToShowForceAd may show an ad. It is not saved, so each
    /// session starts with a full wait.
    /// </summary>
    public double nextForceAdTime;
    public string comeBackAlarmTitle;
    public string comeBackAlarmDescription;
    /// <summary>
    /// Delay passed unchanged to the Android bridge together with the come-back alarm.
    /// </summary>
    public int nextComeBackAlarmTime;
    /// <summary>
    /// Once true, the rating panel is not forced again. It is set when the panel is first shown and
    /// when the player opens the rating page.
    /// </summary>
    public bool isRated;
    public List<int> diamondBoxValue;

    /// <summary>
    /// Latest message text, stored by notificate just before notificationList is redrawn.
    /// </summary>
    [HideInInspector]
    public string notification;
    public Day day;

    public Shake shake;

    public DailyReward dailyObj;

    public List<int> prices;

    public Animator asgharAnimator;

    public Tutorial tutorial;
    [HideInInspector]
    public GameObject whiteFingerTab;
    [HideInInspector]
    public GameObject WFPlayerPanelButton;
    [HideInInspector]
    public GameObject WFPlayerUpgradeButton;
    [HideInInspector]
    public GameObject WFBusinessPanelButton;
    [HideInInspector]
    public GameObject WFBusinessUpgradeButton;
    [HideInInspector]
    public GameObject WFPrestigeButton;

    public GameObject houshang;

    /// <summary>
    /// Net worth limit for the current rank. Once totalMoney or MaxNetWorth goes past it,
    /// AddValueTotalMoney calls RankUP.
    /// </summary>
    public double biggest;

    /// <summary>
    /// Current rank, capped at 4 by RankUP and saved.
    /// </summary>
    public int rank;

    /// <summary>
    /// Set by the matching social perk after it pays its one-time reward. When saved as true, that
    /// perk destroys itself on Start, so the reward cannot be claimed again.
    /// </summary>
    public bool telegram;
    public bool instagram;

    /// <summary>
    /// Set by Reset so that the pause and quit handlers skip Save and the wiped PlayerPrefs are not
    /// refilled from memory.
    /// </summary>
    public bool reset = false;

    public GameObject loadingScreen;

    /// <summary>
    /// When loaded as true, Load multiplies every building's saved period and timer by skills[1]'s
    /// getNumber value, the same adjustment made when that skill was still running at save time.
    /// </summary>
    public bool rbFlag;

    /// <summary>
    /// Materials that can be chosen as outfits, indexed by currentCloth and by Perk.clothID.
    /// </summary>
    public List<Material> clothes;
    /// <summary>
    /// Every object whose MeshRenderer ChangeCloth repaints with the chosen material.
    /// </summary>
    public List<GameObject> asgharBody;

    /// <summary>
    /// Each private get* method returns the fixed PlayerPrefs key for one value. Save and Load both
    /// call them, so changing a returned string makes the value saved under the old key
    /// unreachable, and the value falls back to its default.
    /// </summary>
    private string getTotalMoney()
    {
        return "totalMoney";
    }

    private string getReachedSynergy()
    {
        return "reachedSynergy";
    }

    private string getDiamonds()
    {
        return "diamonds";
    }

    private string getEnterTime()
    {
        return "enterTime";
    }

    private string getExitTime()
    {
        return "exitTime";
    }

    private string getFirstEnter()
    {
        return "firstEnter";
    }

    private string getTotalTimePlayed()
    {
        return "totalTimePlayed";
    }

    private string getTotalProfit()
    {
        return "totalProfit";
    }

    private string getMaxNetWorth()
    {
        return "maxNetWorth";
    }

    private string getCardShopTime()
    {
        return "cardShopTime";
    }

    private string getPrestigeCount()
    {
        return "prestigeCount";
    }

    private string getLastPrestigeWorth()
    {
        return "lastPrestigeWorth";
    }

    private string getLastPrestigeBonus()
    {
        return "lastPrestigeBonus";
    }

    private string getFirstEnterTime()
    {
        return "firstEnterTime";
    }

    private string getMaxBPPS()
    {
        return "MaxBPPS";
    }

    private string getTotalRocketBoys()
    {
        return "totalRocketBoys";
    }

    private string getTotalQuickCash()
    {
        return "totalQuickCash";
    }

    private string getTotalBusinessSuperCharged()
    {
        return "totalBusinessSuperCharged";
    }

    private string getTotalAutoTap()
    {
        return "totalAutoTap";
    }

    private string getTotalCashStack()
    {
        return "totalCashStack";
    }

    private string getTotalHandOfMidas()
    {
        return "totalHandOfMidas";
    }

    private string getTotalBusinessUpgrades()
    {
        return "totalBusinessUpgrades";
    }

    private string getTotalImprovements()
    {
        return "totalImprovements";
    }

    private string getTotalUnlockables()
    {
        return "totalUnlockables";
    }

    private string getDaySinceInstall()
    {
        return "daySinceInstall";
    }

    private string getIsRated()
    {
        return "isRated";
    }

    private string getTelegram()
    {
        return "telegram";
    }

    private string getInstagram()
    {
        return "instagram";
    }

    private string getRbFlag()
    {
        return "rbFlag";
    }

    private string getRank()
    {
        return "rank";
    }

    private string getRocketBoyEnable()
    {
        return "rocketBoyEnable";
    }

    /// <summary>
    /// Used only by the currentCloth property, not by Save or Load.
    /// </summary>
    private string getCurrentCloth()
    {
        return "currentCloth";
    }

    /// <summary>
    /// Reads and writes PlayerPrefs on every access instead of going through Save. A change is in
    /// PlayerPrefs at once but reaches disk only when PlayerPrefs.Save next runs, and the value
    /// defaults to outfit 0.
    /// </summary>
    public int currentCloth
    {
        get { return PlayerPrefs.GetInt(getCurrentCloth(), 0); }
        set { PlayerPrefs.SetInt(getCurrentCloth(), value); }
    }

    /// <summary>
    /// Awake assigns the instance, so the FindObjectOfType search runs only when another script
    /// asks before this Awake has happened. With no GameManager in the scene the property returns
    /// null.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Wipes every PlayerPrefs key, including the outfit ownership and selection that other code
    /// writes directly. Values already in memory stay as they are. The reset flag stops pause and
    /// quit from saving them back, so the next launch starts from defaults.
    /// </summary>
    public void Reset()
    {
        PlayerPrefs.DeleteAll();
        reset = true;
    }

    /// <summary>
    /// Load must run first, because the offline calculation uses the loaded exitTime, timers and
    /// building state, and BuildScene uses the loaded ReachedLevel values. The cards are applied
    /// before the offline calculation, so idle income counts them.
    /// </summary>
    void Awake()
    {
        // Set before anything else, so Instance returns this object without a scene search for the
        // rest of startup.
        _instance = this;

        Load();
        UseCards();

        Application.targetFrameRate = 60;
        // Overwrites the loaded enterTime; the absence is measured from the loaded exitTime
        // instead.
        enterTime = DateTime.Now;

        if (!firstEnter)
        {
            // Time between the last frame of the previous session and now; CalculateTime caps it
            // at seven days.
            TimeSpan diff = enterTime.Subtract(exitTime);
            CalculateTime(diff);

            // Returning players see the auto-collect tutorial once, and the flag is saved so it is
            // not shown again.
            if (!tutorial.autoCollectTutorialBool)
            {
                tutorial.SetTutorialPanel(tutorial.autoCollectHelpHeaderString, tutorial.autoCollectHelpDisscusionString);
                tutorial.autoCollectTutorialBool = true;
            }
        }
        else if (firstEnter)
        {
            Debug.Log("First Enter!");
            // First-run path: stamps the install time for DayCounter, rolls the first cards of the
            // day and starts the card shop clock. Here the loaded exitTime is only the
            // DateTime.MinValue default, so no offline time is credited.
            firstenterTime = DateTime.Now;
            firstEnter = false;
            cardShop.intializeCardsOfDay();
            cardShopTime = DateTime.Now;
            tutorial.SetTutorialPanel(tutorial.welcomeHeaderString, tutorial.welcomeDisscusionString);
        }

        // Runs on both paths, after Load has restored each building's ReachedLevel.
        BuildScene();
    }



    /// <summary>
    /// Runs after every Awake, so the loaded state is in place before the lists are drawn. The
    /// repeating invokes go through method names, so renaming those methods breaks them silently.
    /// </summary>
    private void Start()
    {
        // currentCloth comes straight from PlayerPrefs, so it must be a valid index into clothes.
        ChangeCloth(clothes[currentCloth]);
        panelManager.RocketBoyEnableText();
        shopAbilitiesList.RefreshDisplay();
        shopBuildingList.RefreshDisplay();
        shopCardList.RefreshDisplay();
        shopCardList2.RefreshDisplay();
        // Fills the ability shop from abilitiesSource, using the isUsed flags restored by Load.
        refreshAbiltyList();
        SetAchievments();
        // Sets the first forced-ad deadline before the repeating check below starts at time 0.
        UpdateNextForceAdTime();
        // Checks every 35 seconds, starting at once; an ad appears only after the deadline has
        // passed.
        InvokeRepeating("CheckToShowForceAd", 0f, 35f);
        // A single check, 70 seconds into the session.
        Invoke("CheckForceRateGame", 70f);
        // Schedules the come-back alarm each time the scene starts.
        SetComeBackAlarm();
        // Cooldowns and BPPS are refreshed twice a second rather than every frame.
        InvokeRepeating("CheckSkillsCoolDown", 0f, 0.5f);
        InvokeRepeating("UpdateBPPS", 0f, 0.5f);
        // The net worth achievement is refreshed every 10 seconds, the first time after 5 seconds.
        InvokeRepeating("CheckNetWorthAchievement", 5f, 10f);
    }

    void Update()
    {
        exitTime = DateTime.Now;
        totalTimePlayed += Time.deltaTime;
        // Every frame: pays out auto-collect buildings and updates the collect signs.
        Collect();
        // Ticks the double profit countdown, which sets doubleProfit back to 1 once it reaches 0.
        DoubleProfit.DoubleProfitTimer();

        // Keeps the player's skill buttons disabled while the rocket boy runs the same effect.
        DisableSkill();

        oldTotalMoney = totalMoney;
        // Checked every frame, so daySinceInstall changes as soon as the date does.
        DayCounter();

        fatCat.ComeBackTimer();
        // Counts down and may bring the rocket boy on screen.
        RocketBoyTimer();

        BuildingsNotificationTimer();

        fatCat.Timer();

        dailyObj.Setup();

        // On Android the back button arrives as Escape, so it opens the exit confirmation.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            panelManager.OpenExitAcceptPanel(true);
        }
    }

    /// <summary>
    /// Appends every ability whose isUsed flag is false, in abilitiesSource order. It does not
    /// clear abilities first; Prestige empties that list before calling it, so the shop is rebuilt
    /// from scratch there.
    /// </summary>
    public void refreshAbiltyList()
    {
        for (int i = 0; i < abilitiesSource.Count; i++)
        {
            if (abilitiesSource[i].isUsed == false)
            {
                abilities.Add(abilitiesSource[i]);
            }
        }
        shopAbilitiesList.RefreshDisplay();
    }

    /// <summary>
    /// Calls Use(true) on every card. Awake calls this after Load, so each Use sees the card's
    /// saved level.
    /// </summary>
    public void UseCards()
    {
        for (int i = 0; i < cardsSource.Count; i++)
        {
            cardsSource[i].Use(true);
        }
    }

    /// <summary>
    /// Splits cards by type only while normalCardsId is still empty, so once that list has entries,
    /// later calls do nothing.
    /// </summary>
    public void separateCards()
    {
        if (normalCardsId.Count == 0)
        {
            for (int i = 0; i < cardsSource.Count; i++)
            {
                if (cardsSource[i].cardType == CardType.Golden)
                {
                    goldCardsId.Add(cardsSource[i].id);
                }
                else
                {
                    normalCardsId.Add(cardsSource[i].id);
                }
            }
        }
    }
    /// <summary>
    /// Buying one card needs diamonds of at least the cost, so an exactly equal balance is enough.
    /// The level rises by one before Use(false) runs, and the card is then queued on the new-card
    /// display.
    /// </summary>
    public void cardBuyButtonPreesed(Card card)
    {
        if (diamonds >= card.cost)
        {
            SubValueDiamonds(card.cost);
            card.level += 1;
            shopCardList.RefreshDisplay();
            card.Use(false);
            showNewCard.GetComponent<CardInfo>().AddToQueueOfShowNewCard(card);
        }
        else
        {
            panelManager.OpenNotEnoughtDimondsPanel(card.cost);
        }
    }

    /// <summary>
    /// Charges the cost once, then rolls five random cards and raises and applies each the same way
    /// as a single purchase. The card list is refreshed whether or not the purchase went through.
    /// </summary>
    public void cardPackBuyButtonPreesed(int cost)
    {
        if (diamonds >= cost)
        {
            SubValueDiamonds(cost);
            for (int i = 0; i < 5; i++)
            {
                Card card = cardShop.rollCard(RollCardType.Random);
                card.level += 1;
                card.Use(false);
                showNewCard.GetComponent<CardInfo>().AddToQueueOfShowNewCard(card);
            }
        }
        else
        {
            panelManager.OpenNotEnoughtDimondsPanel(cost);
        }
        shopCardList.RefreshDisplay();
    }

    /// <summary>
    /// Opens the card panel; inCardShop is passed through to CardInfo.Setup.
    /// </summary>
    public void CardPanelButtonPressed(Card card, bool inCardShop)
    {
        cardInfo.SetActive(true);
        cardInfo.GetComponent<CardInfo>().Setup(card, inCardShop);
    }

    /// <summary>
    /// Linear search that returns the first card with this id. With no match it returns a new,
    /// empty Card rather than null, so callers such as Load always get an object.
    /// </summary>
    public Card getCardWithId(int id)
    {
        Card temp = new Card();
        for (int i = 0; i < cardsSource.Count; i++)
        {
            if (cardsSource[i].id == id)
            {
                temp = cardsSource[i];
                break;
            }
        }

        return temp;
    }

    /// <summary>
    /// id is the building's index in buildings. A building at level 0 always buys exactly one
    /// level, whatever the dropdown says. Otherwise FastBuyValue supplies the count in element 0,
    /// and element 1 is ignored here.
    /// </summary>
    public void UpgradeButtonPressed(int id)
    {
        double[] fastBuyValue = new double[2];

        if (buildings[id].level == 0)
        {
            fastBuyValue[0] = 1;
        }
        else
        {
            fastBuyValue = FastBuyValue(buildings[id]);
        }

        // Each pass re-reads getUpgradeCost, so the price rises with every level bought. Once the
        // money runs out, the remaining passes only log. With ×10 selected and money for three
        // levels, three levels are bought and seven passes log.
        for (int i = 0; i < fastBuyValue[0]; i++)
        {

            if (totalMoney >= buildings[id].getUpgradeCost())
            {
                SubValueTotalMoney(buildings[id].getUpgradeCost());

                if (buildings[id].level == 0)
                {
                    // The first level starts a full production cycle and shows the building's
                    // first state.
                    buildings[id].timer = buildings[id].period;
                    buildings[id].ReachedNewState(1);
                }

                buildings[id].level += 1;
                totalBusinessUpgrades++;
                // Runs after level is raised, so the milestone check sees the new level.
                CheckStateUpgrade(buildings[id]);
            }
            else
            {
                Debug.Log("Not Enough Money");
            }
        }
    }

    /// <summary>
    /// Walks abilities from the end, so RemoveAt does not shift entries still to be checked. Every
    /// entry whose id matches is bought if it is affordable, and the matching abilitiesSource entry
    /// is marked used, so Save keeps it out of the shop next session.
    /// </summary>
    public void BuyAbilityButtonPressed(Ability ability)
    {
        int ID = ability.id;
        for (int i = abilities.Count - 1; i >= 0; i--)
        {

            if (abilities[i].id == ID)
            {
                if (totalMoney >= abilities[i].cost)
                {
                    SubValueTotalMoney(abilities[i].cost);
                    abilities[i].Use();
                    notificate(abilities[i].discussion);
                    abilities.RemoveAt(i);
                    totalUnlockables++;
                    for (int j = 0; j < abilitiesSource.Count; j++)
                    {
                        if (ID == abilitiesSource[j].id)
                        {
                            abilitiesSource[j].isUsed = true;
                            break;
                        }
                    }
                    shopAbilitiesList.RefreshDisplay();
                }
                else
                {
                    Debug.Log("Not Enough Money");
                }
            }
        }
    }

    /// <summary>
    /// A tap on a ready, manual-collect building at level 1 or above pays it out and restarts its
    /// cycle without opening the info panel; any other tap opens the panel. Setup runs either way,
    /// so the panel's contents follow this building.
    /// </summary>
    public void PanelButtonPressed(Building building)
    {
        if (building.isReadyToCollect && building.level != 0 && !building.autocollect)
        {
            AddValueTotalMoney(building.getIncome());
            building.timer = building.period;
        }
        else
        {
            businessInfo.SetActive(true);
        }


        businessInfo.GetComponent<BusinessInfo>().Setup(building);
    }

    /// <summary>
    /// Runs every frame. A ready auto-collect building pays at once and restarts its full period. A
    /// ready manual one shows its collect sign and button until PanelButtonPressed collects it.
    /// Level-0 buildings never pay and hide both.
    /// </summary>
    public void Collect()
    {
        for (int i = 0; i < buildings.Count; i++)
        {
            buildings[i].isReadyToCollect = buildings[i].CheckPeriod();

            if (buildings[i].isReadyToCollect && buildings[i].autocollect && buildings[i].level != 0)
            {
                AddValueTotalMoney(buildings[i].getIncome());
                buildings[i].timer = buildings[i].period;
                buildings[i].collectSign.SetActive(false);
                buildings[i].collectSignButton.SetActive(false);
            }
            else if (buildings[i].isReadyToCollect && !buildings[i].autocollect && buildings[i].level != 0)
            {
                buildings[i].collectSign.SetActive(true);
                buildings[i].collectSignButton.SetActive(true);
            }
            else
            {
                buildings[i].collectSign.SetActive(false);
                buildings[i].collectSignButton.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Estimates earnings over the given seconds as the sum of income divided by period across
    /// every building in the list, with no filter on level or autocollect. Example: incomes 10 and
    /// 30 with periods 2 and 6 give 5 + 5 = 10 per second, so GetBusinessProfit(1200) returns
    /// 12000. Callers use 1, 1200 and 86400 seconds.
    /// </summary>
    public double GetBusinessProfit(double seconds)
    {
        double sum = 0;
        for (int i = 0; i < buildings.Count; i++)
        {
            sum += buildings[i].getIncome() / buildings[i].period;
        }

        return seconds * sum;
    }

    /// <summary>
    /// True only if every building is at the given level or higher; an empty list gives true. The
    /// loop stops at the first building below the level.
    /// </summary>
    public bool BonusStateUpgrade(int level)
    {
        bool result = true;
        for (int i = 0; i < buildings.Count; i++)
        {
            if (buildings[i].level < level)
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Called after a building's level rises by one. If the new level equals a milestone from index
    /// 1 on, the building reaches a new state. When every building is then at that level or higher,
    /// a shared bonus applies to all buildings. Because levels only rise one at a time until a
    /// reset, each bonus fires once per run, on the upgrade that brings the last building to the
    /// milestone.
    /// </summary>
    public void CheckStateUpgrade(Building building)
    {
        for (int i = 1; i < bonusUpgradeLevels.Count; i++)
        {
            if (building.level == bonusUpgradeLevels[i])
            {
                building.ReachedNewState(building.level);
                totalImprovements++;
                if (BonusStateUpgrade(building.level))
                {
                    // Milestones not listed here only count as improvements. Speed bonuses divide
                    // period and timer together, so each building keeps its progress through the
                    // cycle: period 4 with 3 seconds left becomes period 2 with 1.5 left. The
                    // changes carry over sessions because Load restores period and baseIncome as
                    // saved.
                    switch (building.level)
                    {
                        case 10:
                            reachedSynergy = 10;
                            for (int j = 0; j < buildings.Count; j++)
                            {
                                buildings[j].period = buildings[j].period / 2;
                                buildings[j].timer = buildings[j].timer / 2;
                            }
                            break;
                        case 25:
                            reachedSynergy = 25;
                            for (int j = 0; j < buildings.Count; j++)
                            {
                                buildings[j].period = buildings[j].period / 2;
                                buildings[j].timer = buildings[j].timer / 2;
                            }
                            break;
                        case 50:
                            reachedSynergy = 50;
                            for (int j = 0; j < buildings.Count; j++)
                            {
                                buildings[j].period = buildings[j].period / 6;
                                buildings[j].timer = buildings[j].timer / 6;
                            }
                            break;
                        case 100:
                            reachedSynergy = 100;
                            for (int j = 0; j < buildings.Count; j++)
                            {
                                buildings[j].baseIncome = buildings[j].baseIncome * 2;
                            }
                            break;
                        case 200:
                            reachedSynergy = 200;
                            for (int j = 0; j < buildings.Count; j++)
                            {
                                buildings[j].period = buildings[j].period / 2;
                                buildings[j].timer = buildings[j].timer / 2;
                            }
                            break;
                        case 300:
                            reachedSynergy = 300;
                            for (int j = 0; j < buildings.Count; j++)
                            {
                                buildings[j].period = buildings[j].period / 4;
                                buildings[j].timer = buildings[j].timer / 4;
                            }
                            break;
                        case 400:
                            reachedSynergy = 400;
                            for (int j = 0; j < buildings.Count; j++)
                            {
                                buildings[j].baseIncome = buildings[j].baseIncome * 2;
                            }
                            break;
                        case 500:
                            reachedSynergy = 500;
                            for (int j = 0; j < buildings.Count; j++)
                            {
                                buildings[j].baseIncome = buildings[j].baseIncome * 2;
                            }
                            break;
                        case 600:
                            reachedSynergy = 600;
                            for (int j = 0; j < buildings.Count; j++)
                            {
                                buildings[j].period = buildings[j].period / 2;
                                buildings[j].timer = buildings[j].timer / 2;
                            }
                            break;
                        case 1200:
                            reachedSynergy = 1200;
                            for (int j = 0; j < buildings.Count; j++)
                            {
                                buildings[j].baseIncome = buildings[j].baseIncome * 10;
                            }
                            break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns the number of levels to buy in element 0. The fixed options set element 1 to 2, and
    /// an unknown dropdown value returns one level with element 1 at 1.
    /// </summary>
    public double[] FastBuyValue(Building building)
    {
        double[] val = new double[] { 1, 1 };
        switch (buildingDropdown.value)
        {
            case 0:
                val[0] = 1;
                val[1] = 2;
                return val;
            case 1:
                val[0] = 10;
                val[1] = 2;
                return val;
            case 2:
                val[0] = 100;
                val[1] = 2;
                return val;
            // Max option: adds the next level's price, as getUpgradeCost gives it, while the running
            // total stays below current money. val[1] is the running total before the last
            // addition.
            case 3:
                {
                    // Example: the next level costs 100, the one after 120, then 144, and money is
                    // 250. 100 < 250 buys one (total 220), 220 < 250 buys a second (total 364),
                    // and 364 is not below 250, so the result is {2, 220}. The test is strict, so
                    // money exactly equal to a total buys one level fewer, and money below the
                    // first price gives 0.
                    double upCost = building.getUpgradeCost();
                    int bought = 0;
                    bool affordable = true;
                    double lastValue = upCost;
                    int lvl = building.level + 1;
                    double lastTotalCost = upCost;
                    while (affordable)
                    {
                        if (upCost < totalMoney)
                        {
                            // Later prices are built from baseCost × mult^lvl × upgradeCostReduce
                            // × reduceCostCard rather than from getUpgradeCost. The two must price
                            // levels the same way for the count to match what UpgradeButtonPressed
                            // can then afford.
                            lastValue = building.baseCost * HelpPowDouble(building.mult, lvl) * building.upgradeCostReduce * building.reduceCostCard;
                            lvl++;
                            lastTotalCost = upCost;
                            upCost += lastValue;
                            bought++;
                        }
                        else
                        {
                            affordable = false;
                        }
                    }
                    val[0] = bought;
                    val[1] = lastTotalCost;
                    return val;
                }
            default:
                return val;
        }
    }
    /// <summary>
    /// Counts decimal digits by repeated division by 10; zero gives 0.
    /// </summary>
    public int NumberOfDigits(BigInteger number)
    {
        int digits = 0;
        while (number != 0)
        {
            number /= 10;
            digits++;
        }
        return digits;
    }

    /// <summary>
    /// Counts the digits before the decimal point by dividing by 10 until the value is below 1:
    /// 12345 takes five divisions and gives 5. Zero counts as one digit, while fractions between 0
    /// and 1 and negative numbers give 0.
    /// </summary>
    public int NumberOfDigitsDouble(double number)
    {
        int digits = 0;

        if (number == 0)
        {
            return 1;
        }

        while (number >= 1)
        {
            number /= 10;
            digits++;
        }

        return digits;
    }

    /// <summary>
    /// Formats money for display. Below 1000 the value is truncated to an integer. Up to 15 digits,
    /// the leading digits of number.ToString() get a K, M, B or T suffix. Above that, the double
    /// prints in exponent form and two lowercase letters name the magnitude. Every shortened result
    /// is the mantissa, two spaces and a two-character suffix.
    /// </summary>
    public string TextNumber(double number)
    {
        int numberOfdigit = NumberOfDigitsDouble(number);
        char secondLetter = '&';
        char firstLetter = '%';
        char space = ' ';
        char space2 = ' ';
        // Through NumberOfDigitsDouble this branch also catches negative numbers and fractions,
        // which become a plain integer string.
        if (numberOfdigit < 4)
        {
            return ((int)number).ToString();
        }
        else if (numberOfdigit <= 15)
        {
            switch (numberOfdigit)
            {
                case 4:
                    secondLetter = ' ';
                    firstLetter = 'K';
                    break;
                case 5:
                    secondLetter = ' ';
                    firstLetter = 'K';
                    break;
                case 6:
                    secondLetter = ' ';
                    firstLetter = 'K';
                    break;
                case 7:
                    secondLetter = ' ';
                    firstLetter = 'M';
                    break;
                case 8:
                    secondLetter = ' ';
                    firstLetter = 'M';
                    break;
                case 9:
                    secondLetter = ' ';
                    firstLetter = 'M';
                    break;
                case 10:
                    secondLetter = ' ';
                    firstLetter = 'B';
                    break;
                case 11:
                    secondLetter = ' ';
                    firstLetter = 'B';
                    break;
                case 12:
                    secondLetter = ' ';
                    firstLetter = 'B';
                    break;
                case 13:
                    secondLetter = ' ';
                    firstLetter = 'T';
                    break;
                case 14:
                    secondLetter = ' ';
                    firstLetter = 'T';
                    break;
                case 15:
                    secondLetter = ' ';
                    firstLetter = 'T';
                    break;

            }
            // The digit count modulo 3 puts the decimal point after one, two or three leading
            // digits, always with two decimals: 1234567 (7 digits) gives "1.23  M ", 12345678
            // gives "12.34  M " and 123456789 gives "123.45  M ". Digits are cut, not rounded.
            if (numberOfdigit % 3 == 0)
            {
                return number.ToString()[0] + number.ToString()[1].ToString() + number.ToString()[2].ToString() + "." + number.ToString()[3].ToString() + number.ToString()[4].ToString() + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
            }
            else if (numberOfdigit % 3 == 1)
            {
                return number.ToString()[0] + "." + number.ToString()[1].ToString() + number.ToString()[2].ToString() + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
            }
            else if (numberOfdigit % 3 == 2)
            {
                return number.ToString()[0] + number.ToString()[1].ToString() + "." + number.ToString()[2].ToString() + number.ToString()[3].ToString() + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
            }
        }
        else if (numberOfdigit > 15)
        {
            // Above 15 digits the string is in exponent form, such as "1.2345E+17". From 16 to 93
            // digits the first letter is a and the second letter steps every three digits: 16 to
            // 18 digits give "aa", 19 to 21 give "ab", up to "az" at 91 to 93. From 94 digits on,
            // each block of 78 digits advances the first letter, so 94 digits gives "ba".
            if (numberOfdigit % 3 == 0)
            {
                int secondLetterIndex = numberOfdigit;
                int firstLetterIndex = 1;
                if (secondLetterIndex < 94)
                {
                    secondLetterIndex = secondLetterIndex - 15;
                    firstLetterIndex = 0;
                }
                else
                {
                    secondLetterIndex = secondLetterIndex - 93;
                    while (secondLetterIndex > 78)
                    {
                        secondLetterIndex = secondLetterIndex - 78;
                        firstLetterIndex++;
                    }
                }
                secondLetterIndex = secondLetterIndex / 3;
                secondLetterIndex = secondLetterIndex - 1;
                secondLetter = (char)(97 + secondLetterIndex);
                firstLetter = (char)(97 + firstLetterIndex);

                // Mantissa characters are read by position. A character at [1] other than '.'
                // means a one-digit mantissa, and the position of 'E' shows how many decimals
                // exist, with missing places padded by zeros. For 18 digits, "1.2345E+17" gives
                // "123.45  aa" and "2E+17" gives "200.00  aa". These checks expect a period as the
                // decimal separator.
                if (number.ToString()[1] != '.')
                {
                    return number.ToString()[0] + "00.00" + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }
                else if (number.ToString()[3] == 'E')
                {
                    return number.ToString()[0] + number.ToString()[2].ToString() + "0.00" + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }
                else if (number.ToString()[4] == 'E')
                {
                    return number.ToString()[0] + number.ToString()[2].ToString() + number.ToString()[3].ToString() + ".00" + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }
                else if (number.ToString()[5] == 'E')
                {
                    return number.ToString()[0] + number.ToString()[2].ToString() + number.ToString()[3].ToString() + "." + number.ToString()[4].ToString() + "0" + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }
                else
                {
                    return number.ToString()[0] + number.ToString()[2].ToString() + number.ToString()[3].ToString() + "." + number.ToString()[4].ToString() + number.ToString()[5].ToString() + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }
            }
            else if (numberOfdigit % 3 == 1)
            {
                // Same suffix scheme with the point after one digit: "1.2345E+15" (16 digits)
                // gives "1.23  aa".
                int secondLetterIndex = numberOfdigit;
                int firstLetterIndex = 1;
                if (secondLetterIndex < 94)
                {
                    secondLetterIndex = secondLetterIndex - 15;
                    firstLetterIndex = 0;
                }
                else
                {
                    secondLetterIndex = secondLetterIndex - 93;
                    while (secondLetterIndex > 78)
                    {
                        secondLetterIndex = secondLetterIndex - 78;
                        firstLetterIndex++;
                    }
                }
                secondLetterIndex = secondLetterIndex + 2;
                secondLetterIndex = secondLetterIndex / 3;
                secondLetterIndex = secondLetterIndex - 1;
                secondLetter = (char)(97 + secondLetterIndex);
                firstLetter = (char)(97 + firstLetterIndex);
                if (number.ToString()[1] != '.')
                {
                    return number.ToString()[0] + ".00" + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }
                else if (number.ToString()[3] == 'E')
                {
                    return number.ToString()[0] + "." + number.ToString()[2].ToString() + "0" + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }
                else
                {
                    return number.ToString()[0] + "." + number.ToString()[2].ToString() + number.ToString()[3].ToString() + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }

            }
            else if (numberOfdigit % 3 == 2)
            {
                // Point after two digits: "1.2345E+16" (17 digits) gives "12.34  aa".
                int secondLetterIndex = numberOfdigit;
                int firstLetterIndex = 1;
                if (secondLetterIndex < 94)
                {
                    secondLetterIndex = secondLetterIndex - 15;
                    firstLetterIndex = 0;
                }
                else
                {
                    secondLetterIndex = secondLetterIndex - 93;
                    while (secondLetterIndex > 78)
                    {
                        secondLetterIndex = secondLetterIndex - 78;
                        firstLetterIndex++;
                    }
                }
                secondLetterIndex = secondLetterIndex + 1;
                secondLetterIndex = secondLetterIndex / 3;
                secondLetterIndex = secondLetterIndex - 1;
                secondLetter = (char)(97 + secondLetterIndex);
                firstLetter = (char)(97 + firstLetterIndex);
                if (number.ToString()[1] != '.')
                {
                    return number.ToString()[0] + "0.00" + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }
                else if (number.ToString()[3] == 'E')
                {
                    return number.ToString()[0] + number.ToString()[2].ToString() + ".00" + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }
                else if (number.ToString()[4] == 'E')
                {
                    return number.ToString()[0] + number.ToString()[2].ToString() + "." + number.ToString()[3].ToString() + "0" + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }
                else
                {
                    return number.ToString()[0] + number.ToString()[2].ToString() + "." + number.ToString()[3].ToString() + number.ToString()[4].ToString() + space2.ToString() + space.ToString() + firstLetter.ToString() + secondLetter.ToString();
                }
            }
        }

        return "X";
    }
    /// <summary>
    /// Refreshes each skill's ready flag from CheckCoolDown; Start runs this every half second.
    /// </summary>
    public void CheckSkillsCoolDown()
    {
        for (int i = 0; i < skills.Count; i++)
        {
            skills[i].isReadyToUse = skills[i].CheckCoolDown();
        }
    }

    /// <summary>
    /// Math.Pow with an integer exponent; FastBuyValue uses it for level prices.
    /// </summary>
    public double HelpPowDouble(double a, int level)
    {
        return Math.Pow(a, level);
    }

    /// <summary>
    /// Buys abilities from the front of the list for as long as the first one is affordable. The
    /// index stays 0 because RemoveAt shifts the next entry into place, so buying stops at the
    /// first entry it cannot afford, even if cheaper ones follow. The list must hold at least one
    /// ability on entry, and the notification reports how many were bought.
    /// </summary>
    public void BuyAllUnlockablesAbillity()
    {
        AudioManager.Instance.Play("purchase");
        int counter = 0;
        for (int i = 0; totalMoney >= abilities[i].cost;)
        {
            SubValueTotalMoney(abilities[i].cost);
            abilities[i].Use();
            for (int j = 0; j < abilitiesSource.Count; j++)
            {
                if (abilities[i].id == abilitiesSource[j].id)
                {
                    abilitiesSource[j].isUsed = true;
                    break;
                }
            }
            abilities.RemoveAt(i);
            shopAbilitiesList.RefreshDisplay();
            counter++;

            if (abilities.Count <= 0)
            {
                notificate("ﺪﯾﺪﯾﺮﺧ ﯽﻧﺩﺮﮐﺯﺎﺑ x " + counter + " ﺎﻤﺷ");
                return;
            }
        }

        notificate("ﺪﯾﺪﯾﺮﺧ ﯽﻧﺩﺮﮐﺯﺎﺑ x " + counter + " ﺎﻤﺷ");
    }

    /// <summary>
    /// Credits what happened while the game was closed, up to 604800 seconds (seven days). A built
    /// building whose cycle did not finish only loses the elapsed time from its timer. Otherwise a
    /// manual building stops at 0, ready for a tap, and an auto-collect building is paid for every
    /// completed cycle: ×4 while both double profit and fatCat ran, ×2 while one did, ×1
    /// afterwards. Its timer is then set to the time left in the current cycle.
    /// </summary>
    public void CalculateTime(TimeSpan diff)
    {
        double resultSeconds;
        if (diff.TotalDays >= 7)
        {
            resultSeconds = 604800;
        }
        else
        {
            resultSeconds = diff.TotalSeconds;
        }

        double incomeSum = 0;

        for (int i = 0; i < buildings.Count; i++)
        {

            if (buildings[i].level > 0)
            {
                if (buildings[i].timer - resultSeconds > 0)
                {
                    buildings[i].timer -= resultSeconds;
                }
                else if (buildings[i].timer - resultSeconds <= 0)
                {
                    double remaindSecond = resultSeconds - buildings[i].timer; // مانده بعد از کاهش رسیدن تایمر به صفر
                    // Cycles finished: the one in progress plus one for each full period after it.
                    // Example: period 10, timer 4 and 30 seconds away give remaindSecond 26 and 3
                    // cycles, paid at 4, 14 and 24 seconds, with the timer left at 10 - 6 = 4.
                    int numberofTimes = (int)(remaindSecond / buildings[i].period) + 1;
                    if (!buildings[i].autocollect)
                    {
                        // A manual building keeps at most one payout waiting; no money is added
                        // here.
                        buildings[i].timer = 0;
                    }
                    else if (buildings[i].autocollect)
                    {
                        double surTimer = 0;
                        if (DoubleProfit.doubleProfitTimer != 0 && fatCat.timer != 0)
                        {
                            double minTime, maxTime;
                            if (DoubleProfit.doubleProfitTimer >= fatCat.timer)
                            {
                                minTime = fatCat.timer;
                                maxTime = DoubleProfit.doubleProfitTimer;
                            }
                            else
                            {
                                minTime = DoubleProfit.doubleProfitTimer;
                                maxTime = fatCat.timer;
                            }

                            // Both boosts outlasted the absence, so every cycle earns ×4.
                            if (resultSeconds < minTime)
                            {
                                incomeSum += numberofTimes * buildings[i].getIncome() * 4;
                                buildings[i].timer = buildings[i].period - (remaindSecond % buildings[i].period);
                            }
                            else if (resultSeconds > minTime && resultSeconds < maxTime)
                            {
                                //اختلاف بین میزان دابل پروفیت یا چاق گربه با تایمر بیزینس
                                double surRemaindSecond1 = minTime - buildings[i].timer;
                                // Counts the cycles finished before the shorter boost ended, paid
                                // at ×4. The rest are counted from the offset left after the last
                                // ×4 cycle; adding the period inside the modulo keeps that offset
                                // positive when the boost ended before the first payout.
                                int numberofTimes1 = (int)Math.Floor(surRemaindSecond1 / buildings[i].period) + 1;

                                incomeSum += numberofTimes1 * buildings[i].getIncome() * 4;


                                double surRemaindSecond2 = (resultSeconds - minTime) + (surRemaindSecond1 % buildings[i].period + buildings[i].period) % buildings[i].period;
                                int numberofTimes2 = (int)(surRemaindSecond2 / buildings[i].period);

                                incomeSum += numberofTimes2 * buildings[i].getIncome() * 2;
                                buildings[i].timer = buildings[i].period - (surRemaindSecond2 % buildings[i].period);
                            }
                            else if (resultSeconds > maxTime)
                            {
                                // تایمر دابل / چاق گربه کمتر
                                double surRemaindSecond1 = minTime - buildings[i].timer;
                                int numberofTimes1 = (int)Math.Floor(surRemaindSecond1 / buildings[i].period) + 1;

                                incomeSum += numberofTimes1 * buildings[i].getIncome() * 4;


                                double surRemaindSecond2 = (maxTime - minTime) + (surRemaindSecond1 % buildings[i].period + buildings[i].period) % buildings[i].period;
                                int numberofTimes2 = (int)(surRemaindSecond2 / buildings[i].period);

                                incomeSum += numberofTimes2 * buildings[i].getIncome() * 2;
                                // تایمر دابل / چاق گربه بیشتر
                                double surRemaindSecond3 = (resultSeconds - maxTime) + surRemaindSecond2 % buildings[i].period;
                                int numberofTimes3 = (int)(surRemaindSecond3 / buildings[i].period);
                                incomeSum += numberofTimes3 * buildings[i].getIncome();
                                buildings[i].timer = buildings[i].period - (surRemaindSecond3 % buildings[i].period);
                            }
                        }
                        else if (DoubleProfit.doubleProfitTimer == 0 || fatCat.timer == 0)
                        {
                            if (DoubleProfit.doubleProfitTimer != 0 && fatCat.timer == 0)
                            {
                                surTimer = DoubleProfit.doubleProfitTimer;
                            }

                            else if (DoubleProfit.doubleProfitTimer == 0 && fatCat.timer != 0)
                            {
                                surTimer = fatCat.timer;
                            }

                            // One boost was running. Example: double profit with 15 seconds left,
                            // period 10, timer 4, 30 seconds away. Two cycles (at 4 and 14) pay
                            // ×2, then s2 = 15 + 1 = 16 gives one ×1 cycle at 24, and the timer
                            // becomes 4. If the boost had ended after 2 seconds instead, s1 = -2
                            // gives no ×2 cycles, and the offset 8 makes s2 = 36, three ×1 cycles.
                            if (surTimer != 0)
                            {
                                if (surTimer - resultSeconds > 0)
                                {
                                    incomeSum += numberofTimes * buildings[i].getIncome() * 2;
                                    buildings[i].timer = buildings[i].period - (remaindSecond % buildings[i].period);
                                }
                                else if (surTimer - resultSeconds <= 0)
                                {
                                    double surRemaindSecond1 = surTimer - buildings[i].timer;
                                    int surNumberofTimes1 = (int)Math.Floor(surRemaindSecond1 / buildings[i].period) + 1;
                                    incomeSum += surNumberofTimes1 * buildings[i].getIncome() * 2;

                                    double surRemaindSecond2 = (resultSeconds - surTimer) + (surRemaindSecond1 % buildings[i].period + buildings[i].period) % buildings[i].period;
                                    int surNumberofTimes2 = (int)(surRemaindSecond2 / buildings[i].period);
                                    incomeSum += surNumberofTimes2 * buildings[i].getIncome();

                                    buildings[i].timer = buildings[i].period - (surRemaindSecond2 % buildings[i].period);
                                }
                            }

                            // No boost at all, so every finished cycle pays once.
                            if (DoubleProfit.doubleProfitTimer == 0 && fatCat.timer == 0)
                            {
                                incomeSum += numberofTimes * buildings[i].getIncome();
                                buildings[i].timer = buildings[i].period - (remaindSecond % buildings[i].period);
                            }
                        }
                    }
                }
            }
        }
        // Boost timers are shortened only after the income loop, because the loop needs their
        // values from the moment the game closed. A boost that ran out sets its multiplier back to
        // 1.
        if (DoubleProfit.doubleProfitTimer != 0)
        {
            if (DoubleProfit.doubleProfitTimer - resultSeconds > 0)
            {
                DoubleProfit.doubleProfitTimer -= resultSeconds;
                doubleProfit = 2;
            }
            else if (DoubleProfit.doubleProfitTimer - resultSeconds <= 0)
            {
                DoubleProfit.doubleProfitTimer = 0;
                doubleProfit = 1;
            }
        }


        if (fatCat.timer != 0)
        {
            if (fatCat.timer - resultSeconds > 0)
            {
                fatCat.timer -= resultSeconds;
                fatCatMult = 2;
            }
            else if (fatCat.timer - resultSeconds <= 0)
            {
                fatCat.timer = 0;
                fatCatMult = 1;
            }
        }


        // The idle income panel only opens for a positive sum.
        AddValueTotalMoney(incomeSum);
        if (incomeSum > 0)
        {
            panelManager.OpenIdleIncomePanel(true, incomeSum);
        }

        // Cooldowns keep running while the game is closed and stop at 0. A skill that was
        // executing at exit (timer 0, executionTimer above 0) ends now, and its cooldown is
        // counted as if it began at exit. Quick cash is excluded from that step.
        for (int i = 0; i < skills.Count; i++)
        {
            if (skills[i].timer > 0)
            {
                if (skills[i].timer - resultSeconds > 0)
                {
                    skills[i].timer -= resultSeconds;
                }
                else if (skills[i].timer - resultSeconds <= 0)
                {
                    skills[i].timer = 0;
                }
            }
            else if (skills[i].timer == 0)
            {
                if (skills[i].executionTimer == 0)
                {
                    skills[i].timer = 0;
                }
                else if (skills[i].executionTimer > 0 && skills[i].type != SkillType.QuickCash)
                {
                    if (skills[i].coolDown - resultSeconds > 0)
                    {
                        skills[i].timer = skills[i].coolDown - resultSeconds;
                        skills[i].executionTimer = 0;
                    }
                    else if (skills[i].coolDown - resultSeconds <= 0)
                    {
                        skills[i].timer = 0;
                        skills[i].executionTimer = 0;
                    }
                }
            }
        }

        // Whatever effect the rocket boy had started does not carry over into the new session.
        rocketBoySkill.GetComponent<Skill>().executionTimer = 0;

        // The fat cat's return countdown also runs while the game is closed, stopping at 0.
        if (resultSeconds >= fatCat.comeBackTimer)
        {
            fatCat.comeBackTimer = 0;
        }
        else if (resultSeconds < fatCat.comeBackTimer)
        {
            fatCat.comeBackTimer -= resultSeconds;
        }
    }

    /// <summary>
    /// Picks a reward with Random.Range(1, 9), which gives 1 to 8. Outcomes 6 and 8 are ad offers:
    /// they are rerolled to 1 to 5 when no video is available, and 8 is also rerolled when 1200
    /// seconds of business profit would be 5 or less. Outcomes 2 to 5 run the matching skill
    /// through rocketBoySkill at the player's level for that skill. They fall back to quick cash
    /// when the player's own copy is already executing.
    /// </summary>
    public void RocketBoyClicked()
    {
        totalRocketBoys++;
        achievments[(int)AchievmentType.RocketBoy].Refresh();
        int val = UnityEngine.Random.Range(1, 9);

        if (val == 6 || val == 8)
        {
            if (!AdManager.Instance.IsVideoAvailable())
            {
                val = UnityEngine.Random.Range(1, 6);
            }
            else
            {
                Debug.Log("Video is not available!");
            }

            if (val == 8 && GetBusinessProfit(1200) <= 5)
            {
                val = UnityEngine.Random.Range(1, 6);
            }
        }

        // Clears the previous rocket boy effect before the next one is chosen.
        rocketBoySkill.GetComponent<Skill>().timer = 0;
        rocketBoySkill.GetComponent<Skill>().executionTimer = 0;
        switch (val)
        {
            case 1:
                rocketBoySkill.GetComponent<Skill>().type = SkillType.QuickCash;
                // Quick cash always uses skills[0]'s level.
                rocketBoySkill.GetComponent<Skill>().level = skills[0].level;
                rocketBoySkill.GetComponent<Skill>().Use();
                break;

            case 2:
                if (skills[1].executionTimer != 0)
                {
                    rocketBoySkill.GetComponent<Skill>().type = SkillType.QuickCash;
                    rocketBoySkill.GetComponent<Skill>().level = skills[0].level;
                }
                else
                {
                    rocketBoySkill.GetComponent<Skill>().type = SkillType.BusinessSuperCharged;
                    rocketBoySkill.GetComponent<Skill>().level = skills[1].level;
                    notificate("ﻪﯿﻧﺎﺛ ۱۵ ﯼﺍﺮﺑ  x" + skills[1].getNumber(skills[1].level).ToString() + " ﺕﺭﺎﺠﺗ ﺖﻋﺮﺳ ");
                }
                rocketBoySkill.GetComponent<Skill>().Use();
                break;
            case 3:
                if (skills[2].executionTimer != 0)
                {
                    rocketBoySkill.GetComponent<Skill>().type = SkillType.QuickCash;
                    rocketBoySkill.GetComponent<Skill>().level = skills[0].level;

                }
                else
                {
                    rocketBoySkill.GetComponent<Skill>().type = SkillType.AutoTap;
                    rocketBoySkill.GetComponent<Skill>().level = skills[2].level;
                    notificate("ﻪﯿﻧﺎﺛ ۱۵ ﯼﺍﺮﺑ ﻪﯿﻧﺎﺛ ﺭﺩ ﮏﯿﺗﺎﻣﻮﺗﺍ ﭗﺗ  x" + skills[2].getNumber(skills[2].level).ToString());
                }
                rocketBoySkill.GetComponent<Skill>().Use();
                break;
            case 4:
                if (skills[3].executionTimer != 0)
                {
                    rocketBoySkill.GetComponent<Skill>().type = SkillType.QuickCash;
                    rocketBoySkill.GetComponent<Skill>().level = skills[0].level;
                }
                else
                {
                    rocketBoySkill.GetComponent<Skill>().type = SkillType.CashStackChance;
                    rocketBoySkill.GetComponent<Skill>().level = skills[3].level;
                    notificate("ﻪﯿﻧﺎﺛ ۱۵ ﯼﺍﺮﺑ  x" + skills[3].getNumber(skills[3].level).ToString() + " ﻝﻮﭘ ﻪﺘﺳﺩ ﻦﺘﻓﺮﮔ ﺲﻧﺎﺷ ");
                }
                rocketBoySkill.GetComponent<Skill>().Use();
                break;
            case 5:
                if (skills[4].executionTimer != 0)
                {
                    rocketBoySkill.GetComponent<Skill>().type = SkillType.QuickCash;
                    rocketBoySkill.GetComponent<Skill>().level = skills[0].level;
                }
                else
                {
                    rocketBoySkill.GetComponent<Skill>().type = SkillType.HandOfMidas;
                    rocketBoySkill.GetComponent<Skill>().level = skills[4].level;
                    notificate("ﻪﯿﻧﺎﺛ ۱۵ ﯼﺍﺮﺑ  x" + skills[4].getNumber(skills[4].level).ToString() + " ﭗﺗ ﺩﻮﺳ ");
                }
                rocketBoySkill.GetComponent<Skill>().Use();
                break;
            case 6:
                panelManager.OpenRocketBoyPanel(true);
                break;
            case 7:
                AddValueDiamonds(1);
                break;
            case 8:
                // Offers 1200 seconds of business profit, worked out again when the offer is
                // accepted.
                panelManager.OpenRocketBoySecondPanel(GetBusinessProfit(1200));
                break;

        }

        // Every outcome, including the ad offers, restarts the 120-second wait.
        rocketBoyTimer = 120;

    }

    /// <summary>
    /// Runs each frame and looks only at the type currently on rocketBoySkill. While that effect
    /// runs, the player's matching skill button is disabled; once its executionTimer reaches 0, the
    /// button is enabled again. A quick cash type leaves all buttons as they are.
    /// </summary>
    public void DisableSkill()
    {
        switch (rocketBoySkill.GetComponent<Skill>().type)
        {
            case SkillType.BusinessSuperCharged:
                if (rocketBoySkill.GetComponent<Skill>().executionTimer != 0)
                {
                    skills[1].skillButton.interactable = false;
                }
                else
                {
                    skills[1].skillButton.interactable = true;
                }
                break;
            case SkillType.AutoTap:
                if (rocketBoySkill.GetComponent<Skill>().executionTimer != 0)
                {
                    skills[2].skillButton.interactable = false;
                }
                else
                {
                    skills[2].skillButton.interactable = true;
                }
                break;
            case SkillType.CashStackChance:
                if (rocketBoySkill.GetComponent<Skill>().executionTimer != 0)
                {
                    skills[3].skillButton.interactable = false;
                }
                else
                {
                    skills[3].skillButton.interactable = true;
                }
                break;

            case SkillType.HandOfMidas:
                if (rocketBoySkill.GetComponent<Skill>().executionTimer != 0)
                {
                    skills[4].skillButton.interactable = false;
                }
                else
                {
                    skills[4].skillButton.interactable = true;
                }
                break;
        }
    }

    /// <summary>
    /// Every gain counts toward both the balance and MaxNetWorth. Passing biggest with either one
    /// triggers RankUP, which resets the run and sets MaxNetWorth back to 0.
    /// </summary>
    public void AddValueTotalMoney(double value)
    {
        totalMoney += value;
        MaxNetWorth += value;
        if (totalMoney > biggest || MaxNetWorth > biggest)
        {
            RankUP();
        }
    }

    /// <summary>
    /// No balance check here; the callers in this file compare totalMoney with the price first.
    /// </summary>
    public void SubValueTotalMoney(double value)
    {
        totalMoney -= value;

    }

    /// <summary>
    /// Each gain shows the diamond notification, spawns background particles and plays a sound.
    /// </summary>
    public void AddValueDiamonds(int value)
    {
        diamonds += value;
        panelManager.OpenDiamondNotification(true, true);
        backGround.GetComponent<BackGround>().GenerateDiamondParticle();
        AudioManager.Instance.Play("collectDiamond");
    }

    /// <summary>
    /// No balance check here; the callers in this file and in Perk compare diamonds with the price
    /// first.
    /// </summary>
    public void SubValueDiamonds(int value)
    {
        diamonds -= value;
        panelManager.OpenDiamondNotification(true, true);
    }

    /// <summary>
    /// The first prestige needs a MaxNetWorth of at least 2e13, which TextNumber shows as "20.00  T
    /// "; later ones need MaxNetWorth strictly above lastPrestigeWorth. With isReset true the
    /// prestige is free and wipes the run. With false it costs 200 diamonds and keeps buildings,
    /// money and skills, while still granting cards and the income bonus.
    /// </summary>
    public void PrestigeButtonPressed(bool isReset)
    {
        if (prestigeCount == 0)
        {
            if (MaxNetWorth >= 2e13)
            {

                if (isReset)
                {
                    Prestige(true);
                }
                else
                {
                    if (diamonds >= 200)
                    {
                        SubValueDiamonds(200);
                        Prestige(false);
                    }
                    else
                    {
                        panelManager.OpenNotEnoughtDimondsPanel(200);
                        panelManager.OpenAcceptPrestigePanel(false);
                        Debug.Log("Not Enough Dimonds");
                    }
                }
            }
            else
            {
                Debug.Log("You need to reach 20T to prestige!");
            }
        }

        else if (prestigeCount > 0)
        {
            if (MaxNetWorth > lastPrestigeWorth)
            {

                if (isReset)
                {
                    Prestige(true);
                }
                else
                {
                    if (diamonds >= 200)
                    {
                        SubValueDiamonds(200);
                        Prestige(false);
                    }
                    else
                    {
                        panelManager.OpenNotEnoughtDimondsPanel(200);
                        panelManager.OpenAcceptPrestigePanel(false);
                        Debug.Log("Not Enough Dimonds");
                    }
                }
            }
            else
            {
                Debug.Log("You need at least " + TextNumber(lastPrestigeWorth) + "to prestige!");
            }
        }
    }

    /// <summary>
    /// Always counts the prestige, grants one random card for each threshold newly passed and
    /// multiplies base incomes by a bonus derived from MaxNetWorth. With isReset it also returns
    /// the run to its starting state.
    /// </summary>
    public void Prestige(bool isReset)
    {

        prestigeCount++;


        if (isReset)
        {
            // Restores building progress and sets period back to periodDefault. baseIncome is not
            // reset here, so the bonus below compounds across prestiges, and only RankUP returns
            // it to the default.
            for (int i = 0; i < buildings.Count; i++)
            {
                buildings[i].level = 0;
                buildings[i].ReachedLevel = 0;
                buildings[i].globalProfitMult = 1;
                buildings[i].profitMult = 1;
                buildings[i].upgradeCostReduce = 1;
                buildings[i].period = buildings[i].periodDefault;
                buildings[i].timer = 0;
                buildings[i].autocollect = false;
            }

            // Hides every active floor and removes its BuildingObj component, then destroys every
            // object in buttonsObj.
            for (int i = 0; i < backGround.GetComponent<BackGround>().buildingsObj.Count; i++)
            {
                for (int j = 0; j < backGround.GetComponent<BackGround>().buildingsObj[i].floorList.Count; j++)
                {
                    if (backGround.GetComponent<BackGround>().buildingsObj[i].floorList[j].activeSelf)
                    {
                        Destroy(backGround.GetComponent<BackGround>().buildingsObj[i].floorList[j].GetComponent<BuildingObj>());
                        backGround.GetComponent<BackGround>().buildingsObj[i].floorList[j].SetActive(false);
                    }
                }
            }

            for (int i = 0; i < backGround.GetComponent<BackGround>().buttonsObj.Count; i++)
            {
                Destroy(backGround.GetComponent<BackGround>().buttonsObj[i]);
            }

            // Player and shared multipliers return to their starting values, with cashStackChance
            // starting again at 5.
            player.level = 1;
            player.profitMultiplier = 1;
            player.cashStackChance = 5;
            reachedSynergy = 0;
            handOfMidas = 1;
            totalMoney = 0;

            for (int i = 0; i < skills.Count; i++)
            {
                skills[i].level = 0;
                skills[i].timer = 0;
                skills[i].executionTimer = 0;
            }
            // Also stops any effect the rocket boy had started.
            rocketBoySkill.GetComponent<Skill>().executionTimer = 0;

            // Abilities are emptied and every source entry is marked unused, so refreshAbiltyList
            // offers the full set again.
            for (int i = abilities.Count - 1; i >= 0; i--)
            {
                abilities.RemoveAt(i);
            }

            for (int i = 0; i < abilitiesSource.Count; i++)
            {
                abilitiesSource[i].isUsed = false;
            }

            refreshAbiltyList();
        }

        // GetPrestigeCardNumber runs on each loop test but returns the same count throughout,
        // because lastPrestigeWorth is only updated after the loop.
        for (int i = 0; i < GetPrestigeCardNumber(); i++)
        {
            Card buyedcard = cardShop.rollCard(RollCardType.Random);
            buyedcard.level += 1;
            buyedcard.Use(false);
        }

        shopCardList.RefreshDisplay();
        cardShop.cardNotification.SetActive(true);


        lastPrestigeWorth = MaxNetWorth;
        // Bonus = MaxNetWorth^0.33 / 126.325 / 100. At the minimum first-prestige worth of 2e13,
        // 2e13^0.33 is about 24500, which gives about 1.94, so base incomes nearly double.
        double lastBonus = Math.Pow(MaxNetWorth, 0.33) / 126.325 / 100;
        lastPrestigeBonus = lastBonus;
        achievments[(int)AchievmentType.PrestigeBonus].Refresh();

        for (int i = 0; i < buildings.Count; i++)
        {
            buildings[i].baseIncome = buildings[i].baseIncome * lastBonus;
        }

        // The player's tap income gets the same bonus.
        player.baseIncome = player.baseIncome * lastBonus;

        panelManager.OpenAcceptPrestigePanel(false);

        panelManager.canvasAnim.SetTrigger("prestige");
    }

    /// <summary>
    /// Within one calendar year the count is the difference in day of year: installed on day 40,
    /// today day 45 gives 5. It only updates when that difference is positive. Across a year
    /// boundary, WaitYear takes the full date difference five seconds after the call.
    /// </summary>
    public void DayCounter()
    {
        if (DateTime.Now.Year == firstenterTime.Year)
        {
            int switchDay = DateTime.Now.DayOfYear - firstenterTime.DayOfYear;
            if (switchDay > 0)
            {
                daySinceInstall = switchDay;
            }
        }
        else if (DateTime.Now.Year != firstenterTime.Year)
        {
            StartCoroutine(WaitYear());
        }

    }

    /// <summary>
    /// Waits five seconds, then sets the count from the difference between the two dates.
    /// </summary>
    public IEnumerator WaitYear()
    {
        yield return new WaitForSeconds(5);
        daySinceInstall = (DateTime.Now.Date - firstenterTime.Date).Days;
    }

    /// <summary>
    /// For each building, walks the milestones from index 0 and stops at the first one its
    /// ReachedLevel has not reached. Each milestone reached shows that floor, spawns a copy of the
    /// building's button there and moves the collect sign and its button 0.5 units above it, so
    /// they end above the highest floor shown. Example: milestones 1, 10, 25 with ReachedLevel 12
    /// show floors 0 and 1. The last milestone never gets a floor.
    /// </summary>
    public void BuildScene()
    {
        for (int i = 0; i < buildings.Count; i++)
        {
            for (int j = 0; j < bonusUpgradeLevels.Count - 1; j++)
            {
                if (buildings[i].ReachedLevel >= bonusUpgradeLevels[j])
                {
                    backGround.GetComponent<BackGround>().buildingsObj[i].floorList[j].SetActive(true);
                    GameObject theButton = Instantiate(backGround.GetComponent<BackGround>().buttons[i]);
                    theButton.name = "button " + buildings[i].id;
                    theButton.transform.SetParent(backGround.GetComponent<BackGround>().buttonParent.transform, false);
                    theButton.transform.position = backGround.GetComponent<BackGround>().buildingsObj[i].floorList[j].transform.position;
                    Vector3 pos = backGround.GetComponent<BackGround>().buildingsObj[i].floorList[j].transform.position;
                    pos.y += 0.5f;
                    buildings[i].collectSign.transform.position = pos;
                    buildings[i].collectSignButton.GetComponent<RectTransform>().position = pos;
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Refreshes every achievement once at start, after Load has restored their stages.
    /// </summary>
    public void SetAchievments()
    {
        for (int i = 0; i < achievments.Count; i++)
        {
            achievments[i].Refresh();
        }
    }

    /// <summary>
    /// Counts thresholds t with lastPrestigeWorth &lt; t &lt;= MaxNetWorth. Example: thresholds
    /// 1e13, 1e14 and 1e15 with lastPrestigeWorth 5e13 and MaxNetWorth 2e14 skip 1e13 as already
    /// rewarded, count 1e14 and stop at 1e15, giving 1.
    /// </summary>
    public int GetPrestigeCardNumber()
    {
        int result = 0;
        for (int i = 0; i < levelStatesCardsPrestige.Length; i++)
        {
            if (MaxNetWorth >= levelStatesCardsPrestige[i])
            {
                if (lastPrestigeWorth < levelStatesCardsPrestige[i])
                {
                    result++;
                }
            }
            else
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Counts down each frame and clamps at 0. At 0, with the option on, the rocket boy is sent in
    /// only while its component reports isExiting. The timer stays at 0 until RocketBoyClicked
    /// restarts it.
    /// </summary>
    public void RocketBoyTimer()
    {
        if (rocketBoyTimer > 0)
        {
            rocketBoyTimer -= Time.deltaTime;
        }

        if (rocketBoyTimer < 0)
        {
            rocketBoyTimer = 0;
        }

        if (rocketBoyTimer == 0 && rocketBoyEnable)
        {
            if (houshang.GetComponent<RocketBoy>().isExiting)
                StartCoroutine(houshang.GetComponent<RocketBoy>().EnterScene());
        }
    }

    /// <summary>
    /// Toggles the option and updates its label; Save stores the setting with the rest.
    /// </summary>
    public void RocketBoyOption()
    {
        rocketBoyEnable = !rocketBoyEnable;
        panelManager.RocketBoyEnableText();
        AudioManager.Instance.Play("openMenu");
    }

    public void BuildingsNotificationTimer()
    {
        for (int i = 0; i < buildings.Count; i++)
        {
            buildings[i].NotificationTimer();
        }
    }

    /// <summary>
    /// Stores the text and redraws notificationList; the field keeps only the latest message.
    /// </summary>
    public void notificate(string str)
    {
        notification = str;
        notificationList.RefreshDisplay();
    }

    /// <summary>
    /// Deadline in Time.time seconds: with nextForceAdTimeDefault at 3, the next forced ad may come
    /// 180 seconds from now.
    /// </summary>
    public void UpdateNextForceAdTime()
    {
        nextForceAdTime = Time.time + nextForceAdTimeDefault * 60;
    }

    /// <summary>
    /// Shows an ad only when the deadline has passed, a video is ready and the player has never
    /// bought anything. The deadline moves only after a fully shown ad, so a failed one is retried
    /// at the next 35-second check.
    /// </summary>
    public void CheckToShowForceAd()
    {
        if (nextForceAdTime < Time.time && AdManager.Instance.IsVideoAvailable() && !ShopManager.Instance.DidPurchaseAnyItem)
        {
            AdManager.Instance.DisplayVideoAd(true, new AdManager.VideoAdFinishedEvent((bool _adShown) =>
            {
                if (_adShown)
                {
                    UpdateNextForceAdTime();
                    Debug.Log("force ad watched!");
                }
                else
                {
                    Debug.Log("watching force ad failed!");
                }
            }));
        }
    }

    /// <summary>
    /// Plays a video for a rocket boy offer. isFirst selects the first offer's panel or the
    /// second's, which offers 1200 seconds of business profit. A shown video also pushes the
    /// forced-ad deadline back, while a failed one only shows a notification.
    /// </summary>
    public void RocketBoyOfferAccepted(bool isFirst)
    {
        AdManager.Instance.DisplayVideoAd(false, new AdManager.VideoAdFinishedEvent((bool _adShown) =>
        {
            if (_adShown)
            {
                Debug.Log("ad shown");
                UpdateNextForceAdTime();
                if (isFirst)
                {
                    panelManager.OpenRocketBoyAcceptPanel(true);
                }
                else
                {
                    panelManager.OpenRocketBoySecondAcceptPanel(GetBusinessProfit(1200));
                }
            }
            else
            {
                Debug.Log("ad showing failed!");
                notificate(". ﺪﯿﻨﯿﺒﺑ ﻞﻣﺎﮐ ﺍﺭ ﻮﺋﺪﯾﻭ ﺎﻔﻄﻟ ﻩﺰﯾﺎﺟ ﺖﻓﺎﯾﺭﺩ ﯼﺍﺮﺑ");
            }
        }));
    }


    /// <summary>
    /// Schedules the come-back alarm through the Android bridge with id 1 and the configured title,
    /// text and delay.
    /// </summary>
    public void SetComeBackAlarm()
    {
        myAndroidBridge.SetAlarm(1, comeBackAlarmTitle, comeBackAlarmDescription, nextComeBackAlarmTime);
    }

    public void OptionRateButtonPressed()
    {
        isRated = true;
        AudioManager.Instance.Play("openMenu");
        PortalManager.Instance.OpenRatePage();

    }

    /// <summary>
    /// Shows the rating panel once, 70 seconds into a session, if the player has not rated and
    /// total play time is at least 2 minutes. isRated is set as soon as the panel appears, so it is
    /// not forced again whatever the player chooses.
    /// </summary>
    public void CheckForceRateGame()
    {
        if (!isRated && (int)(totalTimePlayed / 60) >= 2)
        {
            panelManager.OpenRateGamePanel(true);
            isRated = true;
        }
    }

    public void AcceptToRate()
    {
        isRated = true;
        PortalManager.Instance.OpenRatePage();
    }

    public void OptionOpenMoreGamesPressed()
    {
        AudioManager.Instance.Play("openMenu");
        PortalManager.Instance.OpenMoreGames();
    }

    public void Shake()
    {
        shake.ShakeScreen(0.15f, 0.50f);
    }

    /// <summary>
    /// Called when earnings pass biggest. Runs a full reset prestige, then undoes that prestige's
    /// income bonus by restoring default base incomes. It clears all prestige progress, including
    /// the count Prestige just raised, before moving up one rank, at most to 4.
    /// </summary>
    void RankUP()
    {

        Prestige(true);
        for (int i = 0; i < buildings.Count; i++)
        {
            buildings[i].baseIncome = buildings[i].baseIncomeDefault;
        }
        player.baseIncome = player.baseIncomeDefault;
        MaxNetWorth = 0;
        lastPrestigeBonus = 0;
        lastPrestigeWorth = 0;
        prestigeCount = 0;
        rank++;

        if (rank > 4)
        {
            rank = 4;
        }

        panelManager.OpenRankUpPanel(true);
    }

    public void ZeroMoney()
    {
        totalMoney = 0;
    }

    /// <summary>
    /// On mobile, pausing may be the last chance to save before the process is killed, so the save
    /// is flushed to disk here. After a reset, as on quit, only the wipe is flushed.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (!reset)
            {
                Save();
            }

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Save ends with its own PlayerPrefs.Save, so no separate flush is needed here; after Reset
    /// nothing is written.
    /// </summary>
    void OnApplicationQuit()
    {
        if (!reset)
        {
            Save();

        }
    }

    /// <summary>
    /// Writes every persisted value to PlayerPrefs and flushes at the end. PlayerPrefs stores only
    /// int, float and string, so doubles go in as strings, DateTimes as their ToBinary number in a
    /// string, and bools as 1 or 0. Load must read each key back with the same key and type.
    /// </summary>
    void Save()
    {
        if (firstEnter)
        {
            PlayerPrefs.SetInt(getFirstEnter(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(getFirstEnter(), 0);
        }


        // Stored as a string because a float cannot hold the range of double money values; Load
        // parses it with double.Parse under the same culture.
        PlayerPrefs.SetString(getTotalMoney(), totalMoney.ToString());
        PlayerPrefs.SetString(getMaxNetWorth(), MaxNetWorth.ToString());
        PlayerPrefs.SetInt(getReachedSynergy(), reachedSynergy);
        PlayerPrefs.SetInt(getDiamonds(), diamonds);

        //ذخیره زمان ورود و خروج
        PlayerPrefs.SetString(getEnterTime(), enterTime.ToBinary().ToString());
        // ToBinary keeps the DateTime's Kind along with its ticks, and Load converts it back with
        // FromBinary.
        PlayerPrefs.SetString(getExitTime(), exitTime.ToBinary().ToString());


        PlayerPrefs.SetString(getTotalTimePlayed(), totalTimePlayed.ToString());

        PlayerPrefs.SetString(getTotalProfit(), totalProfit.ToString());

        PlayerPrefs.SetString(getCardShopTime(), cardShopTime.ToBinary().ToString());
        PlayerPrefs.SetInt(getPrestigeCount(), prestigeCount);
        PlayerPrefs.SetString(getLastPrestigeWorth(), lastPrestigeWorth.ToString());
        PlayerPrefs.SetString(getLastPrestigeBonus(), lastPrestigeBonus.ToString());
        PlayerPrefs.SetString(getFirstEnterTime(), firstenterTime.ToBinary().ToString());


        PlayerPrefs.SetString(getMaxBPPS(), maxBPPS.ToString());

        PlayerPrefs.SetInt(getTotalRocketBoys(), totalRocketBoys);
        PlayerPrefs.SetInt(getTotalQuickCash(), totalQuickCash);
        PlayerPrefs.SetInt(getTotalBusinessSuperCharged(), totalBusinessSuperCharged);
        PlayerPrefs.SetInt(getTotalAutoTap(), totalAutoTap);
        PlayerPrefs.SetInt(getTotalCashStack(), totalCashStack);
        PlayerPrefs.SetInt(getTotalHandOfMidas(), totalHandOfMidas);
        PlayerPrefs.SetInt(getTotalBusinessUpgrades(), totalBusinessUpgrades);
        PlayerPrefs.SetInt(getTotalImprovements(), totalImprovements);
        PlayerPrefs.SetInt(getTotalUnlockables(), totalUnlockables);
        PlayerPrefs.SetInt(getDaySinceInstall(), daySinceInstall);

        if (isRated)
        {
            PlayerPrefs.SetInt(getIsRated(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(getIsRated(), 0);
        }


        if (telegram)
        {
            PlayerPrefs.SetInt(getTelegram(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(getTelegram(), 0);
        }

        if (instagram)
        {
            PlayerPrefs.SetInt(getInstagram(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(getInstagram(), 0);
        }


        for (int i = 0; i < abilitiesSource.Count; i++)
        {
            if (abilitiesSource[i].isUsed)
            {
                PlayerPrefs.SetInt(abilitiesSource[i].getIsUsed(), 1);
            }
            else
            {
                PlayerPrefs.SetInt(abilitiesSource[i].getIsUsed(), 0);
            }
        }

        for (int i = 0; i < achievments.Count; i++)
        {
            PlayerPrefs.SetInt(achievments[i].getStage(), achievments[i].stage);
            PlayerPrefs.SetInt(achievments[i].getCurrentReward(), achievments[i].currentReward);
            PlayerPrefs.SetInt(achievments[i].getCurrentStage(), achievments[i].currentStage);
        }

        PlayerPrefs.SetFloat(player.getProfitMultiplier(), player.profitMultiplier);
        PlayerPrefs.SetString(player.getBaseCost(), player.baseCost.ToString());
        PlayerPrefs.SetFloat(player.getMult(), player.mult);
        PlayerPrefs.SetInt(player.getlevel(), player.level);
        PlayerPrefs.SetString(player.getBaseIncome(), player.baseIncome.ToString());
        PlayerPrefs.SetInt(player.getTotalCashStackReceived(), player.totalCashStackReceived);
        PlayerPrefs.SetInt(player.getTotalTapUpgrades(), player.totalTapUpgrades);
        PlayerPrefs.SetString(player.getTotalTaps(), player.totalTaps.ToString());
        PlayerPrefs.SetString(player.getIncomeMult(), player.incomeMult.ToString());

        // Skill cooldown and execution timers are saved as they stand; on the next start
        // CalculateTime adjusts them for the time away.
        for (int i = 0; i < skills.Count; i++)
        {
            PlayerPrefs.SetInt(skills[i].getLevel(), skills[i].level);
            PlayerPrefs.SetString(skills[i].getTimer(), skills[i].timer.ToString());
            PlayerPrefs.SetString(skills[i].getExecutionTimer(), skills[i].executionTimer.ToString());
            PlayerPrefs.SetFloat(skills[i].getTimeOfExecution(), skills[i].timeOfExecution);
            if (skills[i].isFirstExecute)
            {
                PlayerPrefs.SetInt(skills[i].getIsFirstExecute(), 1);
            }
            else
            {
                PlayerPrefs.SetInt(skills[i].getIsFirstExecute(), 0);
            }
        }

        // Period and timer are saved with any milestone speed-ups already applied, so nothing
        // needs to reapply them on load.
        for (int i = 0; i < buildings.Count; i++)
        {
            PlayerPrefs.SetInt(buildings[i].getBuildingLevel(), buildings[i].level);
            PlayerPrefs.SetString(buildings[i].getPeriod(), buildings[i].period.ToString());
            PlayerPrefs.SetString(buildings[i].getTimer(), buildings[i].timer.ToString());
            PlayerPrefs.SetString(buildings[i].getBaseIncome(), buildings[i].baseIncome.ToString());
            PlayerPrefs.SetString(buildings[i].getBaseCost(), buildings[i].baseCost.ToString());
            PlayerPrefs.SetFloat(buildings[i].getMultString(), buildings[i].mult);
            PlayerPrefs.SetFloat(buildings[i].getProfitMult(), buildings[i].profitMult);
            PlayerPrefs.SetFloat(buildings[i].getGlobalProfitMult(), buildings[i].globalProfitMult);
            PlayerPrefs.SetString(buildings[i].getUpgradeCostReduce(), buildings[i].upgradeCostReduce.ToString());


            if (buildings[i].autocollect)
            {
                PlayerPrefs.SetInt(buildings[i].getAutoColect(), 1);
            }
            else
            {
                PlayerPrefs.SetInt(buildings[i].getAutoColect(), 0);
            }

            // ReachedLevel decides which floors BuildScene shows on the next start.
            PlayerPrefs.SetInt(buildings[i].getReachedLevel(), buildings[i].ReachedLevel);
        }

        // Only card levels are saved; UseCards reapplies their effects after loading.
        for (int i = 0; i < cardsSource.Count; i++)
        {
            PlayerPrefs.SetInt(cardsSource[i].getLevel(), cardsSource[i].level);

        }
        PlayerPrefs.SetInt(dailyObj.getCurrentCollectable(), dailyObj.currentCollectable);
        PlayerPrefs.SetString(dailyObj.getLastDayCollected(), dailyObj.lastDayCollected.ToBinary().ToString());
        if (dailyObj.isCollected)
        {
            PlayerPrefs.SetInt(dailyObj.getIsCollected(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(dailyObj.getIsCollected(), 0);
        }

        if (dailyObj.isIncreased)
        {
            PlayerPrefs.SetInt(dailyObj.getIsIncreased(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(dailyObj.getIsIncreased(), 0);
        }

        PlayerPrefs.SetInt(dailyObj.getCurrentState(), dailyObj.currentState);

        PlayerPrefs.SetString(fatCat.getComeBackTimer(), fatCat.comeBackTimer.ToString());
        PlayerPrefs.SetString(fatCat.getFatCatTimer(), fatCat.timer.ToString());

        PlayerPrefs.SetInt(panelManager.gameObject.GetComponent<Option>().getSoundState(), panelManager.gameObject.GetComponent<Option>().soundState);
        PlayerPrefs.SetInt(panelManager.gameObject.GetComponent<Option>().getMusicState(), panelManager.gameObject.GetComponent<Option>().musicState);

        PlayerPrefs.SetString(panelManager.getLastPlayerName(), panelManager.lastPlayerName);
        PlayerPrefs.SetString(DoubleProfit.getDoubleProfitTimer(), DoubleProfit.doubleProfitTimer.ToString());

        if (ShopManager.Instance.DidPurchaseAnyItem)
        {
            PlayerPrefs.SetInt(ShopManager.Instance.getDidPurchaseAnyItemString(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(ShopManager.Instance.getDidPurchaseAnyItemString(), 0);
        }

        if (tutorial.playerUpgradeBool)
        {
            PlayerPrefs.SetInt(tutorial.getPlayerUpgradeBool(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(tutorial.getPlayerUpgradeBool(), 0);
        }

        if (tutorial.businessUpgradeBool)
        {
            PlayerPrefs.SetInt(tutorial.getBusinessUpgradeBool(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(tutorial.getBusinessUpgradeBool(), 0);
        }

        if (tutorial.prestigeTutorialBool)
        {
            PlayerPrefs.SetInt(tutorial.getPrestigeTutorialBool(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(tutorial.getPrestigeTutorialBool(), 0);
        }

        if (tutorial.autoCollectTutorialBool)
        {
            PlayerPrefs.SetInt(tutorial.getAutoCollectTutorialBool(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(tutorial.getAutoCollectTutorialBool(), 0);
        }

        // The card shop's three current offers are stored by card id and rebuilt in Load through
        // getCardWithId.
        PlayerPrefs.SetInt(cardShop.getCardShopId(1), cardShop.cardHelper1.id);
        PlayerPrefs.SetInt(cardShop.getCardShopId(2), cardShop.cardHelper2.id);
        PlayerPrefs.SetInt(cardShop.getCardShopId(3), cardShop.cardHelper3.id);

        if (rbFlag)
        {
            PlayerPrefs.SetInt(getRbFlag(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(getRbFlag(), 0);
        }

        PlayerPrefs.SetInt(getRank(), rank);
        PlayerPrefs.SetInt(getRocketBoyEnable(), rocketBoyEnable ? 1 : 0);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Mirror of Save: each value is read with the same key and type and falls back to a default
    /// for a new player. Bool flags are stored as 0 or 1, and any other stored number leaves the
    /// field at its Inspector value. Skills are read before buildings because the building periods
    /// depend on skills[1].
    /// </summary>
    void Load()
    {

        // No stored value means no save yet, so the default 1 marks a first run.
        int savedFirstEnter = PlayerPrefs.GetInt(getFirstEnter(), 1);

        if (savedFirstEnter == 1)
        {
            firstEnter = true;
        }
        else
        {
            firstEnter = false;
        }

        totalMoney = double.Parse(PlayerPrefs.GetString(getTotalMoney(), totalMoneyDefault.ToString()));

        MaxNetWorth = double.Parse(PlayerPrefs.GetString(getMaxNetWorth(), 0.ToString()));

        reachedSynergy = PlayerPrefs.GetInt(getReachedSynergy(), 0);

        diamonds = PlayerPrefs.GetInt(getDiamonds(), diamondsDefault);

        enterTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(getEnterTime(), enterTimeDefault.ToBinary().ToString())));
        exitTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(getExitTime(), exitTimeDefault.ToBinary().ToString())));

        totalTimePlayed = double.Parse(PlayerPrefs.GetString(getTotalTimePlayed(), 0.ToString()));
        totalProfit = double.Parse(PlayerPrefs.GetString(getTotalProfit(), 0.ToString()));
        cardShopTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(getCardShopTime(), cardShopTimeDefault.ToBinary().ToString())));
        prestigeCount = PlayerPrefs.GetInt(getPrestigeCount(), 0);
        lastPrestigeWorth = double.Parse(PlayerPrefs.GetString(getLastPrestigeWorth(), 0.ToString()));
        lastPrestigeBonus = double.Parse(PlayerPrefs.GetString(getLastPrestigeBonus(), 0.ToString()));
        firstenterTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(getFirstEnterTime(), firstEnterTimeDefault.ToBinary().ToString())));


        maxBPPS = double.Parse(PlayerPrefs.GetString(getMaxBPPS(), 0.ToString()));

        totalRocketBoys = PlayerPrefs.GetInt(getTotalRocketBoys(), 0);
        totalQuickCash = PlayerPrefs.GetInt(getTotalQuickCash(), 0);
        totalBusinessSuperCharged = PlayerPrefs.GetInt(getTotalBusinessSuperCharged(), 0);
        totalAutoTap = PlayerPrefs.GetInt(getTotalAutoTap(), 0);
        totalCashStack = PlayerPrefs.GetInt(getTotalCashStack(), 0);
        totalHandOfMidas = PlayerPrefs.GetInt(getTotalHandOfMidas(), 0);
        totalBusinessUpgrades = PlayerPrefs.GetInt(getTotalBusinessUpgrades(), 0);
        totalImprovements = PlayerPrefs.GetInt(getTotalImprovements(), 0);
        totalUnlockables = PlayerPrefs.GetInt(getTotalUnlockables(), 0);
        daySinceInstall = PlayerPrefs.GetInt(getDaySinceInstall(), 0);

        int savedIsRated = PlayerPrefs.GetInt(getIsRated(), 0);

        if (savedIsRated == 0)
        {
            isRated = false;
        }
        if (savedIsRated == 1)
        {
            isRated = true;
        }

        int savedTelegram = PlayerPrefs.GetInt(getTelegram(), 0);

        if (savedTelegram == 0)
        {
            telegram = false;
        }
        if (savedTelegram == 1)
        {
            telegram = true;
        }

        int savedInstagram = PlayerPrefs.GetInt(getInstagram(), 0);

        if (savedInstagram == 0)
        {
            instagram = false;
        }
        if (savedInstagram == 1)
        {
            instagram = true;
        }

        int savedRbFlag = PlayerPrefs.GetInt(getRbFlag(), 0);

        if (savedRbFlag == 0)
        {
            rbFlag = false;
        }
        if (savedRbFlag == 1)
        {
            rbFlag = true;
        }

        rank = PlayerPrefs.GetInt(getRank(), 0);
        rocketBoyEnable = PlayerPrefs.GetInt(getRocketBoyEnable(), 1) == 1;

        for (int i = 0; i < abilitiesSource.Count; i++)
        {
            int savedIsUsed = PlayerPrefs.GetInt(abilitiesSource[i].getIsUsed(), 0);

            if (savedIsUsed == 0)
            {
                abilitiesSource[i].isUsed = false;
            }
            if (savedIsUsed == 1)
            {
                abilitiesSource[i].isUsed = true;
            }
        }

        for (int i = 0; i < achievments.Count; i++)
        {
            achievments[i].stage = PlayerPrefs.GetInt(achievments[i].getStage(), 0);
            achievments[i].currentReward = PlayerPrefs.GetInt(achievments[i].getCurrentReward(), 0);
            achievments[i].currentStage = PlayerPrefs.GetInt(achievments[i].getCurrentStage(), 0);
        }

        player.baseCost = double.Parse(PlayerPrefs.GetString(player.getBaseCost(), player.baseCostDefault.ToString()));
        player.mult = PlayerPrefs.GetFloat(player.getMult(), player.multDefault);
        player.level = PlayerPrefs.GetInt(player.getlevel(), 1);
        player.profitMultiplier = PlayerPrefs.GetFloat(player.getProfitMultiplier(), 1);
        player.baseIncome = double.Parse(PlayerPrefs.GetString(player.getBaseIncome(), player.baseIncomeDefault.ToString()));
        player.totalCashStackReceived = PlayerPrefs.GetInt(player.getTotalCashStackReceived(), 0);
        player.totalTapUpgrades = PlayerPrefs.GetInt(player.getTotalTapUpgrades(), 0);
        player.totalTaps = double.Parse(PlayerPrefs.GetString(player.getTotalTaps(), 0.ToString()));
        player.incomeMult = double.Parse(PlayerPrefs.GetString(player.getIncomeMult(), player.incomeMultDefault.ToString()));

        for (int i = 0; i < skills.Count; i++)
        {
            skills[i].level = PlayerPrefs.GetInt(skills[i].getLevel(), 0);
            skills[i].timeOfExecution = PlayerPrefs.GetFloat(skills[i].getTimeOfExecution(), skills[i].timeOfExecutionDefault);
            skills[i].timer = double.Parse(PlayerPrefs.GetString(skills[i].getTimer(), 0.ToString()));
            skills[i].executionTimer = double.Parse(PlayerPrefs.GetString(skills[i].getExecutionTimer(), 0.ToString()));

            int savedIsFirstExecute = PlayerPrefs.GetInt(skills[i].getIsFirstExecute(), 1);

            if (savedIsFirstExecute == 0)
            {
                skills[i].isFirstExecute = false;
            }
            if (savedIsFirstExecute == 1)
            {
                skills[i].isFirstExecute = true;
            }


        }

        for (int i = 0; i < buildings.Count; i++)
        {
            // While skills[1] was executing at save time, or rbFlag is set, the saved period and
            // timer are multiplied by skills[1].getNumber for that skill's saved level before they
            // are used.
            if (skills[1].executionTimer > 0 || rbFlag)
            {
                buildings[i].period = double.Parse(PlayerPrefs.GetString(buildings[i].getPeriod(), buildings[i].periodDefault.ToString())) * skills[1].getNumber(skills[1].level);
                buildings[i].timer = double.Parse(PlayerPrefs.GetString(buildings[i].getTimer(), 0.ToString())) * skills[1].getNumber(skills[1].level);
            }
            else
            {
                buildings[i].period = double.Parse(PlayerPrefs.GetString(buildings[i].getPeriod(), buildings[i].periodDefault.ToString()));
                buildings[i].timer = double.Parse(PlayerPrefs.GetString(buildings[i].getTimer(), 0.ToString()));
            }


            buildings[i].level = PlayerPrefs.GetInt(buildings[i].getBuildingLevel(), 0);
            buildings[i].baseIncome = double.Parse(PlayerPrefs.GetString(buildings[i].getBaseIncome(), buildings[i].baseIncomeDefault.ToString()));
            buildings[i].baseCost = double.Parse(PlayerPrefs.GetString(buildings[i].getBaseCost(), buildings[i].baseCostDefault.ToString()));
            buildings[i].mult = PlayerPrefs.GetFloat(buildings[i].getMultString(), buildings[i].multDefault);
            buildings[i].profitMult = PlayerPrefs.GetFloat(buildings[i].getProfitMult(), 1);
            buildings[i].globalProfitMult = PlayerPrefs.GetFloat(buildings[i].getGlobalProfitMult(), 1);
            buildings[i].upgradeCostReduce = double.Parse(PlayerPrefs.GetString(buildings[i].getUpgradeCostReduce(), 1.ToString()));

            int savedAutoCollect = PlayerPrefs.GetInt(buildings[i].getAutoColect(), 0);

            if (savedAutoCollect == 0)
            {
                buildings[i].autocollect = false;
            }
            if (savedAutoCollect == 1)
            {
                buildings[i].autocollect = true;
            }
            buildings[i].ReachedLevel = PlayerPrefs.GetInt(buildings[i].getReachedLevel(), 0);
        }

        for (int i = 0; i < cardsSource.Count; i++)
        {
            cardsSource[i].level = PlayerPrefs.GetInt(cardsSource[i].getLevel(), 0);
        }

        dailyObj.currentCollectable = PlayerPrefs.GetInt(dailyObj.getCurrentCollectable(), 0);
        dailyObj.lastDayCollected = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(dailyObj.getLastDayCollected(), dailyObj.lastDayCollectedDefault.ToBinary().ToString())));
        int savedIsCollected = PlayerPrefs.GetInt(dailyObj.getIsCollected(), 0);

        if (savedIsCollected == 0)
        {
            dailyObj.isCollected = false;
        }
        if (savedIsCollected == 1)
        {
            dailyObj.isCollected = true;
        }

        int savedIsIncreased = PlayerPrefs.GetInt(dailyObj.getIsIncreased(), 0);

        if (savedIsIncreased == 0)
        {
            dailyObj.isIncreased = false;
        }
        if (savedIsIncreased == 1)
        {
            dailyObj.isIncreased = true;
        }

        dailyObj.currentState = PlayerPrefs.GetInt(dailyObj.getCurrentState(), 2);

        fatCat.comeBackTimer = double.Parse(PlayerPrefs.GetString(fatCat.getComeBackTimer(), 100.ToString()));
        fatCat.timer = double.Parse(PlayerPrefs.GetString(fatCat.getFatCatTimer(), 0.ToString()));

        panelManager.gameObject.GetComponent<Option>().soundState = PlayerPrefs.GetInt(panelManager.gameObject.GetComponent<Option>().getSoundState(), 3);
        panelManager.gameObject.GetComponent<Option>().musicState = PlayerPrefs.GetInt(panelManager.gameObject.GetComponent<Option>().getMusicState(), 1);
        panelManager.lastPlayerName = PlayerPrefs.GetString(panelManager.getLastPlayerName(), "tt");
        DoubleProfit.doubleProfitTimer = double.Parse(PlayerPrefs.GetString(DoubleProfit.getDoubleProfitTimer(), 0.ToString()));

        int num11 = PlayerPrefs.GetInt(ShopManager.Instance.getDidPurchaseAnyItemString(), 0);

        if (num11 == 0)
        {
            ShopManager.Instance.DidPurchaseAnyItem = false;
        }
        if (num11 == 1)
        {
            ShopManager.Instance.DidPurchaseAnyItem = true;
        }

        int savedPlayerUpgrade = PlayerPrefs.GetInt(tutorial.getPlayerUpgradeBool(), 0);

        if (savedPlayerUpgrade == 0)
        {
            tutorial.playerUpgradeBool = false;
        }
        if (savedPlayerUpgrade == 1)
        {
            tutorial.playerUpgradeBool = true;
        }

        int savedBusinessUpgrade = PlayerPrefs.GetInt(tutorial.getBusinessUpgradeBool(), 0);

        if (savedBusinessUpgrade == 0)
        {
            tutorial.businessUpgradeBool = false;
        }
        if (savedBusinessUpgrade == 1)
        {
            tutorial.businessUpgradeBool = true;
        }

        int savedPrestigeTutorial = PlayerPrefs.GetInt(tutorial.getPrestigeTutorialBool(), 0);

        if (savedPrestigeTutorial == 0)
        {
            tutorial.prestigeTutorialBool = false;
        }
        if (savedPrestigeTutorial == 1)
        {
            tutorial.prestigeTutorialBool = true;
        }

        int savedAutoCollectTutorial = PlayerPrefs.GetInt(tutorial.getAutoCollectTutorialBool(), 0);

        if (savedAutoCollectTutorial == 0)
        {
            tutorial.autoCollectTutorialBool = false;
        }
        if (savedAutoCollectTutorial == 1)
        {
            tutorial.autoCollectTutorialBool = true;
        }

        // A missing or unmatched id gives the empty Card from getCardWithId rather than null.
        cardShop.cardHelper1 = getCardWithId(PlayerPrefs.GetInt(cardShop.getCardShopId(1), 0));
        cardShop.cardHelper2 = getCardWithId(PlayerPrefs.GetInt(cardShop.getCardShopId(2), 0));
        cardShop.cardHelper3 = getCardWithId(PlayerPrefs.GetInt(cardShop.getCardShopId(3), 0));
    }

    /// <summary>
    /// Runs every half second. maxBPPS only rises, and the BPPs achievement is refreshed on each
    /// new high.
    /// </summary>
    void UpdateBPPS()
    {
        BPPS = GetBusinessProfit(1);
        if (BPPS > maxBPPS)
        {
            maxBPPS = BPPS;
            achievments[(int)AchievmentType.BPPs].Refresh();
        }
    }

    /// <summary>
    /// Writes the save, then closes the application.
    /// </summary>
    public void SaveAndExit()
    {
        Save();


        Application.Quit();
    }

    /// <summary>
    /// Assigns sharedMaterial, so every renderer uses the material asset itself rather than a
    /// per-renderer copy.
    /// </summary>
    public void ChangeCloth(Material newCloth)
    {
        for (int i = 0; i < asgharBody.Count; i++)
        {
            asgharBody[i].GetComponent<MeshRenderer>().sharedMaterial = newCloth;
        }

    }

    public void CheckNetWorthAchievement()
    {
        achievments[(int)AchievmentType.NetWorth].Refresh();
    }
}
