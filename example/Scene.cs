/*
 * Builds every object the game expects and fills the components' fields, then hands the finished
 * scene to the engine. Build makes the root objects and calls one builder per feature, and that
 * order matters because later builders read what earlier ones stored: abilities are priced from
 * gm.buildings, the lists, perks and card shop go into pm.panels from BuildPanels, the fat cat's
 * controls go into pm.option, and BuildTutorial looks buttons up by name with Program.Find.
 * Objects from Make sit under Canvas, World or another root; Prefab objects have no parent and are
 * only templates. Panels and badges start inactive and are shown by the game's own calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as Unity would load it from the scene file: the objects, the
/// game's own components with their inspector values, the list rows and effects as prefabs, and
/// the buttons wired to the components' public methods. Art and sound are blank placeholders and
/// the data is the plainest that works. Every button has a name one can type.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Builds the scene on a fresh stand-in engine and loads it (Awake, OnEnable; Start comes with
    /// the first frame).
    /// </summary>
    public static GameManager Load()
    {
        Engine.Reset();
        Build();
        // Build only adds components and sets fields; Awake and OnEnable run here, after every
        // field is filled, so they see a complete scene.
        Engine.Load();
        return GameManager.Instance;
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Parented with worldPositionStays false; objects made without a parent become scene
            // roots.
            go.transform.SetParent(parent.transform, false);
        }
        // Inactive is used for panels and badges shown later; children keep their own flag and
        // appear once the parent is activated.
        go.SetActive(active);
        return go;
    }

    static GameObject Make(string name, GameObject parent, float x, float y, float z = 91)
    {
        GameObject go = Make(name, parent);
        // Set after parenting, so x and y are world coordinates; z defaults to 91, while building
        // floors pass 92.
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static Text MakeText(string name, GameObject parent)
    {
        Text text = Make(name, parent).AddComponent<Text>();
        // Starts empty, which Program.Show treats as nothing to print until the game writes a
        // text.
        text.text = "";
        return text;
    }

    static Image MakeImage(string name, GameObject parent)
    {
        Image image = Make(name, parent).AddComponent<Image>();
        image.sprite = Blank(name);
        return image;
    }

    static Button MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Make(name, parent);
        // Every button gets an Image, which several builders fetch with GetComponent<Image>() and
        // store as the button's image field.
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // A null action leaves the button without a listener from this file.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name, float seconds)
    {
        // One channel at 1000 samples a second, so seconds * 1000 samples last the given time: a
        // 2-second dialog clip has 2000 samples.
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }

    static Dropdown MakeDropdown(string name, GameObject parent, params string[] options)
    {
        Dropdown dropdown = Make(name, parent).AddComponent<Dropdown>();
        // Options are added in order, so the option index is the pick value: with 1, 10, 100, max,
        // index 3 is max.
        foreach (string option in options)
        {
            dropdown.options.Add(new Dropdown.OptionData(option));
        }
        return dropdown;
    }

    /// <summary>
    /// A prefab: an asset that is never part of the scene; Instantiate makes scene objects of it.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        // Children later made under it with Make are parented to it, so row texts and buttons are
        // part of what Instantiate copies.
        Engine.MarkPrefab(go);
        return go;
    }

    /// <summary>
    /// An effect prefab: a particle system that removes itself when it has played.
    /// </summary>
    static GameObject Effect(string name)
    {
        GameObject go = Prefab(name);
        go.AddComponent<ParticleSystem>();
        go.AddComponent<CFX_AutoDestructShuriken>();
        return go;
    }

    // Words already in the game's files; the scene writes no new language.
    const string AppName = "اسم بازی";
    const string DailyRewardsWords = "ﻪﻧﺍﺯﻭﺭ ﺰﯾﺍﻮﺟ";
    const string AutoCollectName = "ﻚﯿﺗﺎﻣﻮﺗﺍ ﺖﻓﺎﯾﺭﺩ";
    const string Diamond = " ﺱﺎﻤﻟﺍ";

    static void Build()
    {
        // The camera is the only object that Shake is given to move, set below.
        GameObject camera = Make("Main Camera", null, 0, 0, 0);
        camera.AddComponent<Camera>();
        GameObject gameManagerObj = Make("GameManager", null);
        // Most builders below store their objects in fields of this GameManager component.
        GameManager gm = gameManagerObj.AddComponent<GameManager>();

        AudioManager audio = BuildAudio();
        BuildStore(gm);

        GameObject canvas = Make("Canvas", null);
        // PanelManager, Option and PrestigePanel live on the Canvas object itself, so they stay
        // active for the whole run.
        PanelManager pm = canvas.AddComponent<PanelManager>();
        canvas.AddComponent<Option>();
        PrestigePanel prestige = canvas.AddComponent<PrestigePanel>();
        gm.panelManager = pm;
        gm.techCardPanelManager = canvas.AddComponent<TechCardPanelManager>();

        GameObject world = Make("World", null);
        gm.shake = world.AddComponent<Shake>();
        gm.shake.shakeObj = new List<GameObject> { camera };

        // The player comes first because BuildPanels uses its panel as slot 0 and as the parent of
        // PrestigeButton.
        Player player = BuildPlayer(gm, canvas);
        // The background comes before the buildings, which put the City under it and fill its
        // button and floor lists.
        BackGround backGround = BuildBackGround(gm, world);
        BuildBuildings(gm, canvas, backGround);
        BuildSkills(gm, pm, canvas);
        // Abilities are priced from gm.buildings, so they must follow BuildBuildings.
        BuildAbilities(gm);
        BuildCards(gm, canvas);
        // BuildPanels fills pm.panels, pm.option and the not-enough-diamonds panel that the
        // builders after it use.
        BuildPanels(gm, pm, canvas, prestige);
        BuildLists(gm, canvas);
        BuildCharacters(gm, pm, canvas, world, backGround);
        BuildPerks(gm, pm, canvas);
        BuildAchievements(gm, canvas);
        BuildDaily(gm, canvas);
        BuildDay(gm, world);
        // Last, because it finds by name buttons that the builders above made, BuildingList from
        // BuildLists among them.
        BuildTutorial(gm, pm, canvas);

        // Eleven level marks in rising order.
        gm.bonusUpgradeLevels = new List<int> { 1, 10, 25, 50, 100, 200, 300, 400, 500, 600, 1200 };
        gm.totalMoneyDefault = 0;
        gm.diamondsDefault = 10;
        gm.normalCardsId = new List<int>();
        gm.goldCardsId = new List<int>();
        // Ten prestige thresholds in rising order, from 2e13 to 1e30.
        gm.levelStatesCardsPrestige = new double[] { 2e13, 1e14, 1e15, 1e16, 1e17, 1e18, 1e20, 1e22, 1e25, 1e30 };
        gm.idleincomeNotificatonTime = 5;
        gm.nextForceAdTimeDefault = 5;
        gm.comeBackAlarmTitle = AppName;
        gm.comeBackAlarmDescription = DailyRewardsWords;
        gm.nextComeBackAlarmTime = 24 * 60 * 60;
        // Five diamond pack sizes and five prices, as many as the five store products and the five
        // diamond perks made later.
        gm.diamondBoxValue = new List<int> { 180, 500, 1200, 3200, 6500 };
        gm.prices = new List<int> { 9, 19, 39, 79, 149 };
        gm.notification = "";
        gm.biggest = 1e45;
        gm.loadingScreen = Make("LoadingScreen", canvas, false);
    }

    static AudioManager BuildAudio()
    {
        AudioManager audio = Make("AudioManager", null).AddComponent<AudioManager>();
        List<Sound> sounds = new List<Sound>();
        // Nine general sounds; only music loops.
        foreach (string name in new[] { "music", "tap", "openMenu", "purchase", "changeMenu", "collectDiamond", "collectMoney", "changePlayerLevel", "truck" })
        {
            sounds.Add(new Sound { name = name, clip = Clip(name, 1), volume = 0.5f, pitch = 1, loop = name == "music" });
        }
        // Dialog clips are named by speaker and number, and this list of numbers has gaps, so only
        // the listed names exist.
        foreach (int i in new[] { 1, 2, 3, 4, 5, 6, 8, 9, 10, 13, 14, 16, 18, 20, 21, 22, 23 })
        {
            sounds.Add(Dialog("asghar" + i, DialogType.Asghar));
        }
        for (int i = 1; i <= 9; i++)
        {
            sounds.Add(Dialog("hooshang" + i, DialogType.Houshang));
        }
        // The third speaker has one unnumbered clip followed by seven numbered ones.
        sounds.Add(Dialog("heydar", DialogType.Heydar));
        for (int i = 1; i <= 7; i++)
        {
            sounds.Add(Dialog("heydar" + i, DialogType.Heydar));
        }
        // Fixed as an array once every sound is listed: 9 general clips and 17, 9 and 8 dialog
        // clips, 43 in all.
        audio.sounds = sounds.ToArray();
        audio.asgharGap = 20;
        audio.houshangGap = 10;
        audio.heydarGap = 15;
        audio.pooldarGap = 20;
        // Starts as an empty list rather than null.
        audio.dialogList = new List<Sound>();
        return audio;
    }

    static Sound Dialog(string name, DialogType speaker)
    {
        // Dialog clips run 2 seconds at full volume with random pitch; the DialogType ties each
        // clip to its speaker.
        return new Sound { name = name, clip = Clip(name, 2), volume = 1, pitch = 1, randomPitch = true, isDialog = true, dialogType = speaker };
    }

    static void BuildStore(GameManager gm)
    {
        GameObject store = Make("Store", null);
        store.AddComponent<PortalManager>().MyPortal = PortalNames.Bazaar;
        AndroidBridge bridge = store.AddComponent<AndroidBridge>();
        bridge.base64 = "";
        gm.myAndroidBridge = bridge;
        StoreManager storeManager = store.AddComponent<StoreManager>();
        storeManager.base64 = "";
        storeManager.MyAndroidBridge = bridge;
        // Five products whose store id and item id are the same, hc0 to hc4.
        storeManager.ProductsArr = new ProductData[5];
        for (int i = 0; i < 5; i++)
        {
            storeManager.ProductsArr[i] = new ProductData { BazaarId = "hc" + i, ItemId = "hc" + i };
        }
        store.AddComponent<ShopManager>();
        AdManager ads = store.AddComponent<AdManager>();
        // The chained assignment gives these lists one shared empty array.
        ads.AppleBannerAdTypesArr = ads.AppleFullScreenAdTypesArr = ads.AppleVideoAdTypesArr = new AdTypes[0];
        ads.PlayBannerAdTypesArr = ads.PlayFullScreenAdTypesArr = ads.PlayVideoAdTypesArr = new AdTypes[0];
        ads.BazaarBannerAdTypesArr = ads.BazaarFullScreenAdTypesArr = new AdTypes[0];
        // The only ad type listed anywhere is a single video type for the portal chosen above.
        ads.BazaarVideoAdTypesArr = new[] { AdTypes.Tapsell };
        ads.TapsellKey = "";
        ads.TapsellZoneId = "";
        ads.TestDevices = new string[0];
    }

    static Player BuildPlayer(GameManager gm, GameObject canvas)
    {
        // Made hidden; this panel is slot 0 of pm.panels, which the canvas animator opens.
        GameObject panel = Make("PlayerPanel", canvas, false);
        Player player = panel.AddComponent<Player>();
        gm.player = player;
        player.myName = "Asghar";
        player.cashStackChance = 5;
        player.baseIncomeDefault = 1;
        player.baseCostDefault = 10;
        player.multDefault = 1.07f;
        player.incomeMultDefault = 1.05;
        player.profitMultCard = 1;
        player.icon = Blank("player");
        player.upgradeOnImg = Blank("upgradeOn");
        player.upgradeOffImg = Blank("upgradeOff");
        player.nameText = MakeText("PlayerName", panel);
        player.levelText = MakeText("PlayerLevel", panel);
        player.incomeText = MakeText("PlayerIncome", panel);
        // TapIncome hangs on the Canvas, not the panel, so it stays visible while the panel is
        // closed.
        player.incomeText2 = MakeText("TapIncome", canvas);
        player.upgradeCostText = MakeText("PlayerUpgradeCost", panel);
        player.upgradeLabelText = MakeText("PlayerUpgradeLabel", panel);
        player.iconImage = MakeImage("PlayerIcon", panel);
        // Bound directly to Player.UpgradePlayer, so 'click UpgradePlayer' calls it once the panel
        // is open and is refused while it is hidden.
        player.upgradeButton = MakeButton("UpgradePlayer", panel, player.UpgradePlayer);
        player.upgradeButtonImg = player.upgradeButton.GetComponent<Image>();
        player.playerDropDown = MakeDropdown("PlayerDropdown", panel, "1", "10", "100", "max");
        return player;
    }

    static BackGround BuildBackGround(GameManager gm, GameObject world)
    {
        GameObject bgObj = Make("Background", world);
        // gm.backGround holds the object, and Program.Tap reads the BackGround component from it.
        gm.backGround = bgObj;
        BackGround bg = bgObj.AddComponent<BackGround>();
        // The three grounds sit at x 0 at heights 0.2, 0.3 and 0.25; the cash stack spawn point is
        // high above at y 6.
        bg.ground = Make("Ground", world, 0, 0.2f);
        bg.boxGround = Make("BoxGround", world, 0, 0.3f);
        bg.cashStackGround = Make("CashStackGround", world, 0, 0.25f);
        bg.cashStackSpawnPoint = Make("CashStackSpawnPoint", world, 0, 6);
        bg.moneyParent = Make("MoneyParent", world);
        bg.moneyTexts = Make("MoneyTexts", world);
        bg.buttonParent = Make("SceneButtons", world);
        // Exit points lie to the right: the player leaves toward x 6 and the truck toward x 8,
        // while the truck itself starts at x -8.
        bg.playerOutPos = Make("PlayerOutPos", world, 6, 0.385f);
        bg.truckOutPos = Make("TruckOutPos", world, 8, 0.5f);
        bg.moneySpeed = 3;
        bg.cashStackSpeed = 2;
        bg.randomFactor = 2;
        bg.buildingObjSpeed = 8;
        bg.tapProfitTimeRange = 3;
        bg.moneyTextSpeed = 1;
        bg.trukComeTreshold = 15;
        bg.buttonsObj = new List<GameObject>();

        // Four money prefabs share the Money component and differ only in name.
        bg.moneyPrefab = MoneyPrefab("Money");
        bg.shinyMoneyPrefab = MoneyPrefab("ShinyMoney");
        bg.cashStackPrefab = MoneyPrefab("CashStack");
        bg.shinyCashStack = MoneyPrefab("ShinyCashStack");
        bg.moneyTextPrefab = Prefab("MoneyText");
        // The money text prefab carries MoneyText and an Amount text child, copied together.
        bg.moneyTextPrefab.AddComponent<MoneyText>();
        MakeText("Amount", bg.moneyTextPrefab);
        bg.tapPrefab = Effect("Tap");
        bg.superTapPrefab = Effect("SuperTap");
        bg.moneyCollectPrefab = Effect("MoneyCollect");
        bg.superChargerPrefab = Effect("SuperCharger");
        bg.collisionPrefab = Effect("Collision");
        bg.starExplosionPrefab = Effect("StarExplosion");
        bg.diamondParticle = Effect("DiamondParticle");
        bg.quickCashPrefab = Effect("QuickCash");
        // The QuickCash effect carries two more effect prefabs as its explosion and dollar parts.
        QuickCashParticle quickCash = bg.quickCashPrefab.AddComponent<QuickCashParticle>();
        quickCash.explosionParticle = Effect("Explosion");
        quickCash.dolarParticle = Effect("Dollars");

        GameObject truck = Make("Truck", world, -8, 0.5f);
        truck.AddComponent<Truck>().speed = 6;
        // The truck's target starts at its own position, (-8, 0.5, 91).
        truck.GetComponent<Truck>().target = truck.transform.position;
        bg.truck = truck;
        bg.cars = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Two cars on opposite edges, x -9 and x 9, each at speed 5.
            GameObject car = Make("Car" + i, world, i == 0 ? -9 : 9, 0.1f);
            car.AddComponent<Car>().speed = 5;
            bg.cars[i] = car;
        }
        return bg;
    }

    static GameObject MoneyPrefab(string name)
    {
        GameObject go = Prefab(name);
        go.AddComponent<Money>();
        return go;
    }

    static void BuildBuildings(GameManager gm, GameObject canvas, BackGround bg)
    {
        gm.buildings = new List<Building>();
        bg.buttons = new List<GameObject>();
        bg.buildingsObj = new List<BackGround.ListWrapper>();
        GameObject city = Make("City", bg.gameObject);
        for (int i = 0; i < 10; i++)
        {
            // Each name is the BuildingType of the same index, and id equals that index.
            string name = ((BuildingType)i).ToString();
            // Worked numbers: building 2 costs 10 * 14^2 = 1960, earns 2 * 11^2 = 242 with period
            // 2 * 2^2 = 8 and multiplier 1.09; building 0 costs 10, earns 2 with period 2 and
            // multiplier 1.07.
            Building building = new Building
            {
                id = i,
                name = name,
                icon = Blank(name),
                baseCostDefault = 10 * Math.Pow(14, i),
                baseIncomeDefault = 2 * Math.Pow(11, i),
                periodDefault = 2 * Math.Pow(2, i),
                multDefault = 1.07f + 0.01f * i,
                profitMult = 1,
                globalProfitMult = 1,
                upgradeCostReduce = 1,
                newStatePrize = "",
            };
            building.collectSign = Make("CollectSign" + i, city, false);
            GameObject signButton = Make("Collect" + i, canvas, false);
            // building is declared inside the loop body, so each lambda captures its own building:
            // Collect3 reports building 3, not the last one made.
            signButton.AddComponent<Button>().onClick.AddListener(() => gm.PanelButtonPressed(building));
            building.collectSignButton = signButton;
            gm.buildings.Add(building);

            // Each building has its own 'button' prefab with SceneButton id i, kept in bg.buttons
            // at index i.
            GameObject sceneButton = Prefab("button");
            sceneButton.AddComponent<SceneButton>().id = i;
            bg.buttons.Add(sceneButton);

            BackGround.ListWrapper floors = new BackGround.ListWrapper { floorList = new List<GameObject>() };
            for (int j = 0; j < 10; j++)
            {
                // Ten floors per building, stacked at y 0.5 to 9.5 in a column at x -4.5 + i
                // (building 0 at -4.5, building 9 at 4.5), z 92; all are hidden right after they
                // are made.
                floors.floorList.Add(Make(name + "Floor" + j, city, -4.5f + i, 0.5f + j, 92));
                floors.floorList[j].SetActive(false);
            }
            bg.buildingsObj.Add(floors);
        }
    }

    static void BuildSkills(GameManager gm, PanelManager pm, GameObject canvas)
    {
        GameObject panel = Make("SkillsPanel", canvas, false);
        pm.Skills = panel;
        gm.skills = new List<Skill>();
        pm.skills = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            SkillType type = (SkillType)i;
            // Skill buttons sit on the Canvas, not in SkillsPanel, so they can be clicked while
            // that panel is closed; each carries its Skill, progress bar and texts.
            Button button = MakeButton(type.ToString(), canvas, null);
            Skill skill = button.gameObject.AddComponent<Skill>();
            skill.type = type;
            skill.myName = type.ToString();
            skill.icon = Blank(type.ToString());
            skill.skillButton = button;
            // QuickCash gets cooldown 300 and execution time 0; every other skill gets 600 and 30.
            skill.coolDown = type == SkillType.QuickCash ? 300 : 600;
            skill.timeOfExecutionDefault = type == SkillType.QuickCash ? 0 : 30;
            button.onClick.AddListener(skill.SkillButtonPressed);
            RadialProgressBar bar = button.gameObject.AddComponent<RadialProgressBar>();
            bar.skill = skill;
            bar.LoadingBar = MakeImage(type + "Bar", button.gameObject).transform;
            bar.TextIndicator = MakeText(type + "Time", button.gameObject).transform;
            bar.lvlText = MakeText(type + "Level", button.gameObject);
            gm.skills.Add(skill);
            pm.skills.Add(button.gameObject);
        }
        // A separate root object carries the rocket boy's Skill, with both its default and current
        // execution time at 15.
        gm.rocketBoySkill = Make("RocketBoySkill", null);
        Skill rocketSkill = gm.rocketBoySkill.AddComponent<Skill>();
        rocketSkill.timeOfExecutionDefault = rocketSkill.timeOfExecution = 15;
        MakeButton("CloseSkills", panel, () => pm.OpenSkills(false));
    }

    static void BuildAbilities(GameManager gm)
    {
        // Three abilities per building, two upgrades per skill and four profit upgrades: 30 + 10 +
        // 4 = 44 in all.
        List<Ability> source = new List<Ability>();
        for (int i = 0; i < 10; i++)
        {
            // Costs scale with the building's base cost: for building 1 (140) they are 7000, 28000
            // and 140000.
            source.Add(new Ability { abilityType = AbilityType.UpgradeProfit, buildingType = (BuildingType)i, x = 3, cost = gm.buildings[i].baseCostDefault * 50 });
            source.Add(new Ability { abilityType = AbilityType.AutoCollect, buildingType = (BuildingType)i, x = 1, cost = gm.buildings[i].baseCostDefault * 200 });
            source.Add(new Ability { abilityType = AbilityType.ReduceCost, buildingType = (BuildingType)i, x = 0.5f, cost = gm.buildings[i].baseCostDefault * 1000 });
        }
        for (int i = 0; i < 5; i++)
        {
            source.Add(new Ability { abilityType = AbilityType.UpgradeSkill, skillType = (SkillType)i, x = 1, cost = 2000 * Math.Pow(10, i) });
            source.Add(new Ability { abilityType = AbilityType.UpgradeSkill, skillType = (SkillType)i, x = 1, cost = 2e6 * Math.Pow(10, i) });
        }
        source.Add(new Ability { abilityType = AbilityType.UpgradeTapProfit, x = 2, cost = 300 });
        source.Add(new Ability { abilityType = AbilityType.UpgradeTapProfit, x = 3, cost = 3e5 });
        source.Add(new Ability { abilityType = AbilityType.UpgradeAllProfit, x = 3, cost = 1e7 });
        source.Add(new Ability { abilityType = AbilityType.UpgradeAllProfit, x = 3, cost = 1e12 });
        // Sorted by cost, so position rises with price. List.Sort is not stable: building 0's
        // AutoCollect and the first skill upgrade both cost 2000 and take no fixed order between
        // them.
        source.Sort((a, b) => a.cost.CompareTo(b.cost));
        for (int i = 0; i < source.Count; i++)
        {
            // Ids are given after sorting, so id equals the index in abilitiesSource.
            source[i].id = i;
            source[i].name = "";
            source[i].discussion = "";
        }
        gm.abilitiesSource = source;
        gm.abilities = new List<Ability>();
    }

    static void BuildCards(GameManager gm, GameObject canvas)
    {
        gm.cardsSource = new List<Card>();
        for (int i = 0; i < 10; i++)
        {
            // Card types from Restaurant onward are taken as consecutive, card i matching building
            // i, each an UpgradeProfit with x = 2 at cost 20.
            AddCard(gm, (CardType)((int)CardType.Restaurant + i), 20, new Ability { abilityType = AbilityType.UpgradeProfit, buildingType = (BuildingType)i, x = 2 });
        }
        AddCard(gm, CardType.TapProfit, 20, new Ability { abilityType = AbilityType.UpgradeTapProfit, x = 2 });
        AddCard(gm, CardType.Combo, 40, new Ability { abilityType = AbilityType.UpgradeAllProfit, x = 1.5f }, new Ability { abilityType = AbilityType.ReduceAllCost, x = 0.9f });
        AddCard(gm, CardType.Golden, 100, new Ability { abilityType = AbilityType.UpgradeAllProfit, x = 3 });
        // Fourteen cards in all: building cards 0 to 9, TapProfit 10, Combo 11 and the two Golden
        // cards 12 and 13.
        AddCard(gm, CardType.Golden, 100, new Ability { abilityType = AbilityType.ReduceAllCost, x = 0.5f }, new Ability { abilityType = AbilityType.ReduceCost, buildingType = BuildingType.Bank, x = 0.5f });
    }

    static void AddCard(GameManager gm, CardType type, int cost, params Ability[] talents)
    {
        // The id is the count before adding, so id equals the index in cardsSource; names read
        // like 'Combo 11'.
        int id = gm.cardsSource.Count;
        gm.cardsSource.Add(new Card
        {
            id = id,
            name = type + " " + id,
            cost = cost,
            icon = Blank("card" + id),
            cardType = type,
            boldDiscussion = "",
            discussion = "",
            typeName = "",
            TalentTypeList = new List<Ability>(talents),
        });
    }

    static void BuildPanels(GameManager gm, PanelManager pm, GameObject canvas, PrestigePanel prestige)
    {
        pm.totalMoneyText = MakeText("Money", canvas);
        pm.BusinessPerSecondText = MakeText("BusinessPerSecond", canvas);
        pm.totalDiomondsText = MakeText("Diamonds", canvas);
        pm.levelNameText = MakeText("LevelName", canvas);
        pm.levelSlider = Make("LevelSlider", canvas).AddComponent<Slider>();
        pm.doubleProfitTimerText = MakeText("DoubleProfitTimer", canvas);
        // Four level names and four medals, the same count.
        pm.playerLevelNames = new List<string> { "Asghar", "Houshang", "Heydar", "Pooldar" };
        pm.medals = new[] { Blank("medal1"), Blank("medal2"), Blank("medal3"), Blank("medal4") };
        pm.rankPanel = Make("Rank", canvas, false);
        pm.rankUpIcon = MakeImage("RankIcon", pm.rankPanel);
        pm.diamondNotification = Make("DiamondNotification", canvas, false);
        pm.diamondNotificationText = MakeText("DiamondCount", pm.diamondNotification);
        pm.buildingNotificationImage = Make("BuildingBadge", canvas, false);
        pm.buildingNotificationText = MakeText("BuildingBadgeCount", pm.buildingNotificationImage);
        pm.abilityNotificationImage = Make("AbilityBadge", canvas, false);
        pm.abilityNotificationText = MakeText("AbilityBadgeCount", pm.abilityNotificationImage);
        pm.achievmentNotificationImage = Make("AchievementBadge", canvas, false);
        pm.achievmentNotificationText = MakeText("AchievementBadgeCount", pm.achievmentNotificationImage);

        // The four slot panels that the canvas animator opens and closes.
        pm.panels = new GameObject[4];
        pm.panels[0] = gm.player.gameObject;
        pm.panels[1] = Make("BusinessPanel", canvas, false);
        pm.panels[2] = Make("CardsPanel", canvas, false);
        pm.panels[3] = Make("ShopPanel", canvas, false);
        pm.canvasAnim = canvas.AddComponent<Animator>();
        // The Animator's controller delegate receives each trigger and reads the whichPanel
        // integer: openPanel shows pm.panels[n], closePanel hides it, closeAll hides all four, and
        // any other trigger does nothing.
        pm.canvasAnim.controller = (animator, trigger) =>
        {
            int n = animator.GetInteger("whichPanel");
            if (trigger == "openPanel")
            {
                pm.panels[n].SetActive(true);
            }
            else if (trigger == "closePanel")
            {
                pm.panels[n].SetActive(false);
            }
            else if (trigger == "closeAll")
            {
                foreach (GameObject panel in pm.panels)
                {
                    panel.SetActive(false);
                }
            }
        };
        // Each panel button passes the slot index, 0 to 3, that matches pm.panels.
        MakeButton("PlayerPanelButton", canvas, () => pm.EnablePanel(0));
        MakeButton("BusinessPanelButton", canvas, () => pm.EnablePanel(1));
        MakeButton("CardsPanelButton", canvas, () => pm.EnablePanel(2));
        MakeButton("ShopPanelButton", canvas, () => pm.EnablePanel(3));
        MakeButton("SkillsButton", canvas, () => pm.OpenSkills(true));

        // These controls live inside slot panels and are on the screen only while that panel is
        // open.
        pm.BusinessPerSecondText2 = MakeText("BusinessIncome", pm.panels[1]);
        gm.buildingDropdown = MakeDropdown("BuildingDropdown", pm.panels[1], "1", "10", "100", "max");
        pm.abilitiesUnlockNumber = MakeText("UnlockedCount", pm.panels[3]);
        pm.buyAllAbilityButton = MakeButton("BuyAllUnlockables", pm.panels[3], gm.BuyAllUnlockablesAbillity);
        pm.buyAllAbilityImg = pm.buyAllAbilityButton.GetComponent<Image>();
        pm.buyAllAbilityOnImg = Blank("buyAllOn");
        pm.buyAllAbilityOffImg = Blank("buyAllOff");

        pm.Stats = Make("Stats", canvas, false);
        pm.maxNetWorth = MakeText("NetWorth", pm.Stats);
        MakeButton("StatsButton", canvas, pm.OpenStats);
        MakeButton("CloseStats", pm.Stats, () => pm.Stats.SetActive(false));

        pm.option = Make("Options", canvas, false);
        Option option = canvas.GetComponent<Option>();
        // Option buttons sit in pm.option, which starts hidden, so they can be clicked only after
        // OptionsButton.
        MakeButton("OptionsButton", canvas, () => pm.OpenOption(true));
        MakeButton("CloseOptions", pm.option, () => pm.OpenOption(false));
        MakeButton("Sound", pm.option, option.SoundButtonPressed);
        MakeButton("Music", pm.option, option.MusicButtonPressed);
        MakeButton("Rate", pm.option, gm.OptionRateButtonPressed);
        MakeButton("MoreGames", pm.option, gm.OptionOpenMoreGamesPressed);
        MakeButton("RocketBoyOption", pm.option, gm.RocketBoyOption);
        pm.rocketBoyEnableText = MakeText("RocketBoyOptionText", pm.option);
        // Save and exit is wired both here and to ExitPanel's ExitGame button.
        MakeButton("SaveAndExit", pm.option, gm.SaveAndExit);
        MakeButton("Reset", pm.option, gm.Reset);
        pm.helpPanel = Make("Help", canvas, false);
        MakeButton("HelpButton", pm.option, () => pm.OpenHelpPanel(true));
        MakeButton("CloseHelp", pm.helpPanel, () => pm.OpenHelpPanel(false));
        pm.creditPanel = Make("Credits", canvas, false);
        MakeButton("CreditsButton", pm.option, () => pm.OpenCreditPanel(true));
        MakeButton("CloseCredits", pm.creditPanel, () => pm.OpenCreditPanel(false));

        pm.prestigePanel = Make("Prestige", canvas, false);
        // PrestigeButton is inside the player panel, so it can be pressed only with slot 0 open.
        MakeButton("PrestigeButton", gm.player.gameObject, () => pm.OpenPrestigePanel(true));
        MakeButton("ClosePrestige", pm.prestigePanel, () => pm.OpenPrestigePanel(false));
        MakeButton("AcceptPrestige", pm.prestigePanel, () => pm.OpenAcceptPrestigePanel(true));
        prestige.bonusCardText = MakeText("PrestigeCards", pm.prestigePanel);
        prestige.bonusCardText2 = MakeText("PrestigeCards2", pm.prestigePanel);
        prestige.bonusPrestigeNow = MakeText("PrestigeBonusNow", pm.prestigePanel);
        prestige.bonusPrestigeAfter = MakeText("PrestigeBonusAfter", pm.prestigePanel);
        prestige.bonusPrestigeAfter2 = MakeText("PrestigeBonusGain", pm.prestigePanel);
        prestige.warningText = MakeText("PrestigeWarning", pm.prestigePanel);
        pm.acceptPrestigePanel = Make("AcceptPrestigePanel", canvas, false);
        // FreePrestige passes true and PaidPrestige false to the same handler.
        MakeButton("FreePrestige", pm.acceptPrestigePanel, () => gm.PrestigeButtonPressed(true));
        MakeButton("PaidPrestige", pm.acceptPrestigePanel, () => gm.PrestigeButtonPressed(false));
        MakeButton("CancelPrestige", pm.acceptPrestigePanel, () => pm.OpenAcceptPrestigePanel(false));

        // This panel is shared: the AcceptPanel made in BuildTutorial points its
        // notEnoughMoneyPanel here.
        pm.notEnoughtDimondsPanel = Make("NotEnoughDiamonds", canvas, false);
        pm.notEnoughNumberText = MakeText("DiamondPack", pm.notEnoughtDimondsPanel);
        pm.notEnoughPriceText = MakeText("DiamondPackPrice", pm.notEnoughtDimondsPanel);
        MakeButton("BuyDiamond", pm.notEnoughtDimondsPanel, pm.BuyDiamond);
        MakeButton("BuyBiggest", pm.notEnoughtDimondsPanel, pm.BuyBiggest);
        MakeButton("CloseNotEnough", pm.notEnoughtDimondsPanel, pm.CloseNotEnoughtDimondsPanel);

        pm.idleIncomePanel = Make("IdleIncome", canvas, false);
        pm.idleIncomeText = MakeText("IdleIncomeAmount", pm.idleIncomePanel);
        MakeButton("CloseIdleIncome", pm.idleIncomePanel, () => pm.OpenIdleIncomePanel(false, 0));
        pm.rateGamePanel = Make("RateGame", canvas, false);
        MakeButton("AcceptRate", pm.rateGamePanel, gm.AcceptToRate);
        MakeButton("CloseRate", pm.rateGamePanel, () => pm.OpenRateGamePanel(false));
        pm.rankUpPanel = Make("RankUp", canvas, false);
        pm.rankUpPanelIcon = MakeImage("RankUpMedal", pm.rankUpPanel);
        MakeButton("CloseRankUp", pm.rankUpPanel, () => pm.OpenRankUpPanel(false));
        pm.openExitAcceptPanel = Make("ExitPanel", canvas, false);
        MakeButton("ExitGame", pm.openExitAcceptPanel, gm.SaveAndExit);
        MakeButton("CancelExit", pm.openExitAcceptPanel, () => pm.OpenExitAcceptPanel(false));
    }

    static void BuildLists(GameManager gm, GameObject canvas)
    {
        // All five lists share one array of the four row prefabs, in the order ability, building,
        // card, notification.
        GameObject[] rows = { AbilityRow(), BuildingRow(), CardRow(), NotificationRow() };
        PanelManager pm = gm.panelManager;
        // Lists go into their slot panels, two of them into the cards panel; notifications sit on
        // the Canvas.
        gm.shopBuildingList = MakeList("BuildingList", pm.panels[1], ShopType.Buildings, rows);
        gm.shopAbilitiesList = MakeList("AbilityList", pm.panels[3], ShopType.Abilities, rows);
        gm.shopCardList = MakeList("MyCards", pm.panels[2], ShopType.Cards1, rows);
        gm.shopCardList2 = MakeList("AllCards", pm.panels[2], ShopType.Cards2, rows);
        gm.notificationList = MakeList("Notifications", canvas, ShopType.notification, rows);
    }

    static ShopScrollList MakeList(string name, GameObject parent, ShopType type, GameObject[] rows)
    {
        GameObject go = Make(name, parent);
        ShopScrollList list = go.AddComponent<ShopScrollList>();
        list.shopType = type;
        // The content child is named after the list plus Content, e.g. BuildingListContent.
        list.contentPanel = Make(name + "Content", go).transform;
        list.buttonObjectPool = go.AddComponent<SimpleObjectPool>();
        list.buttonObjectPool.prefabs = rows;
        return list;
    }

    static GameObject AbilityRow()
    {
        GameObject row = Prefab("Ability");
        AbilityButton button = row.AddComponent<AbilityButton>();
        button.buyButton = MakeButton("Buy", row, null);
        button.buyImg = button.buyButton.GetComponent<Image>();
        button.myName = MakeText("Name", row);
        button.discussion = MakeText("Discussion", row);
        button.cost = MakeText("Cost", row);
        button.icon = MakeImage("Icon", row);
        button.upgradeImg = Make("UpgradeMark", row);
        button.buyOnImg = Blank("buyOn");
        button.buyOffImg = Blank("buyOff");
        button.UnlockSkillImg = Blank("unlockSkill");
        // Twelve ability sprites, ability0 to ability11.
        button.sprites = new Sprite[12];
        for (int i = 0; i < 12; i++)
        {
            button.sprites[i] = Blank("ability" + i);
        }
        return row;
    }

    static GameObject BuildingRow()
    {
        GameObject row = Prefab("Building");
        BuildingButton button = row.AddComponent<BuildingButton>();
        button.myName = MakeText("Name", row);
        button.levelText = MakeText("Level", row);
        button.incomeText = MakeText("Income", row);
        button.costText = MakeText("Cost", row);
        button.upgradeLabelText = MakeText("UpgradeLabel", row);
        button.icon = MakeImage("Icon", row);
        button.upgradeButton = MakeButton("Upgrade", row, null);
        button.upgradeButtonImg = button.upgradeButton.GetComponent<Image>();
        button.upgradeOnImg = Blank("upgradeOn");
        button.upgradeOffImg = Blank("upgradeOff");
        button.panelButton = MakeButton("Info", row, null);
        // The new-state marker starts hidden, with its prize text inside.
        button.newStateObj = Make("NewState", row, false);
        button.newStatePrizeText = MakeText("NewStatePrize", button.newStateObj);
        return row;
    }

    static GameObject CardRow()
    {
        GameObject row = Prefab("Card");
        CardButton button = row.AddComponent<CardButton>();
        button.button = MakeButton("Open", row, null);
        button.icon = MakeImage("Icon", row);
        button.myName = MakeText("Name", row);
        button.levelText = MakeText("Level", row);
        return row;
    }

    static GameObject NotificationRow()
    {
        GameObject row = Prefab("Notification");
        row.AddComponent<Notification>().messageText = MakeText("Message", row);
        return row;
    }

    static void BuildCharacters(GameManager gm, PanelManager pm, GameObject canvas, GameObject world, BackGround bg)
    {
        // One object carries both Character and the Asghar collector, starting at (0, 0.385);
        // bg.player, bg.character and collector.player all refer to it.
        GameObject asghar = Make("Asghar", world, 0, 0.385f);
        Character character = asghar.AddComponent<Character>();
        character.normalSpeed = 2;
        character.fastSpeed = 4;
        character.jumpSpeed = 5;
        character.ground = bg.ground;
        Asghar collector = asghar.AddComponent<Asghar>();
        collector.allMoney = new List<GameObject>();
        collector.player = asghar;
        collector.ground = bg.ground;
        // This Animator is the same one gm.asgharAnimator holds.
        collector.m_Anim = asghar.AddComponent<Animator>();
        collector.xCollectRadius = 0.5f;
        collector.ForwardCollectRadius = 1;
        collector.UpCollectRadius = 2;
        collector.xWalkRadius = 2;
        collector.longJumpThreshold = 3;
        collector.backCollectOffSet = 0.5f;
        collector.isFacingRight = true;
        bg.player = asghar;
        bg.character = asghar;
        gm.asgharAnimator = collector.m_Anim;
        gm.asgharBody = new List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            GameObject part = Make("AsgharBody" + i, asghar);
            part.AddComponent<MeshRenderer>();
            gm.asgharBody.Add(part);
        }
        // Three cloth materials, as many as the three Cloth perks with clothID 0 to 2.
        gm.clothes = new List<Material> { new Material { name = "cloth0" }, new Material { name = "cloth1" }, new Material { name = "cloth2" } };

        // The fat cat (Heydar), who offers double profit for a video.
        GameObject heydar = Make("FatCat", world, -7, 0.385f);
        FatCat fatCat = heydar.AddComponent<FatCat>();
        gm.fatCat = fatCat;
        fatCat.fatCat = heydar;
        // comeBackTime is 300; doubleProfitTime and nextComeBackAlarmTime are 4 * 60 * 60 = 14400,
        // the same as the DoubleProfit perk's time.
        fatCat.comeBackTime = 300;
        fatCat.doubleProfitTime = 4 * 60 * 60;
        fatCat.comeBackAlarmTitle = AppName;
        fatCat.comeBackAlarmDescription = DailyRewardsWords;
        fatCat.nextComeBackAlarmTime = 4 * 60 * 60;
        fatCat.speed = 2;
        // The cat starts at x -7 and comes to x -2.5, at the player's height.
        fatCat.heydarComePoint = Make("HeydarComePoint", world, -2.5f, 0.385f);
        fatCat.m_Anim = heydar.AddComponent<Animator>();
        fatCat.button = MakeButton("FatCatButton", canvas, () => pm.OpenFatCatPanel(true));
        pm.fatCatPanel = Make("FatCatPanel", canvas, false);
        MakeButton("WatchVideo", pm.fatCatPanel, fatCat.FatCatAccepted);
        MakeButton("Decline", pm.fatCatPanel, fatCat.FatCatDeclined);
        pm.fatCatAcceptPanel = Make("FatCatAccepted", canvas, false);
        MakeButton("CloseFatCatAccepted", pm.fatCatAcceptPanel, () => pm.OpenFatCatAcceptPanel(false));
        pm.fatCatTimer = Make("FatCatTimer", canvas, false);
        pm.fatCatTimerText = MakeText("FatCatTimerText", pm.fatCatTimer);
        // The call button and the alarm toggle sit in the options panel, so they need it open;
        // 'toggle FatCatAlarm' flips the alarm, which starts on.
        pm.fatCatOptionButton = MakeButton("CallFatCat", pm.option, fatCat.ComeBack);
        fatCat.enableAlarm = Make("FatCatAlarm", pm.option).AddComponent<Toggle>();
        fatCat.enableAlarm.isOn = true;

        // The rocket boy (Houshang) and the box it drops.
        GameObject houshang = Make("RocketBoy", world, 7, 4);
        RocketBoy rocketBoy = houshang.AddComponent<RocketBoy>();
        // gm.houshang and gm.rocketBoy hold the same object, starting at (7, 4).
        gm.houshang = houshang;
        gm.rocketBoy = houshang;
        rocketBoy.speed = 2;
        rocketBoy.houshang = Make("Houshang", houshang);
        rocketBoy.houshang.AddComponent<Animator>();
        rocketBoy.inHandBox = Make("InHandBox", houshang);
        rocketBoy.boxPrefab = Prefab("Box");
        // The box it drops is a Money prefab with speed 3.
        rocketBoy.boxPrefab.AddComponent<Money>().speed = 3;
        rocketBoy.button = MakeButton("RocketBoyButton", canvas, rocketBoy.Clicked);
        pm.rocketBoyPanel = Make("RocketBoyOffer", canvas, false);
        // An accepted offer closes, as the fat cat's does.
        MakeButton("AcceptRocketOffer", pm.rocketBoyPanel, () => gm.RocketBoyOfferAccepted(true)).onClick.AddListener(() => pm.rocketBoyPanel.SetActive(false));
        MakeButton("CloseRocketOffer", pm.rocketBoyPanel, () => pm.OpenRocketBoyPanel(false));
        pm.rocketBoyAcceptPanel = Make("RocketBoyReward", canvas, false);
        MakeButton("CollectRocketReward", pm.rocketBoyAcceptPanel, () => pm.RocketBoyCollect(true));
        pm.rocketBoySecond = Make("RocketBoySecondOffer", canvas, false);
        pm.rocketBoyMoneyAmt = MakeText("RocketBoyOfferAmount", pm.rocketBoySecond);
        // As with the first offer, the hiding listener is added after the handler, so it runs
        // after it.
        MakeButton("AcceptSecondOffer", pm.rocketBoySecond, () => gm.RocketBoyOfferAccepted(false)).onClick.AddListener(() => pm.rocketBoySecond.SetActive(false));
        MakeButton("CloseSecondOffer", pm.rocketBoySecond, pm.CloseRocketBoySecondPanel);
        pm.rocketBoySecondAccept = Make("RocketBoySecondReward", canvas, false);
        pm.rocketBoyAcceptMoneyAmt = MakeText("RocketBoyRewardAmount", pm.rocketBoySecondAccept);
        MakeButton("CollectSecondReward", pm.rocketBoySecondAccept, () => pm.RocketBoyCollect(false));
        // The profit-per-second text sits on the Canvas but is held by BackGround.
        bg.totalProfitPsText = MakeText("ProfitPerSecond", canvas);
    }

    static void BuildPerks(GameManager gm, PanelManager pm, GameObject canvas)
    {
        // Perks sit in the shop panel, slot 3.
        GameObject shop = pm.panels[3];
        MakePerk(shop, "MakeItRain", PerkType.MakeItRain, 10).descriptionString = ")";
        MakePerk(shop, "ResetSkills", PerkType.ResetSkillCD, 0);
        // Only the DoubleProfit perk is kept on gm; its time, 14400, matches the fat cat's.
        gm.DoubleProfit = MakePerk(shop, "DoubleProfit", PerkType.DoubleProfit, 30);
        gm.DoubleProfit.doubleProfitTime = 4 * 60 * 60;
        MakePerk(shop, "Instagram", PerkType.Instagram, 0);
        MakePerk(shop, "Telegram", PerkType.Telegram, 0);
        for (int i = 0; i < 5; i++)
        {
            // Five diamond perks at price 0, ids 0 to 4, as many as the five packs and prices on
            // gm.
            MakePerk(shop, "Diamonds" + i, PerkType.BuyDiamond, 0).diamondAmountId = i;
        }
        for (int i = 0; i < 3; i++)
        {
            // Cloth prices are 50 * i: 0, 50 and 100.
            MakePerk(shop, "Cloth" + i, PerkType.Cloth, 50 * i).clothID = i;
        }
    }

    static Perk MakePerk(GameObject parent, string name, PerkType type, double price)
    {
        GameObject go = Make(name, parent);
        Perk perk = go.AddComponent<Perk>();
        perk.type = type;
        perk.price = price;
        perk.descriptionString = "";
        // Every child name is prefixed by the perk's name, e.g. BuyMakeItRain, so each one can be
        // found by name.
        perk.buyButton = MakeButton("Buy" + name, go, null);
        perk.buyImg = perk.buyButton.GetComponent<Image>();
        perk.buyOnImg = Blank("buyOn");
        perk.buyOffImg = Blank("buyOff");
        perk.selectImg = Blank("select");
        perk.descriptionText = MakeText(name + "Description", go);
        perk.priceText = MakeText(name + "Price", go);
        perk.timerText = MakeText(name + "Timer", go);
        // The activation marker starts hidden; the buy and icon objects start shown.
        perk.activationObj = Make(name + "Active", go, false);
        perk.buyObj = Make(name + "BuyObj", go);
        perk.iconObj = Make(name + "Icon", go);
        perk.normalText = MakeText(name + "Label", go);
        perk.BtText = MakeText(name + "ButtonText", go);
        return perk;
    }

    static void BuildAchievements(GameManager gm, GameObject canvas)
    {
        GameObject panel = Make("Achievements", canvas, false);
        gm.panelManager.achievment = panel;
        MakeButton("AchievementsButton", canvas, () => gm.panelManager.OpenAchievments(true));
        MakeButton("CloseAchievements", panel, () => gm.panelManager.OpenAchievments(false));
        // Eleven goal rows, one per AchievmentType 0 to 10, each with five rising tiers; the type
        // also names the objects.
        double[][] goals =
        {
            new double[] { 100, 1000, 5000, 20000, 100000 },
            new double[] { 1e3, 1e6, 1e9, 1e12, 1e15 },
            new double[] { 10, 1e3, 1e5, 1e7, 1e9 },
            new double[] { 1, 5, 20, 50, 100 },
            new double[] { 1, 5, 20, 50, 100 },
            new double[] { 1, 5, 20, 50, 100 },
            new double[] { 1, 5, 20, 50, 100 },
            new double[] { 1, 5, 20, 50, 100 },
            new double[] { 1, 5, 20, 50, 100 },
            new double[] { 1, 5, 20, 50, 100 },
            new double[] { 1, 2, 5, 10, 20 },
        };
        gm.achievments = new List<Achievment>();
        for (int i = 0; i < goals.Length; i++)
        {
            AchievmentType type = (AchievmentType)i;
            GameObject go = Make("Achievement" + type, panel);
            Achievment achievment = go.AddComponent<Achievment>();
            achievment.id = i;
            achievment.type = type;
            achievment.goal = goals[i];
            // Each achievement gets its own five-entry reward array, as many entries as its goals
            // and stars.
            achievment.reward = new[] { 5, 10, 15, 20, 25 };
            achievment.collectButton = MakeButton("Collect" + type, go, null);
            achievment.CollectImg = achievment.collectButton.GetComponent<Image>();
            achievment.collectOnImg = Blank("collectOn");
            achievment.collectOffImg = Blank("collectOff");
            achievment.numberText = MakeText(type + "Progress", go);
            achievment.rewardText = MakeText(type + "Reward", go);
            achievment.starEnabled = new GameObject[5];
            achievment.starDisabled = new GameObject[5];
            for (int j = 0; j < 5; j++)
            {
                // Lit stars start hidden and unlit ones shown, five of each.
                achievment.starEnabled[j] = Make(type + "Star" + j, go, false);
                achievment.starDisabled[j] = Make(type + "NoStar" + j, go);
            }
            gm.achievments.Add(achievment);
        }
    }

    static void BuildDaily(GameManager gm, GameObject canvas)
    {
        PanelManager pm = gm.panelManager;
        GameObject panel = Make("DailyRewards", canvas, false);
        pm.dailyRewards = panel;
        DailyReward daily = panel.AddComponent<DailyReward>();
        gm.dailyObj = daily;
        daily.dailyObj = Make("DailyBadge", canvas, false);
        MakeButton("DailyButton", canvas, () => pm.OpenDailyRewards(true));
        MakeButton("CloseDaily", panel, () => pm.OpenDailyRewards(false));
        daily.collectButton = MakeButton("CollectDaily", panel, null);
        daily.buttonImage = daily.collectButton.GetComponent<Image>();
        daily.buttonOn = Blank("dailyOn");
        daily.buttonOff = Blank("dailyOff");
        daily.timerText = MakeText("DailyTimer", panel);
        daily.dayNumberText = MakeText("DailyDay", panel);
        daily.dayText = MakeText("DailyTitle", panel);
        daily.disText = MakeText("DailyPrize", panel);
        daily.bigIcon = MakeImage("DailyBigIcon", panel);
        daily.selectedIcons = new List<GameObject>();
        daily.numbers = new List<GameObject>();
        daily.checkMarks = new List<GameObject>();
        daily.icons = new List<Image>();
        // Fourteen days named Day1 to Day14; list index i belongs to Day i+1. Selection and check
        // marks start hidden.
        for (int i = 0; i < 14; i++)
        {
            GameObject day = Make("Day" + (i + 1), panel);
            daily.selectedIcons.Add(Make("Day" + (i + 1) + "Selected", day, false));
            daily.numbers.Add(Make("Day" + (i + 1) + "Number", day));
            daily.checkMarks.Add(Make("Day" + (i + 1) + "Check", day, false));
            daily.icons.Add(MakeImage("Day" + (i + 1) + "Icon", day));
        }
    }

    static void BuildDay(GameManager gm, GameObject world)
    {
        GameObject sky = Make("Sky", world);
        Day day = sky.AddComponent<Day>();
        gm.day = day;
        day.speed = 1;
        // Three colour sets, each with the five keys from Colors.
        day.dayColors = Colors(new Color(0.5f, 0.8f, 1f), new Color(1f, 0.6f, 0.3f), new Color(0.1f, 0.1f, 0.3f));
        day.dayColorsGradiant = Colors(new Color(0.7f, 0.9f, 1f), new Color(1f, 0.8f, 0.5f), new Color(0.2f, 0.2f, 0.4f));
        day.cityColors = Colors(Color.white, new Color(1f, 0.9f, 0.8f), new Color(0.4f, 0.4f, 0.6f));
        day.dayImg = MakeImage("SkyColor", sky);
        day.dayImgGradiant = MakeImage("SkyGradient", sky);
        day.cityImg = MakeImage("CityColor", sky);
        day.sun = Make("Sun", sky);
        // Moon and stars start hidden; sun and planet start shown.
        day.moon = Make("Moon", sky, false);
        day.stars = Make("Stars", sky, false);
        day.planet = Make("Planet", sky);
        day.planetMarkerStart = Make("PlanetStart", sky).transform;
        // The planet's start and end markers lean 22 degrees either way about z.
        day.planetMarkerStart.rotation = Quaternion.Euler(0, 0, 22);
        day.planetMarkerEnd = Make("PlanetEnd", sky).transform;
        day.planetMarkerEnd.rotation = Quaternion.Euler(0, 0, -22);
    }

    // Sky colours over the 24 hours that Day counts from 06:00: day, evening, night, morning.
    static DayColor[] Colors(Color day, Color evening, Color night)
    {
        // Keys at 0, 12, 14, 22 and 24: evening at 12, night held from 14 to 22, and day at both
        // ends so that 24 meets 0 without a jump.
        return new[]
        {
            new DayColor { color = day, timePosition = 0 },
            new DayColor { color = evening, timePosition = 12 },
            new DayColor { color = night, timePosition = 14 },
            new DayColor { color = night, timePosition = 22 },
            new DayColor { color = day, timePosition = 24 },
        };
    }

    static void BuildTutorial(GameManager gm, PanelManager pm, GameObject canvas)
    {
        Tutorial tutorial = Make("Tutorial", canvas).AddComponent<Tutorial>();
        gm.tutorial = tutorial;
        tutorial.whiteFingerPrefab = Prefab("WhiteFinger");
        tutorial.tutorialPanel = Make("TutorialPanel", canvas, false);
        pm.tutorialPanel = tutorial.tutorialPanel;
        tutorial.headerText = MakeText("TutorialHeader", tutorial.tutorialPanel);
        tutorial.disscussionText = MakeText("TutorialText", tutorial.tutorialPanel);
        MakeButton("CloseTutorial", tutorial.tutorialPanel, () => pm.OpenTutorialPanel(false));
        tutorial.welcomeHeaderString = AppName;
        tutorial.welcomeDisscusionString = DailyRewardsWords;
        tutorial.autoCollectHelpHeaderString = AutoCollectName;
        tutorial.autoCollectHelpDisscusionString = AutoCollectName;
        // Program.Find needs these objects to exist already; a missing name prints a message and
        // leaves the field null. UpgradePlayer is found though its panel is hidden, since Find
        // only prefers active objects.
        tutorial.playerPanelButton = Program.Find("PlayerPanelButton");
        tutorial.businessPanelButton = Program.Find("BusinessPanelButton");
        tutorial.playerUpgradeButton = Program.Find("UpgradePlayer");
        tutorial.busniessUpgradeButton = Program.Find("BuildingList");
        tutorial.prestigeButton = Program.Find("PrestigeButton");

        // Card shop, its confirm panel and the two card panels. The shop runs the daily offers on
        // an object that is always active; its view is in the Cards panel, and pressing the view
        // hides the shop's badge.
        GameObject cardsPanel = pm.panels[2];
        CardShop shop = Make("CardShopManager", canvas).AddComponent<CardShop>();
        gm.cardShop = shop;
        shop.goldCardChance = 15;
        // The view is itself a button; its lambda reads shop.cardShopNotification when clicked, so
        // the badge assigned below is the one it hides.
        GameObject view = MakeButton("CardShop", cardsPanel, () => shop.cardShopNotification.SetActive(false)).gameObject;
        shop.buyNormalCardButton1 = MakeButton("BuyCard1", view, null);
        shop.buyNormalCardButton2 = MakeButton("BuyCard2", view, null);
        shop.buyGoldenCardButton = MakeButton("BuyGoldenCard", view, null);
        shop.buyNormalCardImgButton1 = MakeButton("Card1Info", view, null);
        shop.buyNormalCardImgButton2 = MakeButton("Card2Info", view, null);
        shop.buyGoldenCardImgButton = MakeButton("GoldenCardInfo", view, null);
        shop.buyNormalCardImage1 = shop.buyNormalCardImgButton1.GetComponent<Image>();
        shop.buyNormalCardImage2 = shop.buyNormalCardImgButton2.GetComponent<Image>();
        shop.buyGoldenCardImage = shop.buyGoldenCardImgButton.GetComponent<Image>();
        MakeButton("BuyCardPack", view, () => shop.buyCardBooster(250));
        shop.timeText = MakeText("CardShopTime", view);
        shop.cardNotification = Make("CardBadge", canvas, false);
        shop.cardShopNotification = Make("CardShopBadge", view, false);

        GameObject accept = Make("AcceptCard", canvas, false);
        shop.acceptPanel = accept;
        AcceptPanel acceptPanel = accept.AddComponent<AcceptPanel>();
        // The AcceptPanel's go field is its own object.
        acceptPanel.go = accept;
        acceptPanel.topicText = MakeText("AcceptTopic", accept);
        acceptPanel.disscusionText = MakeText("AcceptText", accept);
        acceptPanel.yes = MakeButton("Yes", accept, null);
        acceptPanel.no = MakeButton("No", accept, null);
        acceptPanel.notEnoughMoneyPanel = pm.notEnoughtDimondsPanel;
        acceptPanel.disscussionTextTechCard = Diamond;

        gm.cardInfo = Make("CardInfo", canvas, false);
        // For CardInfo the holder and the panel are one hidden object.
        CardInfo info = CardInfoPanel(gm.cardInfo, gm.cardInfo, "");
        MakeButton("CloseCardInfo", gm.cardInfo, info.Close);
        gm.showNewCard = Make("NewCard", canvas);
        GameObject newCardPanel = Make("NewCardPanel", gm.showNewCard, false);
        // For a new card the holder NewCard stays active while NewCardPanel starts hidden; the New
        // prefix keeps names such as NewCardName apart from CardName.
        CardInfo reveal = CardInfoPanel(gm.showNewCard, newCardPanel, "New");
        MakeButton("CloseNewCard", newCardPanel, reveal.CloseNewCardPanel);

        gm.businessInfo = Make("BusinessInfo", canvas, false);
        BusinessInfo business = gm.businessInfo.AddComponent<BusinessInfo>();
        business.myName = MakeText("BusinessName", gm.businessInfo);
        business.levelText = MakeText("BusinessLevel", gm.businessInfo);
        business.incomeText = MakeText("BusinessIncomePerPeriod", gm.businessInfo);
        business.periodText = MakeText("BusinessPeriod", gm.businessInfo);
        business.costText = MakeText("BusinessCost", gm.businessInfo);
        business.icon = MakeImage("BusinessIcon", gm.businessInfo);
        MakeButton("CloseBusinessInfo", gm.businessInfo, () => gm.businessInfo.SetActive(false));
    }

    static CardInfo CardInfoPanel(GameObject holder, GameObject panel, string prefix)
    {
        // The CardInfo component goes on holder, while every text, image and the Animator go on
        // panel.
        CardInfo info = holder.AddComponent<CardInfo>();
        info.panel = panel;
        info.myName = MakeText(prefix + "CardName", panel);
        info.level = MakeText(prefix + "CardLevel", panel);
        info.bonusNumber = MakeText(prefix + "CardBonus", panel);
        info.bonusText = MakeText(prefix + "CardBonusText", panel);
        info.boldDiscussion = MakeText(prefix + "CardTitle", panel);
        info.discussion = MakeText(prefix + "CardText", panel);
        info.typeName = MakeText(prefix + "CardType", panel);
        info.icon = MakeImage(prefix + "CardIcon", panel);
        info.background = MakeImage(prefix + "CardBoard", panel);
        info.lockedImages = Make(prefix + "CardLocked", panel, false);
        info.childPanel = panel;
        info.goldenBoard = Blank("goldenBoard");
        info.normalBoard = Blank("normalBoard");
        // One Animator serves as both newCardAnim and asgharAnim.
        info.newCardAnim = panel.AddComponent<Animator>();
        info.asgharAnim = info.newCardAnim;
        info.asghar = Make(prefix + "CardAsghar", panel, false);
        info.idleCards = new List<IdleCard>();
        return info;
    }
}
