/*
 * Checks what survives leaving the game and what time away does. It covers idle income and timers
 * on return, saving on pause, quit and Save and Exit, reset, sound and music settings, rate and
 * exit prompts, and time-driven visuals and audio. Tests either edit PlayerPrefs and start again,
 * call CalculateTime with a span directly, or let frames pass with Play.Wait. They then inspect
 * fields, text, audio sources and engine objects. Engine.Quit saves, while Play.Start alone
 * reloads the last save, so a change made after a save but before Start is lost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : IDisposable
{
    public void Dispose()
    {
        Play.End();
    }

    /// <summary>
    /// Looks up the named sound's AudioSource in AudioManager.Instance.sounds.
    /// </summary>
    static AudioSource Source(string name)
    {
        return Array.Find(AudioManager.Instance.sounds, s => s.name == name).audioSource;
    }

    /// <summary>
    /// Counts live engine objects with the given name, used to see particle clones appear and go
    /// away.
    /// </summary>
    static int Count(string name)
    {
        return Engine.Objects.Count(o => o.name == name);
    }

    [Fact]
    public void ComingBackAfterAnHourPaysAutoCollectBuildingsOnlyAndShowsTheIdleIncome()
    {
        GameManager game = Play.Start();
        // Building 0 collects by itself and building 1 does not. With both timers at 1 s, an hour
        // away should pay building 0 only.
        game.buildings[0].level = 1;
        game.buildings[0].autocollect = true;
        game.buildings[0].timer = 1;
        game.buildings[1].level = 1;
        game.buildings[1].timer = 1;
        game.cardsSource[0].level = 1; // doubles the Restaurant's profit
        game.totalMoney = 0;
        // Quit saves the current exit time. Overwriting exitTime afterwards makes the next start
        // see an hour away.
        Engine.Quit();
        PlayerPrefs.SetString("exitTime", DateTime.Now.AddHours(-1).ToBinary().ToString());
        PlayerPrefs.Save();

        game = Play.Start();
        // 1800 × 4 = 7200 is both the money added and the idle income shown. Building 1's timer is
        // run down to 0 and its collect button shows instead of being paid. The popup closes
        // within 5 s.
        Assert.Equal(1800 * 4, game.totalMoney);
        Assert.True(Play.Shown("IdleIncome"));
        Assert.Equal(game.TextNumber(7200), Play.Text("IdleIncomeAmount"));
        Assert.Equal(0, game.buildings[1].timer);
        Assert.True(Play.Shown("Collect1"));
        Play.Wait(5);
        Assert.False(Play.Shown("IdleIncome"));
    }

    // One building paying 1 every 10 s, first at 5 s: payouts at 5, 15, 25, 35 s of a 37 s absence.
    [Theory]
    [InlineData(0, 0, 37, 4, 8)]
    [InlineData(100, 0, 37, 8, 8)]
    [InlineData(0, 20, 37, 6, 8)]
    [InlineData(0, 3, 37, 4, 8)]
    [InlineData(100, 50, 37, 16, 8)]
    [InlineData(40, 24, 37, 12, 8)]
    [InlineData(30, 20, 37, 11, 8)]
    [InlineData(0, 0, 30 * 86400, 60480, 5)]
    public void IdleIncomePaysEachPayoutTimesTheBoostsRunningThenAndStopsAtSevenDays(double doubleProfit, double fatCat, double away, double income, double timer)
    {
        // Rows trace the four payouts at 5, 15, 25 and 35 s. doubleProfit 100 doubles all four,
        // giving 8. fatCat 20 doubles the first two, 2+2+1+1 = 6. fatCat 3 ends before any payout,
        // giving 4. Both at once give 16. 40 with 24 give 4+4+2+2 = 12, and 30 with 20 give
        // 4+4+2+1 = 11. The next payout is 8 s off at 37 s.
        GameManager game = Play.Start();
        Building building = game.buildings[0];
        building.level = 1;
        building.autocollect = true;
        building.baseIncome = 1;
        building.period = 10;
        building.timer = 5;
        game.DoubleProfit.doubleProfitTimer = doubleProfit;
        game.fatCat.timer = fatCat;
        game.totalMoney = 0;

        // Thirty days are cut to seven, 604800 s. That holds 60480 payouts, the last at 604795 s,
        // with the next one 5 s later.
        game.CalculateTime(TimeSpan.FromSeconds(away));

        Assert.Equal(income, game.totalMoney, 6);
        Assert.Equal(timer, building.timer, 6);
        // The double-profit timer runs down by the time away but never below 0. fatCatMult ends at
        // 2 only if the fat cat outlasts the absence.
        Assert.Equal(Math.Max(0, doubleProfit - away), game.DoubleProfit.doubleProfitTimer);
        Assert.Equal(fatCat > away ? 2 : 1, game.fatCatMult);
    }

    /// <summary>
    /// For skill 1, a 500 s cooldown drops to 400 after 100 s, and a 50 s one stops at 0. A 10 s
    /// execution runs out and leaves the cooldown at 500. Skill 0 keeps a 10 s execution at 10 with
    /// no cooldown. The fat cat's return time drops by 100 in every row.
    /// </summary>
    [Theory]
    [InlineData(1, 500, 0, 400, 0)]
    [InlineData(1, 50, 0, 0, 0)]
    [InlineData(1, 0, 10, 500, 0)]
    [InlineData(0, 0, 10, 0, 10)]
    public void TimeAwayRunsDownSkillCooldownsAndTheFatCatsReturn(int id, double timer, double execution, double newTimer, double newExecution)
    {
        GameManager game = Play.Start();
        Skill skill = game.skills[id];
        skill.timer = timer;
        skill.executionTimer = execution;
        game.fatCat.comeBackTimer = 150;

        game.CalculateTime(TimeSpan.FromSeconds(100));

        Assert.Equal(newTimer, skill.timer, 6);
        Assert.Equal(newExecution, skill.executionTimer, 6);
        Assert.Equal(50, game.fatCat.comeBackTimer, 6);
    }

    [Fact]
    public void PauseAndQuitSaveTheGameAndTheNextStartLoadsIt()
    {
        GameManager game = Play.Start();
        game.player.cashStackChance = 0;
        for (int i = 0; i < 12; i++)
        {
            Play.Do("tap");
        }
        Play.Click("PlayerPanelButton");
        Play.Click("UpgradePlayer");
        Play.Click("DailyButton");
        Play.Click("CollectDaily");
        double money = game.totalMoney;
        int diamonds = game.diamonds;
        // Pause saves. The 1000 added after it is lost, because Start reloads without quitting, so
        // money matches the value read before the pause.
        Play.Do("pause");
        game.AddValueTotalMoney(1000);

        game = Play.Start();
        Assert.Equal(money, game.totalMoney);
        Assert.Equal(2, game.player.level);
        Assert.Equal(diamonds, game.diamonds);
        Assert.True(game.dailyObj.isCollected);
        // The tutorial header no longer shows the welcome text after the reload.
        Assert.NotEqual(game.tutorial.welcomeHeaderString, Play.Text("TutorialHeader"));

        game.buildings[2].level = 4;
        // Restart quits first, so the building level set now is saved and loaded.
        game = Play.Restart();
        Assert.Equal(4, game.buildings[2].level);
        Assert.Equal(diamonds, game.diamonds);
    }

    [Fact]
    public void SaveAndExitSavesAndQuitsWhileResetWipesTheGameAndIsNotSavedAgain()
    {
        GameManager game = Play.Start();
        game.AddValueTotalMoney(500);
        Play.Click("OptionsButton");
        // SaveAndExit saves and asks to quit, which shows up as a printed Application.Quit.
        Play.Click("SaveAndExit");
        Assert.True(Engine.QuitRequested);
        Assert.Contains("Application.Quit", Play.Printed.ToString());

        game = Play.Start();
        Assert.Equal(500, game.totalMoney);
        Play.Click("OptionsButton");
        // After Reset, neither the pause nor the quit inside Restart saves the old game again.
        // Money is 0 and the welcome tutorial returns.
        Play.Click("Reset");
        Play.Do("pause");
        game = Play.Restart();
        Assert.Equal(0, game.totalMoney);
        Assert.Equal(game.tutorial.welcomeHeaderString, Play.Text("TutorialHeader"));
    }

    [Fact]
    public void SoundStepsDownAndAroundMusicTogglesAndBothAreKeptOverARestart()
    {
        GameManager game = Play.Start();
        Play.Click("OptionsButton");
        Assert.Equal(0.5f, Source("tap").volume);
        // Each Sound press steps the effects volume: 0.5 goes to 0.25, two more presses reach 0
        // and one more wraps back to 0.5. Music toggles between 0 and 0.5 without touching
        // effects. The last press leaves 0.25, which the restart keeps along with the muted music.
        Play.Click("Sound");
        Assert.Equal(0.25f, Source("tap").volume);
        Play.Click("Music");
        Assert.Equal(0f, Source("music").volume);
        Assert.Equal(0.25f, Source("tap").volume);
        Play.Click("Sound");
        Play.Click("Sound");
        Assert.Equal(0f, Source("collectDiamond").volume);
        Play.Click("Sound");
        Assert.Equal(0.5f, Source("tap").volume);
        Play.Click("Sound");

        Play.Restart();
        Assert.Equal(0.25f, Source("tap").volume);
        Assert.Equal(0f, Source("music").volume);
        Play.Click("OptionsButton");
        Play.Click("Music");
        Assert.Equal(0.5f, Source("music").volume);
    }

    [Fact]
    public void RateMoreGamesAndEscapeOpenTheStorePagesAndTheExitQuestion()
    {
        GameManager game = Play.Start();
        Play.Click("OptionsButton");
        // Rate marks the game rated and prints the native rate call. More Games opens a store URL
        // through Application.OpenURL.
        Play.Click("Rate");
        Assert.True(game.isRated);
        Assert.Contains("AndroidNative.Rate(https://cafebazaar.ir/app/", Play.Printed.ToString());
        Play.Click("MoreGames");
        Assert.Contains("Application.OpenURL: bazaar://collection?slug=by_author&aid=", Play.Printed.ToString());

        // Escape opens the exit question. Cancelling closes it without a quit request.
        Play.Do("escape");
        Assert.True(Play.Shown("ExitPanel"));
        Play.Click("CancelExit");
        Assert.False(Play.Shown("ExitPanel"));
        Assert.False(Engine.QuitRequested);
    }

    /// <summary>
    /// Waits 70 s on top of totalTimePlayed. 60 + 70 passes two minutes, so the prompt shows once
    /// and sets isRated. 0 + 70 does not pass it, and a game already rated never shows the prompt.
    /// </summary>
    [Theory]
    [InlineData(0, false, false)]
    [InlineData(60, false, true)]
    [InlineData(60, true, false)]
    public void TheRatePromptComesOnceAfterTwoMinutesOfPlay(double played, bool rated, bool shown)
    {
        GameManager game = Play.Start();
        game.totalTimePlayed = played;
        game.isRated = rated;
        Play.Wait(70);
        Assert.Equal(shown, Play.Shown("RateGame"));
        Assert.Equal(played > 0 || rated, game.isRated);
    }

    [Fact]
    public void TheSkyShowsTheSunByDayAndTheMoonByNightWithItsColoursLerped()
    {
        GameManager game = Play.Start();
        Day day = game.day;
        // t = 6 shows the sun with the colour halfway between dayColors 0 and 1. t = 13 shows the
        // moon halfway between colours 1 and 2. t = 25 lands exactly on colour 0 with the sun
        // again. Each change needs a frame to apply.
        day.t = 6;
        Engine.Step();
        Assert.True(Play.Shown("Sun"));
        Assert.False(Play.Shown("Moon"));
        Color noon = Color.Lerp(day.dayColors[0].color, day.dayColors[1].color, 0.5f);
        Assert.Equal(noon.b, day.dayImg.color.b, 3);
        day.t = 13;
        Engine.Step();
        Assert.True(Play.Shown("Moon"));
        Assert.False(Play.Shown("Sun"));
        Assert.Equal(Color.Lerp(day.dayColors[1].color, day.dayColors[2].color, 0.5f).r, day.dayImg.color.r, 3);
        day.t = 25;
        Engine.Step();
        Assert.Equal(day.dayColors[0].color.b, day.dayImg.color.b, 3);
        Assert.True(Play.Shown("Sun"));

        // Past the end marker, 44 degrees on from the start, the disc goes back to the start.
        RectTransform disc = day.planet.GetComponent<RectTransform>();
        disc.rotation = Quaternion.Euler(0, 0, -23);
        Engine.Step();
        // Only the quaternion z parts are compared, to three places.
        Assert.Equal(day.planetMarkerStart.rotation.z, disc.rotation.z, 3);
    }

    [Fact]
    public void ShakingMovesTheCameraAndPutsItBackAndEffectsRemoveThemselves()
    {
        GameManager game = Play.Start();
        Play.Wait(4.5f);
        Transform camera = Camera.main.transform;
        Vector3 start = camera.position;
        // Shake moves the camera within 0.2 s and has put it back by 0.7 s.
        game.Shake();
        Play.Wait(0.2f);
        Assert.NotEqual(start, camera.position);
        Play.Wait(0.5f);
        Assert.Equal(start, camera.position);
        // Each shaken object goes back to its own place.
        Shake shake = new GameObject("Shake").AddComponent<Shake>();
        shake.shakeObj = new List<GameObject> { new GameObject("Near"), new GameObject("Far") };
        shake.shakeObj[1].transform.position = new Vector3(1, 0, 0);
        Engine.Step();
        // ShakeScreen(0.15f, 0.5f) is over within 0.7 s.
        shake.ShakeScreen(0.15f, 0.5f);
        Play.Wait(0.7f);
        Assert.Equal(new[] { Vector3.zero, new Vector3(1, 0, 0) }, shake.shakeObj.Select(o => o.transform.position));

        BackGround background = game.backGround.GetComponent<BackGround>();
        // The explosion is set to loop, which shows it is removed after a time even while looping.
        // The diamond particle is gone by 1.6 s and the explosion by 4.1 s.
        background.starExplosionPrefab.GetComponent<ParticleSystem>().loop = true;
        background.GenerateDiamondParticle();
        background.GenerateStarExplosionParticle(Vector3.zero);
        Assert.Equal(1, Count("DiamondParticle(Clone)"));
        Assert.Equal(1, Count("StarExplosion(Clone)"));
        Play.Wait(1.6f);
        Assert.Equal(0, Count("DiamondParticle(Clone)"));
        Assert.Equal(1, Count("StarExplosion(Clone)"));
        Play.Wait(2.5f);
        Assert.Equal(0, Count("StarExplosion(Clone)"));
    }

    [Fact]
    public void DialogWaits30SecondsThenPlaysOneLineAtATimeNeverTheSameTwiceAndKeepsEachSpeakersGap()
    {
        Play.Start();
        AudioManager audio = AudioManager.Instance;
        // Dialog is silent for the first 30 s. After that hooshang1 plays, and heydar1 is refused
        // while another line is playing.
        audio.Play("hooshang1");
        Assert.Equal(0, Source("hooshang1").playCount);
        Play.Wait(30.1f);
        audio.Play("hooshang1");
        Assert.True(Source("hooshang1").isPlaying);
        audio.Play("heydar1");
        Assert.Equal(0, Source("heydar1").playCount);

        // 2.1 s later heydar1 plays, but hooshang2 does not because its speaker's gap has not
        // passed.
        Play.Wait(2.1f);
        audio.Play("hooshang2");
        audio.Play("heydar1");
        Assert.Equal(0, Source("hooshang2").playCount);
        Assert.Equal(1, Source("heydar1").playCount);

        // 16 s on, heydar1 is refused as a repeat and heydar2 plays.
        Play.Wait(16);
        audio.Play("heydar1");
        Assert.Equal(1, Source("heydar1").playCount);
        audio.Play("heydar2");
        Assert.Equal(1, Source("heydar2").playCount);

        int taps = Source("tap").playCount;
        // With a second argument of 0 the tap sound does not play; with 100 it plays once.
        audio.Play("tap", 0);
        Assert.Equal(taps, Source("tap").playCount);
        audio.Play("tap", 100);
        Assert.Equal(taps + 1, Source("tap").playCount);
    }
}
