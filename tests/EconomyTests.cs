/*
 * Exercises the money side through the Play harness: taps and the notes Asghar collects, the
 * truck, tap-income upgrades, business purchases and milestones, collecting income, and
 * unlockables. Every test first calls Start, which fills the shared game and bg fields, sets
 * cashStackChance to 0 so a tap pays a plain note unless a test raises it, and closes the
 * tutorial. Tests mix UI clicks with direct GameManager and Player calls. Play.Wait and
 * Engine.Step let per-frame updates run before totalMoney, levels and shown texts are checked.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EconomyTests : IDisposable
{
    /// <summary>
    /// These are appended to numbers when the game builds level texts and upgrade labels, so
    /// expected texts are put together from them.
    /// </summary>
    const string Level = " : ﺢﻄﺳ";
    const string Upgrade = "ﺎﻘﺗﺭﺍ";

    GameManager game;
    BackGround bg;

    public void Dispose()
    {
        Play.End();
    }

    GameManager Start()
    {
        game = Play.Start();
        bg = game.backGround.GetComponent<BackGround>();
        game.player.cashStackChance = 0;
        Play.Click("CloseTutorial");
        return game;
    }

    static bool Pressable(string name)
    {
        // This reads Button.interactable, so it tells whether the button can be pressed, not
        // whether it is visible.
        return Program.Find(name).GetComponent<Button>().interactable;
    }

    string LastNotification()
    {
        Transform list = game.notificationList.contentPanel;
        // The newest notification is the last child of the list's content panel.
        return list.GetChild(list.childCount - 1).GetComponentInChildren<Text>().text;
    }

    void BuyRestaurant()
    {
        game.AddValueTotalMoney(game.buildings[0].getUpgradeCost());
        game.UpgradeButtonPressed(0);
        Engine.Step();
    }

    // ---- Job 2: tapping for money ----

    [Fact]
    public void TappingPaysATapDropsANoteAsgharCollectsAndACashStackPaysTenTaps()
    {
        Start();
        Asghar asghar = bg.character.GetComponent<Asghar>();

        // tap x y taps the scene at that point and pays one tap at once.
        Play.Do("tap 0 2");
        Assert.Equal("ﻥﺎﻣﻮﺗ 1", Play.Text("Money"));
        Assert.Equal("1", Play.Text("moneyText/Amount"));
        Assert.Equal(1, game.player.totalTaps);
        Assert.Equal(1, bg.moneyParent.transform.childCount);

        // Three seconds give Asghar time to walk to the note, pick it up and play his collect
        // trigger.
        Play.Wait(3);
        Assert.Empty(asghar.allMoney);
        Assert.Equal(0, bg.moneyParent.transform.childCount);
        Assert.Equal(0, bg.groundedObjs);
        Assert.Contains("CollectMoneyFromForward", asghar.m_Anim.triggers);

        // A scene button of a building that is not ready counts as a tap.
        BuyRestaurant();
        // A building that is not yet ready pays a plain tap here: 1 + 1 = 2.
        Play.Do("tap button 0");
        Assert.Equal(2, game.totalMoney);
        Assert.Equal(1, bg.moneyParent.transform.childCount);

        game.player.cashStackChance = 100;
        Play.Do("tap 0 2");
        // A cash stack pays ten taps at level 1: 2 + 10 = 12. It lands on cashStackGround rather
        // than the normal ground.
        Assert.Equal(12, game.totalMoney);
        Assert.Equal(1, game.player.totalCashStackReceived);
        Assert.Equal(1, bg.moneyParent.transform.childCount);
        Money stack = asghar.allMoney.Last().GetComponent<Money>();
        Assert.True(stack.isCashStack);
        Assert.Same(bg.cashStackGround, stack.ground);

        Play.Wait(6);
        Assert.Empty(asghar.allMoney);
        Assert.Equal(0, bg.groundedObjs);
    }

    [Fact]
    public void MoneyPilingUpToTheThresholdBringsTheTruckThatTakesItAndAsgharComesBack()
    {
        Start();
        Asghar asghar = bg.character.GetComponent<Asghar>();
        Character walker = bg.player.GetComponent<Character>();
        // Far off, so Asghar cannot pick any up before the truck comes.
        for (int i = 0; i < bg.trukComeTreshold - 1; i++)
        {
            Play.Do("tap -20 2");
        }
        Play.Wait(1.5f);
        // With one note short of the threshold, all of them stay on the ground and the walker is
        // not yet sent to x 6.
        Assert.Equal(bg.trukComeTreshold - 1, bg.groundedObjs);
        Assert.NotEqual(6, walker.target.x);

        Play.Do("tap -20 2");
        Play.Wait(1.5f);
        Assert.Equal(bg.trukComeTreshold, bg.groundedObjs);
        // Reaching trukComeTreshold sends the walker to x 6 and places the truck at x −8.
        Assert.Equal(6, walker.target.x);
        Assert.Equal(-8, bg.truck.transform.position.x);

        // After four seconds the walker stands at 6 and the truck has moved right; three seconds
        // later the notes are gone and the truck is back at −8.
        Play.Wait(4);
        Assert.Equal(6, bg.player.transform.position.x);
        Assert.True(bg.truck.transform.position.x > -8);

        Play.Wait(3);
        Assert.Equal(0, bg.groundedObjs);
        Assert.Empty(asghar.allMoney);
        Assert.Equal(0, bg.moneyParent.transform.childCount);
        Assert.Equal(15, game.totalMoney);
        Assert.Equal(-8, bg.truck.transform.position.x);

        Play.Wait(3);
        // The walker returns to 0, after which Asghar takes notes again.
        Assert.Equal(0, bg.player.transform.position.x);

        // Asghar collects again after coming back.
        Play.Do("tap 0 2");
        Play.Wait(3);
        Assert.Empty(asghar.allMoney);
        Assert.Equal(0, bg.moneyParent.transform.childCount);
    }

    // ---- Job 3: upgrading the tap income ----

    [Fact]
    public void UpgradingTheTapIncomeByOneTenAndMaxChargesTheLevelsBought()
    {
        Start();
        Play.Click("PlayerPanelButton");
        Assert.True(Play.Shown("PlayerPanel"));
        // The first tap upgrade costs 10, and with no money the button cannot be pressed.
        Assert.Equal("10", Play.Text("PlayerUpgradeCost"));
        Assert.False(Pressable("UpgradePlayer"));

        game.AddValueTotalMoney(10);
        Play.Wait(0.1f);
        Play.Click("UpgradePlayer");
        Play.Wait(0.1f);
        Assert.Equal(0, game.totalMoney);
        Assert.Equal("2" + Level, Play.Text("PlayerLevel"));
        Assert.Equal("ﻥﺎﻣﻮﺗ 2", Play.Text("TapIncome"));

        // Dropdown index 1 buys 10 levels, 2 buys 100 and 3 buys as many as money allows.
        Play.Do("pick PlayerDropdown 1");
        Play.Wait(0.1f);
        Assert.Equal("10 x " + Upgrade, Play.Text("PlayerUpgradeLabel"));
        Assert.Equal(game.TextNumber(game.player.GetUpgradeCostValue(10)), Play.Text("PlayerUpgradeCost"));
        game.AddValueTotalMoney(160);
        Play.Wait(0.1f);
        Play.Click("UpgradePlayer");
        Assert.Equal(12, game.player.level);
        // Levels 2 to 12 cost 11 through 20, which sum to (11 + 20) × 10 / 2 = 155, leaving 5.
        Assert.Equal(160 - (11 + 20) * 10 / 2, game.totalMoney);

        Play.Do("pick PlayerDropdown 2");
        Play.Wait(0.1f);
        Assert.Equal("100 x " + Upgrade, Play.Text("PlayerUpgradeLabel"));
        // With 5 money, 100 levels are out of reach and the button is disabled.
        Assert.False(Pressable("UpgradePlayer"));

        Play.Do("pick PlayerDropdown 3");
        game.AddValueTotalMoney(100);
        Play.Wait(0.1f);
        int levels = game.player.FastBuyValue();
        Assert.Equal(levels + " x " + Upgrade, Play.Text("PlayerUpgradeLabel"));
        // With 105 at level 12, the costs 21.4, 22.9, 24.5 and 26.2 sum to about 95. The fifth
        // level, at 28.1, would pass 105, so 4 levels are bought.
        Assert.Equal(4, levels);
        Play.Click("UpgradePlayer");
        Assert.Equal(16, game.player.level);
        // 1 + 10 + 4 upgrades were bought, taking the level from 1 to 16.
        Assert.Equal(15, game.player.totalTapUpgrades);
    }

    [Theory]
    [InlineData(11, 20, 11)]
    [InlineData(14, 24.50086, 14)]
    [InlineData(23, 45.04386, 23.1525)]
    public void TapCostRisesByOneUpToLevel11ThenGeometricallyAndIncomeCompoundsPast21(int level, double cost, double perTap)
    {
        Start();
        game.player.level = level;
        // The cost is 9 + level up to level 11, where it is 20, and 20 × 1.07 per level above
        // that; level 14 costs 20 × 1.07³ = 24.50086. The tap pays its level up to 21 and then
        // grows by 1.05 a level, so level 23 pays 21 × 1.05² = 23.1525. A cash stack pays ten
        // taps.
        Assert.Equal(cost, game.player.GetUpgradeCost(), 4);
        Assert.Equal(perTap, game.player.moneyPertap, 6);
        Assert.Equal(perTap * 10, game.player.cashStackMoney, 6);
    }

    [Fact]
    public void TapProfitMultipliersApplyToTapsButACashStackIgnoresHandOfMidas()
    {
        Start();
        game.player.profitMultiplier = 2;
        game.player.profitMultCard = 3;
        game.handOfMidas = 5;
        Play.Do("tap 0 2");
        // A tap pays 1 × profitMultiplier 2 × card 3 × handOfMidas 5 = 30.
        Assert.Equal(30, game.totalMoney);

        game.player.cashStackChance = 100;
        game.handOfMidas = 5;
        Play.Do("tap 0 2");
        // The cash stack adds 10 × 2 × 3 = 60 with no handOfMidas factor.
        Assert.Equal(30 + 60, game.totalMoney);
    }

    [Fact]
    public void TapUpgradeOfManyLevelsStopsChargingWhenMoneyRunsOut()
    {
        Start();
        Play.Do("pick PlayerDropdown 2");
        game.AddValueTotalMoney(10 + 11 + 12 + 5);
        // The direct call skips the button's check. The 33 spent buys levels up to 4, and the 5
        // left is less than the 13 the next level costs, so buying stops there and prints.
        game.player.UpgradePlayer();
        Assert.Equal(4, game.player.level);
        Assert.Equal(5, game.totalMoney);
        Assert.Contains("Not Enough Money", Play.Printed.ToString());
        // Each later level is priced on the tap upgrade's own curve: + 1 a level up to 11, then x mult.
        Assert.Equal(13 + 14 + 15 + 16 + 17 + 18 + 19 + 20 + 20 * Math.Pow(1.07f, 1) + 20 * Math.Pow(1.07f, 2), game.player.GetUpgradeCostValue(10), 6);
    }

    [Theory]
    [InlineData(10, 0)]
    [InlineData(25, 2)]
    public void TapMaxCountsTheLevelsWhoseRunningCostStaysBelowMoney(double money, int levels)
    {
        Start();
        Play.Do("pick PlayerDropdown 3");
        game.AddValueTotalMoney(money);
        // Money of 10 equals the first cost yet buys 0 levels, so the running cost must stay
        // strictly below money. With 25, 10 + 11 = 21 fits, while adding 12 makes 33, which does
        // not.
        Assert.Equal(levels, game.player.FastBuyValue());
    }

    // ---- Job 4: buying and upgrading businesses ----

    [Fact]
    public void BuyingABusinessRaisesItsFloorAndTenLevelsReachTheFirstMilestone()
    {
        Start();
        Play.Click("BusinessPanelButton");
        Assert.True(Play.Shown("BusinessPanel"));
        const string row = "BuildingListContent/0/";
        // Building 0 first costs 10.
        Assert.Equal("10", Play.Text(row + "Cost"));
        Assert.False(Pressable(row + "Upgrade"));

        game.AddValueTotalMoney(10);
        Play.Wait(0.5f);
        Play.Click(row + "Upgrade");
        Assert.Equal(0, game.totalMoney);
        Assert.Equal("1" + Level, Play.Text(row + "Level"));
        GameObject floor = bg.buildingsObj[0].floorList[0];
        Assert.True(floor.activeInHierarchy);
        // Just after purchase the floor sits at 0.5 + 7.5 − 0.4 = 7.6. Over the steps below it
        // drops to 0.5 while the camera moves off the origin.
        Assert.Equal(0.5f + 7.5f - 8 * 0.05f, floor.transform.position.y, 3);
        Assert.True(Play.Shown("button 0"));

        Transform camera = Camera.main.transform;
        bool shook = false;
        for (int i = 0; i < 30; i++)
        {
            Engine.Step();
            shook |= camera.position != Vector3.zero;
        }
        Assert.Equal(0.5f, floor.transform.position.y);
        Assert.True(shook);

        Play.Do("pick BuildingDropdown 1");
        // The +1 keeps money above the ten-level cost. Level 11 passes the milestone at 10, which
        // halves the period from 2 to 1 and shows the second floor.
        game.AddValueTotalMoney(game.buildings[0].GetUpgradeCost(10) + 1);
        Play.Wait(0.5f);
        Assert.Equal("10 x " + Upgrade, Play.Text(row + "UpgradeLabel"));
        Play.Click(row + "Upgrade");
        Assert.Equal(11, game.buildings[0].level);
        Assert.Equal(1, game.buildings[0].period);
        Assert.True(bg.buildingsObj[0].floorList[1].activeInHierarchy);

        Play.Do("pick BuildingDropdown 3");
        game.AddValueTotalMoney(1000);
        Play.Wait(0.5f);
        // With max selected and enough money to pass the next milestone, its preview and prize
        // text are shown.
        Assert.True(Play.Shown(row + "NewState"));
        Assert.Equal("200% + Restaurant ﺖﻋﺮﺳ", Play.Text(row + "NewState/NewStatePrize"));
        // FastBuyValue returns the number of levels in [0] and their total cost in [1], and the
        // label and cost texts show those values.
        double[] max = game.FastBuyValue(game.buildings[0]);
        Assert.Equal(max[0] + " x " + Upgrade, Play.Text(row + "UpgradeLabel"));
        Assert.Equal(game.TextNumber(max[1]), Play.Text(row + "Cost"));
        double before = game.totalMoney;
        Play.Click(row + "Upgrade");
        Assert.Equal(11 + max[0], game.buildings[0].level);
        Assert.Equal(before - max[1], game.totalMoney, 6);
    }

    [Theory]
    [InlineData(10, 0, 0.5, 1)]
    [InlineData(25, 4, 0.5, 1)]
    [InlineData(50, 4, 0.5, 1)]
    [InlineData(75, 4, 1, 1)]
    [InlineData(100, 4, 1, 5)]
    [InlineData(100, 9, 1, 2)]
    [InlineData(200, 4, 0.5, 1)]
    [InlineData(300, 4, 0.5, 1)]
    [InlineData(400, 4, 1, 3)]
    [InlineData(400, 5, 1, 4)]
    [InlineData(500, 4, 1, 4)]
    [InlineData(500, 5, 1, 3)]
    [InlineData(600, 0, 0.5, 1)]
    [InlineData(600, 3, 0.25, 1)]
    [InlineData(600, 5, 1.0 / 3, 1)]
    [InlineData(1200, 4, 1, 10)]
    public void MilestoneLevelsCutThePeriodAndTimerOrMultiplyIncomeByBuilding(int level, int id, double periodFactor, double incomeFactor)
    {
        Start();
        Building b = game.buildings[id];
        // A timer of 6 makes the scaling visible: it is multiplied by the same factor as the
        // period.
        b.timer = 6;
        b.ReachedNewState(level);
        Assert.Equal(b.periodDefault * periodFactor, b.period, 6);
        Assert.Equal(6 * periodFactor, b.timer, 6);
        Assert.Equal(b.baseIncomeDefault * incomeFactor, b.baseIncome, 6);
        Assert.Equal(level, b.ReachedLevel);
        // The floor shown is the milestone's index in bonusUpgradeLevels. Level 1200 raises no
        // floor and so adds no scene button.
        int floor = level == 1200 ? -1 : game.bonusUpgradeLevels.IndexOf(level);
        Assert.Equal(floor, bg.buildingsObj[id].floorList.FindIndex(f => f.activeSelf));
        Assert.Equal(floor < 0 ? 0 : 1, bg.buttonsObj.Count);
        Assert.Equal(3, b.notificationTimer);
    }

    [Theory]
    [InlineData(10, 0.5, 1)]
    [InlineData(25, 0.5, 1)]
    [InlineData(50, 1.0 / 6, 1)]
    [InlineData(100, 1, 2)]
    [InlineData(200, 0.5, 1)]
    [InlineData(300, 0.25, 1)]
    [InlineData(400, 1, 2)]
    [InlineData(500, 1, 2)]
    [InlineData(600, 0.5, 1)]
    [InlineData(1200, 1, 10)]
    public void TheLastBuildingToReachAMilestoneGivesEveryBuildingTheSynergy(int level, double periodFactor, double incomeFactor)
    {
        Start();
        foreach (Building b in game.buildings)
        {
            b.level = level;
        }
        // With building 9 one level short, checking building 0 grants no synergy and leaves
        // periods at their defaults.
        game.buildings[9].level = level - 1;
        game.CheckStateUpgrade(game.buildings[0]);
        Assert.Equal(0, game.reachedSynergy);
        Assert.Equal(game.buildings[1].periodDefault, game.buildings[1].period);

        game.buildings[9].level = level;
        game.buildings[1].timer = 8;
        // Once the last building reaches the level, every building gets the factor; building 1's
        // timer of 8 scales with its period.
        game.CheckStateUpgrade(game.buildings[9]);
        Assert.Equal(level, game.reachedSynergy);
        Assert.Equal(game.buildings[1].periodDefault * periodFactor, game.buildings[1].period, 6);
        Assert.Equal(8 * periodFactor, game.buildings[1].timer, 6);
        Assert.Equal(game.buildings[1].baseIncomeDefault * incomeFactor, game.buildings[1].baseIncome, 6);
    }

    [Fact]
    public void BusinessCostAndIncomeFollowLevelMultipliersAndReductions()
    {
        Start();
        Building b = game.buildings[1];
        b.level = 4;
        b.upgradeCostReduce = 0.5;
        b.reduceCostCard = 0.9f;
        // Building 1's cost is 140 × 1.08 per level, times upgradeCostReduce and reduceCostCard.
        // Here that is 140 × 1.08⁴ × 0.5 × 0.9. Three levels add the terms 1, 1.08 and 1.08².
        double next = 140 * Math.Pow(1.08f, 4) * 0.5 * 0.9f;
        Assert.Equal(next, b.getUpgradeCost(), 6);
        Assert.Equal(next * (1 + 1.08f + 1.08f * 1.08f), b.GetUpgradeCost(3), 4);
        // The extra 0.001 makes exactly three levels affordable and not a fourth.
        game.totalMoney = b.GetUpgradeCost(3) + 0.001;
        Play.Do("pick BuildingDropdown 3");
        Assert.Equal(3, game.FastBuyValue(b)[0]);
        Assert.Equal(b.GetUpgradeCost(3), game.FastBuyValue(b)[1], 4);

        b.profitMult = 2;
        b.globalProfitMult = 3;
        b.profitMultCard = 1.5f;
        game.doubleProfit = 2;
        game.fatCatMult = 2;
        // Income is 22 × level 4 times each profit factor, giving 22 × 4 × 2 × 3 × 1.5 × 2 × 2.
        Assert.Equal(22 * 4 * 2 * 3 * 1.5 * 2 * 2, b.getIncome(), 6);
        b.level = 0;
        // At level 0 every factor is cancelled and income is 0.
        Assert.Equal(0, b.getIncome());
    }

    [Fact]
    public void AnUnbuiltBusinessBuysOneLevelWhateverTheDropdownAndBigBuysStopWhenMoneyRunsOut()
    {
        Start();
        Play.Do("pick BuildingDropdown 2");
        Building b = game.buildings[0];
        double money = 0.001;
        for (int i = 0; i < 9; i++)
        {
            // The money covers building 0's first nine levels, 10 × 1.07^i for i from 0 to 8, plus
            // 0.001.
            money += 10 * Math.Pow(1.07f, i);
        }
        game.AddValueTotalMoney(money);
        // Even with 100 selected, the first press on an unbuilt building buys one level. The
        // second spends the rest on 8 more, stops at 9 and prints.
        game.UpgradeButtonPressed(0);
        Assert.Equal(1, b.level);
        game.UpgradeButtonPressed(0);
        Assert.Equal(9, b.level);
        Assert.Equal(0.001, game.totalMoney, 6);
        Assert.Contains("Not Enough Money", Play.Printed.ToString());
    }

    // ---- Job 5: collecting a business's income ----

    [Fact]
    public void AReadyBusinessIsCollectedByTapOrSignAndAutoCollectPaysByItself()
    {
        Start();
        BuyRestaurant();
        // The restaurant's period is 2 seconds, so it is ready after 2.1.
        Assert.False(Play.Shown("Collect0"));
        Play.Wait(2.1f);
        Assert.True(Play.Shown("Collect0"));
        Assert.True(Play.Shown("CollectSign0"));

        Play.Do("tap button 0");
        // Collecting pays the income of 2 and drops no note.
        Assert.Equal(2, game.totalMoney);
        Assert.Equal("2", Play.Text("buildingMoneyText/Amount"));
        Assert.Equal(0, bg.moneyParent.transform.childCount);
        Assert.False(Play.Shown("Collect0"));

        Play.Wait(2.1f);
        Play.Click("Collect0");
        Assert.Equal(4, game.totalMoney);
        Assert.False(Play.Shown("BusinessInfo"));
        Assert.False(Play.Shown("Collect0"));

        Play.Click("BusinessPanelButton");
        Play.Click("BuildingListContent/0/Info");
        Assert.Equal(4, game.totalMoney);
        Assert.True(Play.Shown("BusinessInfo"));
        Assert.Equal("1" + Level, Play.Text("BusinessLevel"));
        Assert.Equal("ﻥﺎﻣﻮﺗ 2", Play.Text("BusinessIncomePerPeriod"));
        Assert.Equal("ﻪﯿﻧﺎﺛ 2", Play.Text("BusinessPeriod"));
        Assert.Equal("ﻥﺎﻣﻮﺗ 10", Play.Text("BusinessCost"));
        Play.Click("CloseBusinessInfo");

        // With autocollect on, each period pays 2 without showing Collect0: 4, then 6, then 8.
        game.buildings[0].autocollect = true;
        Play.Wait(2.1f);
        Assert.Equal(6, game.totalMoney);
        Assert.False(Play.Shown("Collect0"));
        Play.Wait(2);
        Assert.Equal(8, game.totalMoney);
    }

    [Fact]
    public void AnUnbuiltOrAutoCollectedBusinessOpensItsInfoInsteadOfPaying()
    {
        Start();
        Building b = game.buildings[2];
        b.timer = 0;
        // Collect with the timer at 0 marks even an unbuilt building as ready.
        game.Collect();
        Assert.True(b.isReadyToCollect);
        game.PanelButtonPressed(b);
        Assert.Equal(0, game.totalMoney);
        Assert.True(Play.Shown("BusinessInfo"));
        Assert.Equal("0" + Level, Play.Text("BusinessLevel"));

        Play.Click("CloseBusinessInfo");
        b.level = 1;
        b.autocollect = true;
        b.isReadyToCollect = true;
        // An auto-collected building opens its info and pays nothing.
        game.PanelButtonPressed(b);
        Assert.Equal(0, game.totalMoney);
        Assert.True(Play.Shown("BusinessInfo"));
    }

    // ---- Job 6: buying unlockables ----

    [Fact]
    public void UnlockablesAreBoughtOneByOneOrAllThatMoneyAllows()
    {
        Start();
        Play.Click("ShopPanelButton");
        Assert.True(Play.Shown("ShopPanel"));
        const string first = "AbilityListContent/0/";
        // The first unlockable costs 300 and doubles the tap's profitMultiplier.
        Assert.Equal("300", Play.Text(first + "Cost"));
        Assert.False(Pressable(first + "Buy"));
        Assert.False(Pressable("BuyAllUnlockables"));

        game.AddValueTotalMoney(300);
        Play.Wait(0.5f);
        Play.Click(first + "Buy");
        Assert.Equal(0, game.totalMoney);
        Assert.Equal(2, game.player.profitMultiplier);
        Assert.True(game.abilitiesSource[0].isUsed);
        Assert.Equal("500", Play.Text(first + "Cost"));
        Assert.Equal("(1/44)", Play.Text("UnlockedCount"));

        // 5500 buys the next three (500, 2000 and 2000). The 1000 left does not buy another, and
        // the notification reports 3.
        game.AddValueTotalMoney(500 + 2000 + 2000 + 1000);
        Play.Wait(0.1f);
        Play.Click("BuyAllUnlockables");
        Assert.Equal(1000, game.totalMoney);
        Assert.Equal(3, game.buildings[0].globalProfitMult);
        Assert.True(game.buildings[0].autocollect);
        Assert.Equal(4, game.abilitiesSource.Count(a => a.isUsed));
        Assert.Equal("(4/44)", Play.Text("UnlockedCount"));
        Assert.Equal("ﺪﯾﺪﯾﺮﺧ ﯽﻧﺩﺮﮐﺯﺎﺑ x 3 ﺎﻤﺷ", LastNotification());
        Assert.False(Pressable("BuyAllUnlockables"));
    }

    [Fact]
    public void BuyingAllUnlockablesEndsWhenNoneAreLeftAndTheButtonGoesOff()
    {
        Start();
        Play.Click("ShopPanelButton");
        // Adding the sum of all costs plus 10 buys all 44, and game.abilities is emptied as they
        // are bought.
        game.AddValueTotalMoney(game.abilitiesSource.Sum(a => a.cost) + 10);
        Play.Wait(0.1f);
        Play.Click("BuyAllUnlockables");
        Assert.Empty(game.abilities);
        Assert.Equal("ﺪﯾﺪﯾﺮﺧ ﯽﻧﺩﺮﮐﺯﺎﺑ x 44 ﺎﻤﺷ", LastNotification());
        Assert.All(game.abilitiesSource, a => Assert.True(a.isUsed));
        Assert.Equal("(44/44)", Play.Text("UnlockedCount"));
        Assert.False(Pressable("BuyAllUnlockables"));
    }
}
