/*
 * Drives the game's progress rules: the daily reward, achievements, free and paid prestige,
 * ranking up, and the player level taken from net worth. Each test starts a fresh game through
 * Play, which gives it its own prefs file and a fixed seed. The test then sets GameManager fields
 * to reach a state, steps frames or calls game methods, and checks fields and on-screen text.
 * Dispose ends the game so no engine state, console capture or prefs file carries into the next
 * test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : IDisposable
{
    public void Dispose()
    {
        Play.End();
    }

    /// <summary>
    /// Sums card levels over either the golden or the non-golden cards. A one-level card prize then
    /// shows as a rise of one in exactly one of the two sums, whichever card it lands on.
    /// </summary>
    static int CardLevels(GameManager game, bool golden)
    {
        return game.cardsSource.Where(c => (c.cardType == CardType.Golden) == golden).Sum(c => c.level);
    }

    [Fact]
    public void DailyRewardPaysOnceADayMovesOnNextDayWrapsAfterDay14AndRestartsAfterAMissedDay()
    {
        GameManager game = Play.Start();
        DailyReward daily = game.dailyObj;
        // A fresh game has an uncollected day, so the badge is up before any click.
        Assert.True(Play.Shown("DailyBadge"));
        Play.Click("DailyButton");
        Assert.True(Play.Shown("DailyRewards"));
        Assert.Equal("1: ﺯﻭﺭ", Play.Text("DailyDay"));

        int diamonds = game.diamonds;
        // Day 1 pays 3 diamonds. The one-second Wait lets the game refresh the badge, the button
        // and the first check mark.
        Play.Click("CollectDaily");
        Assert.Equal(diamonds + 3, game.diamonds);
        Play.Wait(1);
        Assert.False(Play.Shown("DailyBadge"));
        Assert.False(daily.collectButton.interactable);
        Assert.True(Play.Shown("Day1Check"));

        // Moving the last collection back one day makes the next refresh treat now as the
        // following day, so day 2 opens and pays 5 more.
        daily.lastDayCollected = DateTime.Now.AddDays(-1);
        Play.Wait(1);
        Assert.True(Play.Shown("DailyBadge"));
        Assert.Equal("2: ﺯﻭﺭ", Play.Text("DailyDay"));
        Play.Click("CollectDaily");
        Assert.Equal(diamonds + 3 + 5, game.diamonds);
        // Collecting leaves currentCollectable on the day just paid, which is index 1 for day 2.
        // It only moves on when a later day is detected.
        Assert.Equal(1, daily.currentCollectable);

        // Index 13 is the fourteenth and last day. A next-day refresh wraps it to 0 and makes the
        // button pressable again.
        daily.currentCollectable = 13;
        daily.lastDayCollected = DateTime.Now.AddDays(-1);
        Play.Wait(1);
        Assert.Equal(0, daily.currentCollectable);
        Assert.True(daily.collectButton.interactable);

        // A gap of three days means a day was missed, so from index 5 the run goes back to day 1.
        daily.currentCollectable = 5;
        daily.lastDayCollected = DateTime.Now.AddDays(-3);
        Play.Wait(1);
        Assert.Equal("1: ﺯﻭﺭ", Play.Text("DailyDay"));
        Assert.True(daily.collectButton.interactable);
    }

    /// <summary>
    /// Each row gives a day index and its prize. Index 0 pays 3 diamonds, index 4 pays 86400 money,
    /// index 6 adds one level to a normal card and index 13 adds one level to a golden card. Every
    /// other kind of prize must stay unchanged.
    /// </summary>
    [Theory]
    [InlineData(0, 3, 0, 0, 0)]
    [InlineData(4, 0, 86400, 0, 0)]
    [InlineData(6, 0, 0, 1, 0)]
    [InlineData(13, 0, 0, 0, 1)]
    public void EachCalendarDayPaysItsPrize(int day, int diamonds, double money, int normalCards, int goldenCards)
    {
        GameManager game = Play.Start();
        game.buildings[0].level = 1;
        game.dailyObj.currentCollectable = day;
        int diamondsBefore = game.diamonds, normalBefore = CardLevels(game, false), goldenBefore = CardLevels(game, true);
        double moneyBefore = game.totalMoney;

        // Calls CollectPrize directly rather than through the button.
        game.dailyObj.CollectPrize();

        Assert.True(game.dailyObj.isCollected);
        Assert.Equal(diamondsBefore + diamonds, game.diamonds);
        // Money is a double, compared to six decimal places.
        Assert.Equal(moneyBefore + money, game.totalMoney, 6);
        Assert.Equal(normalBefore + normalCards, CardLevels(game, false));
        Assert.Equal(goldenBefore + goldenCards, CardLevels(game, true));
    }

    [Fact]
    public void TappingReachesTheTapGoalAndCollectingPaysDiamondsLightsAStarAndClearsTheBadge()
    {
        GameManager game = Play.Start();
        game.player.cashStackChance = 0;
        // Starting from 98 taps, two taps reach the 100-tap goal of stage 1.
        game.player.totalTaps = 98;
        Play.Do("tap");
        Play.Do("tap");
        Assert.Equal(1, game.achievments[0].stage);
        Play.Wait(1);
        Assert.Equal("1", Play.Text("AchievementBadgeCount"));

        Play.Click("AchievementsButton");
        Assert.True(Play.Shown("Achievements"));
        // Stage 1 pays 5 diamonds. The progress text shows the next goal, 1000, formatted by
        // TextNumber.
        Assert.Equal("5", Play.Text("TapReward"));
        Assert.Equal("100/" + game.TextNumber(1000), Play.Text("TapProgress"));
        int diamonds = game.diamonds;
        Play.Click("CollectTap");
        Assert.Equal(diamonds + 5, game.diamonds);
        Assert.True(Play.Shown("TapStar0"));
        Assert.False(Play.Shown("TapNoStar0"));
        // After collecting, the first star lights, its empty mark hides and the button stays off.
        // The Wait then lets the badge clear.
        Assert.False(game.achievments[0].collectButton.interactable);
        Play.Wait(1);
        Assert.False(Play.Shown("AchievementBadge"));
    }

    [Fact]
    public void AnAchievementClimbsOneStagePerRefreshAndPaysFiveTimesStagePlusFiveForFiveCollects()
    {
        GameManager game = Play.Start();
        Achievment tap = game.achievments[0];
        // A million taps passes every goal at once, yet each Refresh climbs only one stage,
        // topping out at 5.
        game.player.totalTaps = 1e6;
        List<int> stages = new List<int>();
        for (int i = 0; i < 6; i++)
        {
            tap.Refresh();
            stages.Add(tap.stage);
        }
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 5 }, stages);
        // At stage 5 the progress text changes from a count to a fixed string.
        Assert.Equal(" ﻩﺪﺷ ﻞﻣﺎﮐ", Play.Text("TapProgress"));

        Play.Click("AchievementsButton");
        int diamonds = game.diamonds;
        List<int> rewards = new List<int>();
        // Collects until the button turns off, with 6 as a bound. Rewards run 5 times the stage
        // for stages 1 to 5, so 5+10+15+20+25 = 75 diamonds. After that the reward text reads 0
        // and the fifth star is lit.
        for (int i = 0; i < 6 && tap.collectButton.interactable; i++)
        {
            rewards.Add(int.Parse(Play.Text("TapReward")));
            Play.Click("CollectTap");
        }
        Assert.Equal(new[] { 5, 10, 15, 20, 25 }, rewards);
        Assert.Equal(diamonds + 75, game.diamonds);
        Assert.Equal("0", Play.Text("TapReward"));
        Assert.True(Play.Shown("TapStar4"));
    }

    [Fact]
    public void FreePrestigeResetsTheRunAndGivesCardsAndTheIncomeBonus()
    {
        GameManager game = Play.Start();
        // Builds a run to be wiped: 2e13 money, a building at level 10, player level 30, one skill
        // level, a bought ability and a doubled profit multiplier.
        game.AddValueTotalMoney(2e13);
        game.buildings[0].level = 10;
        game.player.level = 30;
        game.skills[0].level = 1;
        game.BuyAbilityButtonPressed(game.abilities[0]);
        game.player.profitMultiplier = 2; // as the "2 x tap" unlockable leaves it
        int cards = game.techCardPanelManager.getNumberCards();
        double income = game.buildings[0].baseIncome;

        Play.Click("PlayerPanelButton");
        Play.Click("PrestigeButton");
        Assert.True(Play.Shown("Prestige"));
        // At 2e13 worth the prestige panel offers one card.
        Assert.Equal("+ 1", Play.Text("PrestigeCards"));
        Play.Click("AcceptPrestige");
        Assert.False(Play.Shown("Prestige"));
        // The free path closes the accept panel and resets money, the building, the player level
        // and multiplier, and skill levels. It also leaves game.abilities as long as
        // abilitiesSource again.
        Play.Click("FreePrestige");

        Assert.False(Play.Shown("AcceptPrestigePanel"));
        Assert.Equal(1, game.prestigeCount);
        Assert.Equal(0, game.totalMoney);
        Assert.Equal(0, game.buildings[0].level);
        Assert.Equal(1, game.player.level);
        Assert.Equal(1, game.player.profitMultiplier);
        Assert.Equal(0, game.skills[0].level);
        Assert.Equal(game.abilitiesSource.Count, game.abilities.Count);
        Assert.Equal(cards + 1, game.techCardPanelManager.getNumberCards());
        Assert.True(Play.Shown("CardBadge"));
        // The bonus is worth^0.33 / 126.325 / 100, about 1.94 for 2e13. It is stored and
        // multiplies the first building's base income.
        double bonus = Math.Pow(2e13, 0.33) / 126.325 / 100;
        Assert.Equal(2e13, game.lastPrestigeWorth);
        Assert.Equal(bonus, game.lastPrestigeBonus, 9);
        Assert.Equal(income * bonus, game.buildings[0].baseIncome, 9);
    }

    /// <summary>
    /// Rows: 1.9e13 makes no offer and adds a notification instead. 5e13 equal to the last prestige
    /// worth makes no offer either. 2e13 is offered, but 199 diamonds fall short of 200, so the
    /// not-enough-diamonds panel shows. 6e13 after a 5e13 prestige, with 500 diamonds, completes it
    /// for 200 diamonds.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 1.9e13, 500, false, false)]
    [InlineData(1, 5e13, 5e13, 500, false, false)]
    [InlineData(0, 0, 2e13, 199, true, false)]
    [InlineData(1, 5e13, 6e13, 500, true, true)]
    public void PaidPrestigeNeedsEnoughNetWorthAnd200DiamondsAndKeepsTheRun(int count, double last, double worth, int diamonds, bool offered, bool done)
    {
        GameManager game = Play.Start();
        game.prestigeCount = count;
        game.lastPrestigeWorth = last;
        game.MaxNetWorth = worth;
        game.totalMoney = 1000;
        game.buildings[0].level = 10;
        Play.Click("PlayerPanelButton");
        Play.Click("PrestigeButton");
        Play.Click("AcceptPrestige");
        Assert.Equal(offered, Play.Shown("AcceptPrestigePanel"));
        // When no offer is made, exactly one notification is added to the list.
        Assert.Equal(offered ? 0 : 1, Program.Find("NotificationsContent").transform.childCount);

        game.diamonds = diamonds;
        // PrestigeButtonPressed(false) is the paid path. In every row the building level and the
        // money stay as they were.
        game.PrestigeButtonPressed(false);
        Assert.Equal(count + (done ? 1 : 0), game.prestigeCount);
        Assert.Equal(diamonds - (done ? 200 : 0), game.diamonds);
        Assert.Equal(offered && !done, game.panelManager.notEnoughtDimondsPanel.activeSelf);
        Assert.Equal(10, game.buildings[0].level);
        Assert.Equal(1000, game.totalMoney);
    }

    /// <summary>
    /// Cards count the net worth steps passed since lastPrestigeWorth. 1e13 gives none, 2e13 gives
    /// one and 1e15 gives three, but 1e15 after a 1e14 prestige gives only one.
    /// </summary>
    [Theory]
    [InlineData(1e13, 0, 0)]
    [InlineData(2e13, 0, 1)]
    [InlineData(1e15, 0, 3)]
    [InlineData(1e15, 1e14, 1)]
    public void PrestigeGivesACardForEachNetWorthStepPassedSinceTheLastPrestige(double worth, double last, int cards)
    {
        GameManager game = Play.Start();
        game.MaxNetWorth = worth;
        game.lastPrestigeWorth = last;
        Assert.Equal(cards, game.GetPrestigeCardNumber());
    }

    [Fact]
    public void PassingTheBiggestNumberRanksUpWithAMedalAndStartsOverFromDefaultIncomes()
    {
        GameManager game = Play.Start();
        game.buildings[0].level = 3;
        game.buildings[0].baseIncome = 50;
        game.player.baseIncome = 7;
        game.prestigeCount = 2;
        Assert.False(Play.Shown("Rank"));

        // After 2e45, the next frame ranks up to 1 and shows medal1. It zeroes money, both net
        // worths, the prestige count and the building level, and puts base incomes back to 2 and
        // 1.
        game.AddValueTotalMoney(2e45);
        Engine.Step();
        Assert.Equal(1, game.rank);
        Assert.True(Play.Shown("RankUp"));
        Assert.Equal("medal1", game.panelManager.rankUpPanelIcon.sprite.name);
        Assert.True(Play.Shown("Rank"));
        Assert.Equal("medal1", game.panelManager.rankUpIcon.sprite.name);
        Assert.Equal(0, game.totalMoney);
        Assert.Equal(0, game.MaxNetWorth);
        Assert.Equal(0, game.lastPrestigeWorth);
        Assert.Equal(0, game.prestigeCount);
        Assert.Equal(0, game.buildings[0].level);
        Assert.Equal(2, game.buildings[0].baseIncome);
        Assert.Equal(1, game.player.baseIncome);
        Play.Click("CloseRankUp");
        Assert.False(Play.Shown("RankUp"));
        // Rank survives a quit and restart, so it is saved.
        game = Play.Restart();
        Assert.Equal(1, game.rank);
        Assert.True(Play.Shown("Rank"));

        // At rank 4, passing the limit again leaves the rank at 4 and the icon at medal4.
        game.rank = 4;
        game.AddValueTotalMoney(2e45);
        Engine.Step();
        Assert.Equal(4, game.rank);
        Assert.Equal("medal4", game.panelManager.rankUpIcon.sprite.name);
    }

    [Fact]
    public void ANewPlayerLevelPays2DiamondsOnceAndNotificationsListThenRemoveThemselves()
    {
        GameManager game = Play.Start();
        Assert.Equal("Asghar (1)", Play.Text("LevelName"));
        int diamonds = game.diamonds;
        // 12345 has five digits, so the level becomes 4. The slider is 12345 over the next power
        // of ten, 10^5, which is 0.12345. Reaching a new level pays 2 diamonds.
        game.AddValueTotalMoney(12345);
        Play.Wait(1);
        Assert.Equal("Asghar (4)", Play.Text("LevelName"));
        Assert.Equal(0.12345f, game.panelManager.levelSlider.value, 4);
        Assert.Equal(diamonds + 2, game.diamonds);

        // Notifications are listed in the order they arrive. Each removes itself, so all are gone
        // 3.1 s later.
        game.notificate("one");
        game.notificate("two");
        Transform list = Program.Find("NotificationsContent").transform;
        Assert.Equal(new[] { "one", "two" }, Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<Notification>().messageText.text));
        Play.Wait(3.1f);
        Assert.Equal(0, list.childCount);
    }

    /// <summary>
    /// 45 has two digits and gives level 1, 1e13 gives 13 and 1e50 gives 50. The slider is worth
    /// over the next power of ten (45/100, 1e13/1e14). Only a level above 1 pays 2 diamonds.
    /// </summary>
    [Theory]
    [InlineData(45, "Asghar (1)", 0.45f, 0)]
    [InlineData(1e13, "Houshang (13)", 0.1f, 2)]
    [InlineData(1e50, "Pooldar (50)", 0.1f, 2)]
    public void LevelIsTheDigitsOfNetWorthLessOneWithANameEvery12Levels(double worth, string name, float slider, int gain)
    {
        GameManager game = Play.Start();
        int diamonds = game.diamonds;
        game.MaxNetWorth = worth;
        // PlayerLevelSetup is called directly to recompute the level from MaxNetWorth.
        game.panelManager.PlayerLevelSetup();
        Assert.Equal(name, Play.Text("LevelName"));
        Assert.Equal(slider, game.panelManager.levelSlider.value, 4);
        Assert.Equal(diamonds + gain, game.diamonds);
    }
}
