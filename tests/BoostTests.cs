/*
 * Drives the game's skills, rocket boy, fat cat, shop and forced ads through the Play and Program
 * helpers, and checks money, diamonds, timers, labels and printed output. Each test begins with
 * Play.Start, or with Unlock(Play.Start()) when the skills must be usable. xUnit makes a new
 * instance for each test and calls Dispose afterwards, so Play.End closes each test's game before
 * the next test. Play.Restart returns a new GameManager that keeps the saved state, and the
 * persistence checks rely on this. Random rolls are fixed by NextRoll just before the call that
 * draws them, and long timers are shortened by writing the game's timer fields before Play.Wait.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoostTests : IDisposable
{
    public void Dispose()
    {
        Play.End();
    }

    /// <summary>
    /// Reads the Button on the named object; on an object without a Button, GetComponent returns
    /// null and reading interactable throws, so use this only with button names.
    /// </summary>
    static bool Pressable(string name)
    {
        return Program.Find(name).GetComponent<Button>().interactable;
    }

    /// <summary>
    /// A substring test over everything captured in Play.Printed, so text printed at any earlier
    /// point of the test also matches; the fat cat test counts regex matches instead where the
    /// number matters.
    /// </summary>
    static bool Printed(string text)
    {
        return Play.Printed.ToString().Contains(text);
    }

    // Seeds the random numbers so that the rocket boy's next roll is this value.
    static void NextRoll(int value)
    {
        // Tries seeds 0, 1, 2 and so on until the first Range(1, 9) draw equals value; integer
        // Range excludes its maximum, so only 1 to 8 can match, and any other value keeps the loop
        // going.
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            if (UnityEngine.Random.Range(1, 9) == value)
            {
                // Re-seeding with the found seed rewinds the generator, so the next Range(1, 9)
                // draw, the one the game makes for the roll, returns value; any other random draw
                // made first would take that value instead.
                UnityEngine.Random.InitState(seed);
                return;
            }
        }
    }

    static GameManager Unlock(GameManager game)
    {
        game.buildings[0].level = 1; // 1 money a second
        // Level 1 on every skill makes each skill's button usable; the first skill test checks
        // that QuickCash is hidden before this runs.
        foreach (Skill skill in game.skills)
        {
            skill.level = 1;
        }
        // The one-second wait lets the game act on the new levels before the caller clicks; the
        // game is returned so calls can chain, as in Unlock(Play.Start()).
        Play.Wait(1);
        return game;
    }

    /// <summary>
    /// With one money a second, QuickCash pays 120, the same 120 seconds of profit that another
    /// test computes with GetBusinessProfit(120). BusinessSuperCharged halves building 0's period
    /// from 2 to 1, CashStackChance raises the chance from 5 to 10, and HandOfMidas raises
    /// handOfMidas from 1 to 2. Achievements 4 to 8 belong to the five skills, and each reaches
    /// stage 1.
    /// </summary>
    [Fact]
    public void EachSkillRunsItsEffectThenRevertsAndCoolsDown()
    {
        GameManager game = Play.Start();
        Assert.False(Play.Shown("QuickCash"));
        Unlock(game);
        Skill quickCash = game.skills[0];

        Play.Click("QuickCash");
        Assert.Equal(120, game.totalMoney);
        Play.Click("BusinessSuperCharged");
        Play.Click("AutoTap");
        Play.Click("CashStackChance");
        Play.Click("HandOfMidas");
        Assert.Equal(1, game.buildings[0].period);
        Assert.Equal(10, game.player.cashStackChance);
        Assert.Equal(2, game.handOfMidas);
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { game.totalQuickCash, game.totalBusinessSuperCharged, game.totalAutoTap, game.totalCashStack, game.totalHandOfMidas });
        for (int i = 4; i <= 8; i++)
        {
            Assert.Equal(1, game.achievments[i].stage);
        }

        // Pressing again while an effect or a cooldown runs does nothing.
        Play.Wait(1);
        Play.Click("QuickCash");
        Play.Click("BusinessSuperCharged");
        Assert.Equal(1, game.buildings[0].period);
        Assert.Equal(1, game.totalQuickCash);
        // One second after the click, the effect shows 00:28 and QuickCash's cooldown shows 04:58,
        // so the effect lasts about 30 seconds and the cooldown about five minutes.
        Assert.Equal("00:28", Play.Text("BusinessSuperChargedTime"));
        Assert.Equal("04:58", Play.Text("QuickCashTime"));

        // At 30.5 seconds after the clicks, every effect has gone back to its default. AutoTap's
        // 59 to 61 taps over those 30 seconds come to about two a second, and HandOfMidas still
        // has roughly ten minutes of cooldown left.
        Play.Wait(29.5f);
        Assert.Equal(2, game.buildings[0].period);
        Assert.Equal(5, game.player.cashStackChance);
        Assert.Equal(1, game.handOfMidas);
        Assert.InRange(game.player.totalTaps, 59, 61);
        Assert.All(game.skills, s => Assert.False(s.CheckCoolDown()));
        Assert.Equal("09:59", Play.Text("HandOfMidasTime"));

        // Cutting the remaining cooldown to one second and waiting 1.6 avoids waiting out five
        // minutes; a second QuickCash then counts.
        quickCash.timer = 1;
        Play.Wait(1.6f);
        Assert.True(quickCash.isReadyToUse);
        Play.Click("QuickCash");
        Assert.Equal(2, game.totalQuickCash);
    }

    /// <summary>
    /// Level 2 BusinessSuperCharged divides building 3's period of 16 by 3, giving 5.333, where
    /// level 1 halves it. Whether the player's skill or the rocket boy's ran it, the restart must
    /// clear rbFlag and put back 16. It must also leave the building's timer within half a second
    /// of 12, and the effect's end 31 seconds later must not change the period again.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ARestartWhileBusinessSuperChargedRunsRestoresThePeriods(bool byRocketBoy)
    {
        GameManager game = Play.Start();
        game.skills[1].level = 2;
        game.buildings[3].level = 1;
        game.buildings[3].timer = 12;
        // The rocket boy's Skill is a separate component; setting its type and level by hand lets
        // both cases run the same effect.
        Skill skill = byRocketBoy ? game.rocketBoySkill.GetComponent<Skill>() : game.skills[1];
        skill.type = SkillType.BusinessSuperCharged;
        skill.level = 2;
        skill.Use();
        Assert.Equal(16 / 3.0, game.buildings[3].period, 6);
        Assert.Equal(byRocketBoy, game.rbFlag);

        game = Play.Restart();
        Assert.False(game.rbFlag);
        Assert.Equal(16, game.buildings[3].period, 6);
        Assert.InRange(game.buildings[3].timer, 11.5, 12);
        Play.Wait(31);
        Assert.Equal(16, game.buildings[3].period, 6);
    }

    /// <summary>
    /// A prestige during BusinessSuperCharged, started from its button or from rocket-boy roll 2,
    /// and during CashStackChance must reset building 0's period to 2 at once. After the skills are
    /// unlocked again and 15 seconds pass, the stale effects must not touch the period, the chance
    /// or the cash-stack prefab, and no skill may be cooling down.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void APrestigeDuringAnEffectLeavesTheDefaultsOnceTheSkillIsUnlockedAgain(bool byRocketBoy)
    {
        GameManager game = Unlock(Play.Start());
        if (byRocketBoy)
        {
            NextRoll(2);
            game.RocketBoyClicked();
        }
        else
        {
            Play.Click("BusinessSuperCharged");
        }
        Play.Click("CashStackChance");
        // A net worth of 2e13 makes the prestige available; the four clicks open the player panel,
        // start the prestige, accept it and take the free one.
        game.MaxNetWorth = 2e13;
        Play.Click("PlayerPanelButton");
        Play.Click("PrestigeButton");
        Play.Click("AcceptPrestige");
        Play.Click("FreePrestige");
        Assert.Equal(1, game.prestigeCount);
        Assert.False(Play.Shown("BusinessSuperCharged"));
        Assert.Equal(2, game.buildings[0].period);

        Unlock(game);
        Play.Wait(15);
        Assert.Equal(2, game.buildings[0].period);
        Assert.Equal(5, game.player.cashStackChance);
        Assert.Same(game.backGround.GetComponent<BackGround>().cashStackPrefab, game.backGround.GetComponent<BackGround>().currentCashStack);
        Assert.All(game.skills, s => Assert.True(s.isReadyToUse));
    }

    /// <summary>
    /// The rocket-boy countdown starts at about 120; cut to 1, it lets the boy arrive within the
    /// two-second wait and then restarts near 120. Two clicks make the boy leave and drop exactly
    /// one box. With the option turned off, which survives a restart, the boy is leaving right
    /// after he arrives; a second after the option is turned back on, isExiting reads false.
    /// </summary>
    [Fact]
    public void TheRocketBoyVisitsAndItsBoxLandsAsARewardUnlessTurnedOff()
    {
        GameManager game = Play.Start();
        RocketBoy boy = game.rocketBoy.GetComponent<RocketBoy>();
        Assert.InRange(game.rocketBoyTimer, 119, 120);
        game.rocketBoyTimer = 1;
        Play.Wait(2);
        Assert.False(boy.isExiting);
        Assert.InRange(game.rocketBoyTimer, 118, 120);

        Play.Click("RocketBoyButton");
        Play.Click("RocketBoyButton");
        Assert.True(boy.isExiting);
        Assert.Single(Engine.Objects, o => o.name == "Box(Clone)");
        Assert.Equal(0, game.totalRocketBoys);
        // Setting 60 keeps a second visit out of the three-second wait, so the later 116 to 120
        // range shows that the countdown restarted when the box landed, the moment the visit
        // counted and achievement 3 advanced.
        game.rocketBoyTimer = 60;
        Play.Wait(3);
        Assert.Equal(1, game.totalRocketBoys);
        Assert.Equal(1, game.achievments[3].stage);
        Assert.InRange(game.rocketBoyTimer, 116, 120);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Box(Clone)");

        Play.Click("OptionsButton");
        Play.Click("RocketBoyOption");
        game = Play.Restart();
        boy = game.rocketBoy.GetComponent<RocketBoy>();
        Play.Click("OptionsButton");
        Assert.Equal("ﺩﺎﯿﻧ ﮓﻨﺷﻮﻫ", Play.Text("RocketBoyOptionText"));
        game.rocketBoyTimer = 1;
        Play.Wait(2);
        Assert.True(boy.isExiting);
        Play.Click("RocketBoyOption");
        Assert.Equal("ﺩﺎﯿﺑ ﮓﻨﺷﻮﻫ", Play.Text("RocketBoyOptionText"));
        Play.Wait(1);
        Assert.False(boy.isExiting);
    }

    /// <summary>
    /// Rolls 1 to 5 give the five skills in order, unless the player's own skill of that type is
    /// already running; the roll then becomes QuickCash. QuickCash pays 120 seconds of business
    /// profit at once. Each other skill runs as the rocket boy's skill, sets rbFlag only for
    /// BusinessSuperCharged and locks the matching player button while it runs; all defaults are
    /// back by 16 seconds.
    /// </summary>
    [Theory]
    [InlineData(1, false, SkillType.QuickCash)]
    [InlineData(2, false, SkillType.BusinessSuperCharged)]
    [InlineData(3, false, SkillType.AutoTap)]
    [InlineData(4, false, SkillType.CashStackChance)]
    [InlineData(5, false, SkillType.HandOfMidas)]
    [InlineData(2, true, SkillType.QuickCash)]
    [InlineData(3, true, SkillType.QuickCash)]
    [InlineData(4, true, SkillType.QuickCash)]
    [InlineData(5, true, SkillType.QuickCash)]
    public void RocketBoySkillRollsRunFifteenSecondsAndLockThePlayersSkill(int roll, bool playersRuns, SkillType given)
    {
        GameManager game = Unlock(Play.Start());
        Skill rocket = game.rocketBoySkill.GetComponent<Skill>();
        Skill players = game.skills[roll - 1];
        if (playersRuns)
        {
            players.Use();
        }
        // The expected money is taken before the roll because QuickCash pays within the same call.
        double money = game.totalMoney + game.GetBusinessProfit(120);

        NextRoll(roll);
        game.RocketBoyClicked();
        Assert.Equal(given, rocket.type);
        Assert.False(rocket.isFirstExecute);
        if (given == SkillType.QuickCash)
        {
            Assert.Equal(money, game.totalMoney);
            return;
        }
        Assert.Equal(given == SkillType.BusinessSuperCharged, game.rbFlag);
        Play.Wait(1);
        Assert.False(players.skillButton.interactable);
        Play.Wait(15);
        Assert.True(players.skillButton.interactable);
        Assert.False(game.rbFlag);
        Assert.Equal(2, game.buildings[0].period);
        Assert.Equal(5, game.player.cashStackChance);
        Assert.Equal(1, game.handOfMidas);
    }

    /// <summary>
    /// With the skills still at level 0, roll 2 must still halve building 0's period from 2 to 1
    /// and restore it within 16 seconds.
    /// </summary>
    [Fact]
    public void InANewGameTheRocketBoysSpeedRewardStillActs()
    {
        GameManager game = Play.Start();
        game.buildings[0].level = 1;
        NextRoll(2);
        game.RocketBoyClicked();
        Assert.Equal(1, game.buildings[0].period);
        Play.Wait(16);
        Assert.Equal(2, game.buildings[0].period);
    }

    /// <summary>
    /// Roll 7 adds one diamond. Roll 6 opens the first offer when a video is loaded; roll 8 opens
    /// the second offer only with both a video and building income. A roll whose offer cannot open
    /// runs the rocket boy's skill, shown by isFirstExecute turning false, and every case resets
    /// the countdown to exactly 120.
    /// </summary>
    [Theory]
    [InlineData(7, true, true, null)]
    [InlineData(6, true, true, "RocketBoyOffer")]
    [InlineData(8, true, true, "RocketBoySecondOffer")]
    [InlineData(8, true, false, null)]
    [InlineData(6, false, true, null)]
    [InlineData(8, false, true, null)]
    public void RocketBoyOffersNeedAVideoAndIncomeElseTheRollIsASkill(int roll, bool video, bool earning, string panel)
    {
        GameManager game = Play.Start();
        Play.Wait(0.1f); // the first video loads
        game.buildings[0].level = earning ? 1 : 0;
        Skill rocket = game.rocketBoySkill.GetComponent<Skill>();
        int diamonds = game.diamonds;
        if (!video)
        {
            // The video just shown; the next one is not loaded yet.
            AdManager.Instance.DisplayVideoAd(false, shown => { });
        }
        Assert.Equal(video, AdManager.Instance.IsVideoAvailable());

        NextRoll(roll);
        game.RocketBoyClicked();
        Assert.Equal(roll == 7 ? diamonds + 1 : diamonds, game.diamonds);
        Assert.Equal(panel == null && roll != 7, !rocket.isFirstExecute);
        Assert.Equal(panel == "RocketBoyOffer", Play.Shown("RocketBoyOffer"));
        Assert.Equal(panel == "RocketBoySecondOffer", Play.Shown("RocketBoySecondOffer"));
        Assert.Equal(120, game.rocketBoyTimer);
    }

    /// <summary>
    /// Accepting the first offer shows a video ad, and collecting pays 5 diamonds on top of the 12
    /// a new game has. The second offer's label and reward read 1200 in the game's number format,
    /// and collecting adds 1200 to totalMoney.
    /// </summary>
    [Fact]
    public void TheRocketBoysAdOffersPayAfterTheVideo()
    {
        GameManager game = Play.Start();
        game.buildings[0].level = 1;
        Play.Wait(0.1f);
        NextRoll(6);
        game.RocketBoyClicked();
        Play.Click("AcceptRocketOffer");
        Assert.True(Printed("Tapsell: showing video ad"));
        Play.Click("CollectRocketReward");
        Assert.Equal(12 + 5, game.diamonds);
        Assert.False(Play.Shown("RocketBoyReward"));

        NextRoll(8);
        game.RocketBoyClicked();
        Assert.Equal("+ " + game.TextNumber(1200), Play.Text("RocketBoyOfferAmount"));
        Play.Click("AcceptSecondOffer");
        Assert.Equal("+ " + game.TextNumber(1200), Play.Text("RocketBoyRewardAmount"));
        Play.Click("CollectSecondReward");
        Assert.Equal(1200, game.totalMoney);
        Assert.False(Play.Shown("RocketBoySecondReward"));
        // An accepted offer is gone; its accept button would pay again.
        Assert.Equal(new[] { false, false }, new[] { Play.Shown("RocketBoyOffer"), Play.Shown("RocketBoySecondOffer") });
    }

    /// <summary>
    /// The fat cat's return countdown starts at 100; cut to 1, it lets the cat walk in to x = -2.5
    /// within four seconds. Watching the video doubles fatCatMult and money per tap, sets the
    /// countdown to 300, sets alarm 2 and disables the call button. The timer text 3 : 59 : 56 a
    /// few seconds later marks a four-hour effect, and cutting its timer to 0.5 ends the effect
    /// within a second.
    /// </summary>
    [Fact]
    public void TheFatCatComesBackAndDoublesProfitForAVideo()
    {
        GameManager game = Play.Start();
        FatCat cat = game.fatCat;
        Assert.Equal(100, cat.comeBackTimer, 0);
        cat.comeBackTimer = 1;
        Play.Wait(4);
        Assert.Equal(-2.5f, cat.transform.position.x);

        Play.Click("FatCatButton");
        Assert.True(Play.Shown("FatCatPanel"));
        Play.Click("WatchVideo");
        Assert.False(Play.Shown("FatCatPanel"));
        Assert.True(Play.Shown("FatCatAccepted"));
        Assert.Equal(2, game.fatCatMult);
        Assert.Equal(2, game.player.moneyPertap);
        Assert.Equal(300, cat.comeBackTimer, 0);
        Assert.True(Printed("SetAlarm(2, "));
        Assert.False(Pressable("CallFatCat"));
        Play.Click("CloseFatCatAccepted");
        Play.Wait(3);
        Assert.True(Play.Shown("FatCatTimer"));
        Assert.Equal("3 : 59 : 56", Play.Text("FatCatTimerText"));
        Assert.True(cat.transform.position.x < -2.5f);

        cat.timer = 0.5;
        Play.Wait(1);
        Assert.Equal(1, game.fatCatMult);
        Assert.False(Play.Shown("FatCatTimer"));
    }

    /// <summary>
    /// Declining sends the cat out to x = -7 with a 300-second countdown and no multiplier; the
    /// options button calls it back at once by zeroing the countdown.
    /// </summary>
    [Fact]
    public void DecliningTheFatCatSendsItAwayUntilCalledBackFromTheOptions()
    {
        GameManager game = Play.Start();
        FatCat cat = game.fatCat;
        cat.comeBackTimer = 1;
        Play.Wait(4);
        Assert.False(Pressable("CallFatCat"));
        Play.Click("FatCatButton");
        Play.Click("Decline");
        Assert.False(Play.Shown("FatCatPanel"));
        Assert.Equal(300, cat.comeBackTimer, 0);
        Assert.Equal(1, game.fatCatMult);
        Play.Wait(3);
        Assert.Equal(-7, cat.transform.position.x);

        Play.Click("OptionsButton");
        Play.Click("CallFatCat");
        Assert.Equal(0, cat.comeBackTimer);
        Assert.False(Pressable("CallFatCat"));
        Play.Wait(3);
        Assert.Equal(-2.5f, cat.transform.position.x);

        // The come-back alarm is set once in the countdown's last seconds, and not with the option off.
        cat.comeBackTimer = 3.5;
        Play.Wait(3);
        Play.Do("toggle FatCatAlarm");
        cat.comeBackTimer = 3.5;
        Play.Wait(3);
        Assert.Equal(1, Regex.Matches(Play.Printed.ToString(), "SetAlarm\\(2, ").Count);
    }

    /// <summary>
    /// The test starts from 54 diamonds. MakeItRain costs 10 and pays 86400, a day of profit at one
    /// money a second; DoubleProfit costs 30, raises building 0's income from 2 to 4 and runs about
    /// four hours. The reset price is 0 while nothing cools down and 9 five seconds into
    /// QuickCash's cooldown; buying the reset zeroes the timer and spends 9, which leaves 5, too
    /// few for another DoubleProfit.
    /// </summary>
    [Fact]
    public void ShopPerksSpendDiamondsOnRainDoubleProfitAndSkillResets()
    {
        GameManager game = Unlock(Play.Start());
        game.MaxNetWorth = 5e6; // a level the rain does not lift (a new level pays 2 diamonds)
        Play.Wait(0.1f);
        game.diamonds = 54;
        Play.Click("ShopPanelButton");
        Assert.Equal("(" + game.TextNumber(86400) + ")", Play.Text("MakeItRainDescription"));
        Play.Click("BuyMakeItRain");
        Assert.Equal(86400, game.totalMoney);
        Assert.Equal(44, game.diamonds);

        Play.Click("BuyDoubleProfit");
        Assert.Equal(14, game.diamonds);
        Assert.Equal(2, game.doubleProfit);
        Assert.Equal(4, game.buildings[0].getIncome());
        Play.Wait(1);
        Assert.Equal("03 : 59 : 58", Play.Text("Canvas/DoubleProfitTimer"));
        Assert.True(Play.Shown("DoubleProfitActive"));
        Assert.False(Play.Shown("DoubleProfitBuyObj"));
        // Cutting the remaining time to 0.5 seconds ends double profit within the next one-second
        // wait.
        game.DoubleProfit.doubleProfitTimer = 0.5;
        Play.Wait(1);
        Assert.Equal(1, game.doubleProfit);
        Assert.True(Play.Shown("DoubleProfitBuyObj"));

        // Nothing cools down: nothing to reset.
        Assert.Equal("0", Play.Text("ResetSkillsPrice"));
        Assert.False(Pressable("BuyResetSkills"));
        Play.Click("QuickCash");
        Play.Wait(5);
        Assert.Equal("9", Play.Text("ResetSkillsPrice"));
        Play.Click("BuyResetSkills");
        Assert.Equal(0, game.skills[0].timer);
        Assert.Equal(5, game.diamonds);
        Assert.Equal("0", Play.Text("ResetSkillsPrice"));
        Play.Wait(0.5f);
        Play.Click("QuickCash");
        Assert.Equal(2, game.totalQuickCash);

        Play.Click("BuyDoubleProfit");
        Assert.True(Play.Shown("NotEnoughDiamonds"));
        Assert.Equal("ﺱﺎﻤﻟﺍ 180", Play.Text("DiamondPack"));
        Assert.Equal(1, game.doubleProfit);
    }

    /// <summary>
    /// Each follow button pays 25 diamonds on top of the starting 12, opens its app link and
    /// removes itself; after a restart neither button exists and the 62 diamonds are kept.
    /// </summary>
    [Fact]
    public void FollowRewardsGive25DiamondsOnceAndAreNotOfferedAgain()
    {
        GameManager game = Play.Start();
        Play.Click("ShopPanelButton");
        Play.Click("BuyInstagram");
        Play.Click("BuyTelegram");
        Assert.Equal(12 + 50, game.diamonds);
        Assert.True(Printed("Application.OpenURL: instagram://"));
        Assert.True(Printed("Application.OpenURL: tg://"));
        Assert.Null(Program.Find("Instagram"));
        Assert.Null(Program.Find("Telegram"));

        game = Play.Restart();
        Play.Click("ShopPanelButton");
        Play.Wait(0.1f);
        Assert.Null(Program.Find("Instagram"));
        Assert.Null(Program.Find("Telegram"));
        Assert.Equal(62, game.diamonds);
    }

    /// <summary>
    /// Outfit 0 is worn from the start, so its button is disabled. Outfit 1 costs 50: the first
    /// click with 60 diamonds buys it, leaving 10, without wearing it, and the second click puts
    /// its material on the body. The choice and the diamonds survive a restart.
    /// </summary>
    [Fact]
    public void OutfitsAreBoughtWithDiamondsThenSelectedAndWornAfterARestart()
    {
        GameManager game = Play.Start();
        Play.Click("ShopPanelButton");
        Assert.False(Pressable("BuyCloth0"));
        Play.Click("BuyCloth1");
        Assert.True(Play.Shown("NotEnoughDiamonds"));
        Play.Click("CloseNotEnough");

        game.diamonds = 60;
        Play.Click("BuyCloth1");
        Assert.Equal(10, game.diamonds);
        Assert.Equal(0, game.currentCloth);
        Assert.Equal("ﺏﺎﺨﺘﻧﺍ", Play.Text("Cloth1ButtonText"));
        Play.Click("BuyCloth1");
        Assert.Equal(1, game.currentCloth);
        Assert.Same(game.clothes[1], Program.Find("AsgharBody0").GetComponent<MeshRenderer>().sharedMaterial);
        Assert.False(Pressable("BuyCloth1"));
        Assert.True(Pressable("BuyCloth0"));

        game = Play.Restart();
        Assert.Equal(1, game.currentCloth);
        Assert.Same(game.clothes[1], Program.Find("AsgharBody1").GetComponent<MeshRenderer>().sharedMaterial);
        Assert.Equal(10, game.diamonds);
    }

    /// <summary>
    /// Each pack click opens the store purchase, printed with its pack id, but pays only when
    /// AndroidJavaClass.NextPurchaseToken holds a token, which the test sets before each paid
    /// click. The packs pay 180, 1200 and 6500, so 12 + 180 + 1200 + 6500 = 7892, and the biggest
    /// also grants one golden card. DidPurchaseAnyItem and the diamonds survive a restart.
    /// </summary>
    [Fact]
    public void DiamondPacksAreGrantedOnlyWhenTheStoreAnswersPaid()
    {
        GameManager game = Play.Start();
        Play.Click("ShopPanelButton");
        Play.Click("BuyDoubleProfit");
        Assert.Equal("ﺱﺎﻤﻟﺍ 180", Play.Text("DiamondPack"));
        Assert.Equal("ﻥﺎﻣﻮﺗ ﺭﺍﺰﻫ 9", Play.Text("DiamondPackPrice"));
        Play.Click("BuyDiamond");
        Play.Click("BuyDiamonds2");
        Assert.True(Printed("BuyActivity.OpenActivityForPurchase(hc0, "));
        Assert.True(Printed("BuyActivity.OpenActivityForPurchase(hc2, "));
        Assert.Equal(12, game.diamonds);
        Assert.False(ShopManager.Instance.DidPurchaseAnyItem);

        AndroidJavaClass.NextPurchaseToken = "paid-token-1";
        Play.Click("BuyDiamond");
        Assert.Equal(12 + 180, game.diamonds);
        Assert.True(ShopManager.Instance.DidPurchaseAnyItem);
        AndroidJavaClass.NextPurchaseToken = "paid-token-2";
        Play.Click("BuyDiamonds2");
        Assert.Equal(192 + 1200, game.diamonds);

        AndroidJavaClass.NextPurchaseToken = "paid-token-3";
        Play.Click("BuyBiggest");
        Assert.Equal(1392 + 6500, game.diamonds);
        Card golden = Assert.Single(game.cardsSource, c => c.level > 0);
        Assert.Equal(CardType.Golden, golden.cardType);
        Assert.Equal(golden.name, Play.Text("NewCardName"));

        game = Play.Restart();
        Assert.True(ShopManager.Instance.DidPurchaseAnyItem);
        Assert.Equal(7892, game.diamonds);
    }

    /// <summary>
    /// The first forced ad is due 300 seconds in. When it is made due after one second, it is still
    /// not shown after 30 seconds but is shown by 36, since the check runs every 35 seconds. A
    /// player who bought anything never sees it, and after a shown ad the next one is due about 300
    /// seconds later.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheForcedAdShowsAtTheNext35SecondCheckOnceDueButNotToBuyers(bool purchased)
    {
        GameManager game = Play.Start();
        Assert.InRange(game.nextForceAdTime, 300, 300.1);
        ShopManager.Instance.DidPurchaseAnyItem = purchased;
        game.nextForceAdTime = Time.time + 1;
        Play.Wait(30);
        Assert.False(Printed("Tapsell: showing video ad"));
        Play.Wait(6);
        Assert.Equal(!purchased, Printed("Tapsell: showing video ad"));
        if (!purchased)
        {
            Assert.InRange(game.nextForceAdTime, Time.time + 298, Time.time + 300);
        }
    }
}
