/*
 * Drives the card system through the Play harness and checks what players see and what the game
 * stores. Each test starts a game, sets shop state such as cardHelper1–3 or cardShopTime, and then
 * clicks named UI objects or calls GameManager directly. It then checks diamonds, card levels,
 * each building's profitMultCard and reduceCostCard fields and the texts shown. Shop state is set
 * before any click or Play.Wait, so the shop's own update sees it. Play.Restart checks what
 * survives a reload. Dispose ends the game after each test, so the next Play.Start gets its own
 * scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class CardTests : IDisposable
{
    /// <summary>
    /// xUnit disposes the test class after each test, so ending the game here keeps one test's
    /// scene and state out of the next.
    /// </summary>
    public void Dispose()
    {
        Play.End();
    }

    // The card fields that cards act through: profit and cost of every building, then the tap.
    static double[] CardFields(GameManager game)
    {
        return game.buildings.Select(b => (double)b.profitMultCard)
            .Concat(game.buildings.Select(b => (double)b.reduceCostCard))
            .Concat(new double[] { game.player.profitMultCard }).ToArray();
    }

    [Fact]
    public void BuyingTheOfferedCardAsksFirstThenRevealsAndAppliesIt()
    {
        GameManager game = Play.Start();
        Card card = game.cardsSource[3]; // doubles the profit of building 3
        game.cardShop.cardHelper1 = card;
        Play.Click("CardsPanelButton");
        Play.Click("BuyCard1");
        Assert.Equal("ﺕﺭﺎﻛ ﺪﯾﺮﺧ", Play.Text("AcceptTopic"));
        Assert.Contains(" 20 ", Play.Text("AcceptText"));
        // With 0 diamonds, Yes closes the dialog and opens the not-enough panel, and the card
        // stays at level 0.
        Play.Click("Yes");
        Assert.False(Play.Shown("AcceptCard"));
        Assert.True(Play.Shown("NotEnoughDiamonds"));
        Assert.Equal(0, card.level);
        Play.Click("CloseNotEnough");

        game.diamonds = 100;
        Play.Click("BuyCard1");
        Play.Click("Yes");
        Assert.Equal(80, game.diamonds);
        Assert.Equal(1, card.level);
        // At level 1 the card bonus is 1, so a card that doubles gives a factor of 2 × 1 = 2.
        Assert.Equal(2, game.buildings[3].profitMultCard);
        // The wait gives the reveal panel and the all-cards list time to update before their texts
        // are read.
        Play.Wait(0.5f);
        Assert.Equal("1 : ﺢﻄﺳ", Play.Text("AllCardsContent/3/Level"));
        Assert.True(Play.Shown("NewCardPanel"));
        Assert.Equal(card.name, Play.Text("NewCardName"));
        Assert.Equal("1", Play.Text("NewCardLevel"));
        Assert.Equal("x2", Play.Text("NewCardBonus"));
        Play.Click("CloseNewCard");
        Play.Wait(0.6f);
        Assert.False(Play.Shown("NewCardPanel"));

        // Buying an owned card shows a different topic than the first purchase. No leaves diamonds
        // untouched.
        Play.Click("BuyCard1");
        Assert.Equal("ﺕﺭﺎﮐ ﺎﻘﺗﺭﺍ", Play.Text("AcceptTopic"));
        Play.Click("No");
        Assert.Equal(80, game.diamonds);
        Play.Click("BuyCard1");
        Play.Click("Yes");
        Assert.Equal(60, game.diamonds);
        Assert.Equal(2, card.level);
        // At level 2 the bonus is 1.5, so the factor becomes 2 × 1.5 = 3. It replaces the earlier
        // 2 rather than multiplying it, and building 2 keeps its 1.
        Assert.Equal(3, game.buildings[3].profitMultCard);
        Assert.Equal(1, game.buildings[2].profitMultCard);
        // Once owned, the card also appears in the MyCards list, here as its only entry.
        Assert.Equal("2 : ﺢﻄﺳ", Play.Text("MyCards/MyCardsContent/0/Level"));
        Assert.Equal(1, game.achievments[9].stage);

        // The shop's info shows what the next purchase gives.
        Play.Click("Card1Info");
        // The info looks one level ahead: level 3 has a bonus of 2, so the card shows x4.
        Assert.Equal("3 : ﺢﻄﺳ", Play.Text("CardLevel"));
        Assert.Equal("x4", Play.Text("CardBonus"));
        Assert.Equal("PowerPlant", Play.Text("CardType"));
    }

    [Fact]
    public void ALockedCardSaysSoAndAGoldenCardListsEachTalent()
    {
        GameManager game = Play.Start();
        // The golden card 13 is put in the third slot, which is the slot the GoldenCardInfo button
        // opens.
        game.cardShop.cardHelper3 = game.cardsSource[13];
        Play.Click("CardsPanelButton");
        // Card 0 is unowned, so its info shows level 0 and the locked marker.
        Play.Click("AllCards/AllCardsContent/0/Open");
        Assert.True(Play.Shown("CardInfo"));
        Assert.Equal(game.cardsSource[0].name, Play.Text("CardName"));
        Assert.Equal("0 : ﺢﻄﺳ", Play.Text("CardLevel"));
        Assert.Equal("ﻪﻠﻔﻗ", Play.Text("CardBonusText"));
        Assert.True(Play.Shown("CardLocked"));
        Play.Click("CloseCardInfo");
        Assert.False(Play.Shown("CardInfo"));

        Play.Click("GoldenCardInfo");
        // The golden card lists its two talents one per line, each x.5 and in the same order as
        // the bonus texts, and it is not shown as locked.
        Assert.Equal("x.5\nx.5", Play.Text("CardBonus"));
        Assert.Equal("ﺖﻤﯿﻗ ﺶﻫﺎﻛ\n" + game.buildings[8].name + " ﺎﻘﺗﺭﺍ ﺖﻤﯿﻗ", Play.Text("CardBonusText"));
        Assert.False(Play.Shown("CardLocked"));
    }

    [Fact]
    public void ACardPackGivesFiveCardsRevealedOneAfterAnother()
    {
        GameManager game = Play.Start();
        Play.Click("CardsPanelButton");
        Play.Click("BuyCardPack");
        // A pack costs 250 diamonds.
        Assert.Equal("250 ﺱﺎﻤﻟﺍ", Play.Text("AcceptText"));
        Play.Click("Yes");
        Assert.True(Play.Shown("NotEnoughDiamonds"));
        Assert.Equal("ﺱﺎﻤﻟﺍ 500", Play.Text("DiamondPack"));
        // A refused purchase adds no cards.
        Assert.Equal(0, game.techCardPanelManager.getNumberCards());

        game.diamonds = 300;
        Play.Click("BuyCardPack");
        Play.Click("Yes");
        // 300 − 250 leaves 50 diamonds.
        Assert.Equal(50, game.diamonds);
        Assert.Equal(5, game.techCardPanelManager.getNumberCards());
        Assert.Equal(2, game.achievments[9].stage);
        // idleCards holds the pack's cards waiting to be revealed. The loop checks that each name
        // shows in turn as the previous card is closed.
        List<string> names = game.showNewCard.GetComponent<CardInfo>().idleCards.Select(c => c.card.name).ToList();
        Assert.Equal(5, names.Count);
        foreach (string name in names)
        {
            Assert.True(Play.Shown("NewCardPanel"));
            Assert.Equal(name, Play.Text("NewCardName"));
            Play.Click("CloseNewCard");
            // The wait lets the close finish before the next card is expected on the panel.
            Play.Wait(0.6f);
        }
        Assert.False(Play.Shown("NewCardPanel"));
    }

    [Fact]
    public void TheCardShopRerollsItsOffersOnANewDayOnlyAndKeepsThemOverARestart()
    {
        GameManager game = Play.Start();
        Card golden = game.cardsSource[12];
        game.cardShop.cardHelper1 = golden; // marks the offer
        // A shop time of today means no new offers are due. Both notifications are hidden so that
        // any badge seen later comes from the reroll.
        game.cardShopTime = DateTime.Today;
        game.cardShop.cardShopNotification.SetActive(false);
        game.cardShop.cardNotification.SetActive(false);
        Play.Wait(0.1f);
        Assert.Same(golden, game.cardShop.cardHelper1);
        Assert.False(Play.Shown("CardBadge"));
        Assert.EndsWith(" : ىﺪﻌﺑ ﺩﺎﻬﻨﺸﯿﭘ ﻥﺎﻣﺯ", Play.Text("CardShopTime"));

        // The shop runs with its panel closed; its badge holds the main one until it is pressed.
        game.cardShopTime = DateTime.Now.AddDays(-1);
        Play.Wait(0.1f);
        CardShop shop = game.cardShop;
        // A shop time from yesterday makes the shop reroll its offers and reset its time to today.
        Assert.Equal(DateTime.Today, game.cardShopTime.Date);
        Assert.True(Play.Shown("CardBadge"));
        Play.Click("CardsPanelButton");
        // Opening the card panel leaves the main badge. Pressing CardShop clears the shop badge,
        // and the main badge goes only after the panel is closed and opened again.
        Assert.True(Play.Shown("CardBadge"));
        Play.Click("CardShop");
        Assert.False(Play.Shown("CardShopBadge"));
        Play.Click("CardsPanelButton");
        Play.Click("CardsPanelButton");
        Assert.False(Play.Shown("CardBadge"));
        // After a reroll, the first two offers are distinct non-golden cards, the third is golden,
        // and the first offer's icon is on its buy image.
        Assert.NotEqual(CardType.Golden, shop.cardHelper1.cardType);
        Assert.NotEqual(CardType.Golden, shop.cardHelper2.cardType);
        Assert.NotSame(shop.cardHelper1, shop.cardHelper2);
        Assert.Equal(CardType.Golden, shop.cardHelper3.cardType);
        Assert.Same(shop.cardHelper1.icon, shop.buyNormalCardImage1.sprite);
        int[] offers = { shop.cardHelper1.id, shop.cardHelper2.id, shop.cardHelper3.id };

        // After a reload the three offer ids must match, so the offers are kept rather than
        // rerolled.
        game = Play.Restart();
        shop = game.cardShop;
        Assert.Equal(offers, new[] { shop.cardHelper1.id, shop.cardHelper2.id, shop.cardHelper3.id });
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    [InlineData(2, 1.5)]
    [InlineData(5, 3)]
    public void TheCardBonusIsOneAtLevelOneAndGrowsByAHalfALevel(int level, double bonus)
    {
        // The bonus is 0 at level 0 and otherwise 1 + (level − 1) / 2; for example, level 5 gives
        // 1 + 4 / 2 = 3.
        Assert.Equal(bonus, new Card().GetCardBonus(level));
    }

    [Fact]
    public void ALevelGainSwapsTheOldFactorForTheNewAndCostTalentsDivide()
    {
        GameManager game = Play.Start();
        game.diamonds = 1000;
        Card combo = game.cardsSource[11]; // all profit x1.5, all costs x0.9
        Card golden = game.cardsSource[13]; // all costs x0.5, bank cost x0.5
        game.cardBuyButtonPreesed(game.cardsSource[0]);
        for (int level = 1; level <= 3; level++)
        {
            // Each level swaps in the new bonus instead of stacking. At level 3 the bonus is 2, so
            // building 0 gets 2 × 1.5 × 2 = 6 and the cost factor is 0.9 / 2 = 0.45.
            game.cardBuyButtonPreesed(combo);
            double bonus = combo.GetCardBonus(level);
            Assert.Equal(2 * 1.5 * bonus, game.buildings[0].profitMultCard, 5);
            Assert.Equal(1.5 * bonus, game.buildings[1].profitMultCard, 5);
            Assert.Equal(0.9 / bonus, game.buildings[1].reduceCostCard, 5);
        }
        game.cardBuyButtonPreesed(golden);
        game.cardBuyButtonPreesed(golden);
        // The golden card at level 2 has a bonus of 1.5, so each of its cost talents divides: 0.45
        // × 0.5 / 1.5 = 0.15. Building 8 takes a second 0.5 / 1.5, giving 0.05.
        Assert.Equal(0.45 * 0.5 / 1.5, game.buildings[1].reduceCostCard, 5);
        Assert.Equal(0.45 * 0.5 / 1.5 * 0.5 / 1.5, game.buildings[8].reduceCostCard, 5);
        // Building 0's next cost is 10 × 0.15 = 1.5, written here as 10 × 0.45 / 3.
        Assert.Equal(10 * 0.45 / 3, game.buildings[0].getUpgradeCost(), 4);
        // None of these cards touch the tap factor, so it stays at 1.
        Assert.Equal(1, game.player.profitMultCard);
    }

    [Fact]
    public void ARestartRebuildsTheCardFieldsFromTheLevels()
    {
        GameManager game = Play.Start();
        game.diamonds = 1000;
        // Repeated ids raise one card's level; for example, card 10 ends at level 3 and card 13 at
        // level 2.
        foreach (int id in new[] { 0, 0, 8, 10, 10, 10, 11, 11, 12, 13, 13 })
        {
            game.cardBuyButtonPreesed(game.cardsSource[id]);
        }
        double[] before = CardFields(game);
        // This makes sure the comparison below is not trivially passed by fields that are all
        // still 1.
        Assert.Contains(before, f => f != 1);

        game = Play.Restart();
        double[] after = CardFields(game);
        for (int i = 0; i < before.Length; i++)
        {
            // The fields are rebuilt from card levels on restart, so they are compared to 5
            // decimal places rather than exactly.
            Assert.Equal(before[i], after[i], 5);
        }
    }
}
