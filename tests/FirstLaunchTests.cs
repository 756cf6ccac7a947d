/*
 * Checks a first start: the tutorial opens on its welcome header, today's three shop cards are
 * rolled, a come-back alarm call is printed, and closing the tutorial hides it and leaves a finger
 * hint.
 */
using System;
using UnityEngine;
using Xunit;

public class FirstLaunchTests : IDisposable
{
    public void Dispose()
    {
        Play.End();
    }

    [Fact]
    public void FirstLaunchWelcomesRollsTheDaysCardsAndSetsTheComeBackAlarm()
    {
        GameManager game = Play.Start();

        Assert.True(Play.Shown("TutorialPanel"));
        Assert.Equal(game.tutorial.welcomeHeaderString, Play.Text("TutorialHeader"));
        // Play.Start seeds Random with 1, so every run rolls the same cards: only the third card
        // is golden, and the first two are distinct objects.
        Assert.Equal(CardType.Golden, game.cardShop.cardHelper3.cardType);
        Assert.NotEqual(CardType.Golden, game.cardShop.cardHelper1.cardType);
        Assert.NotSame(game.cardShop.cardHelper1, game.cardShop.cardHelper2);
        Assert.Equal(DateTime.Now.Date, game.cardShopTime.Date);
        Assert.Contains("AndroidNative.SetAlarm(1, ", Play.Printed.ToString());

        Play.Click("CloseTutorial");
        Assert.False(Play.Shown("TutorialPanel"));
        Assert.NotNull(game.whiteFingerTab);
    }
}
