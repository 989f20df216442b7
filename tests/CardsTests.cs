/*
 * Drives the card screens through the host's typed lines: buying and revealing boxes paid in
 * collect currency, the album's rarity tabs and badges, card upgrades and the exchange. Each test
 * forks into a fresh load context and starts its own game. Cards can be added straight through
 * CardManager before a screen opens, and the player starts with 10 collect.
 */
using UnityEngine;
using Xunit;

public class CardsTests
{
    // Presses the box's action button until the last stack is shown and the box closes.
    static void RevealAll(Game game)
    {
        // The cap of 50 presses, each followed by a 0.6 s wait, ends the loop even if
        // cardPackExist never turns false.
        for (int i = 0; i < 50 && CardBoxController.cardPackExist; i++) game.Do("click actionButton", "wait 0.6");
    }

    static void AddCards(CardType type, int id, int count)
    {
        for (int i = 0; i < count; i++) CardManager.Instance.AddCard(type, id);
        CardManager.Instance.Refresh(true);
    }

    [Fact]
    public void AnIronBoxBoughtForCollectRevealsItsFiveCardsIntoTheAlbum()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            game.Do("click CardsMenuButton", "wait 1", "click ironButton");
            // The confirmation prices the iron box at 10 collect, the whole starting balance, so
            // the purchase leaves 0.
            Assert.Contains("buyBoxPopup/text/localize: Open the Iron box for <sprite=1>10?", game.Screen);
            game.Do("click BuyBox", "click YesButtonAction", "wait 1.5", "click actionButton", "wait 0.6");
            Assert.Matches(@"^\d/5$", game.Label("cardsCounter"));
            Assert.NotNull(game.Label("cardPrefab(Clone)/cardNameText"));
            RevealAll(game);

            // Once the last stack is shown the counter label is gone, the balance is 10 − 10 = 0
            // and the album holds the five cards.
            Assert.Null(game.Label("cardsCounter"));
            Assert.Equal(0, (double)PlayerAmountController.Instance.CollectAmount);
            Assert.Equal("<sprite=1> 0", game.Label("collectText/localize"));
            Assert.Equal(5, CardManager.Instance.GetAllCardsCount());
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void NoBoxOpensWhenThePlayerCannotAffordItOrBacksOutOfTheConfirmation()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // The steel box costs more than the starting 10 collect, so BuyBox opens no
            // confirmation.
            game.Do("click CardsMenuButton", "wait 1", "click steelButton", "click BuyBox");
            Assert.DoesNotContain("YesButtonAction", game.Screen);

            // The iron box is affordable, but backing out of its confirmation keeps the menu open,
            // the balance at 10 and the album empty.
            game.Do("click ironButton", "click BuyBox", "back");
            Assert.DoesNotContain("YesButtonAction", game.Screen);
            Assert.True(MenuPanel.instance.isShow);
            Assert.Equal(10, (double)PlayerAmountController.Instance.CollectAmount);
            Assert.Equal(0, CardManager.Instance.GetAllCardsCount());
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void ASkippedDiamondBoxStillKeepsItsFortyCardsAndTheirGuarantees()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            PlayerAmountController.Instance.CollectAmount = new BigNumber(100);
            // The diamond box is skipped right after its first reveal; the balance falling from
            // 100 to 0 gives its price.
            game.Do("click CardsMenuButton", "wait 1", "click diamondButton", "click BuyBox", "click YesButtonAction", "wait 1.5", "click actionButton", "wait 0.6", "click skipButton", "wait 1");

            Assert.False(CardBoxController.cardPackExist);
            Assert.DoesNotContain("boxPrefab", game.Screen);
            Assert.Equal(40, CardManager.Instance.GetAllCardsCount());
            // Skipping still delivers all forty cards, with a legendary among the ones just added.
            Assert.Contains(GameController.Instance.addedCards, c => c.type == CardType.Legendary);
            Assert.Equal(0, (double)PlayerAmountController.Instance.CollectAmount);
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void TheAlbumListsOwnedCardsPerRarityWithUniqueCountAndUpgradeBadges()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            AddCards(CardType.Normal, 0, 3);
            AddCards(CardType.Epic, 1, 1);
            AddCards(CardType.Legendary, 0, 1);
            game.Do("click CardsMenuButton", "wait 1", "click AlbumButton", "wait 1");
            CardAlbumController album = GameController.Instance.cardAlbum;

            // Three copies of one common, one epic and one legendary make three distinct cards,
            // hence 3/76.
            Assert.Equal("3/76", game.Label("cardsCount"));
            Assert.Equal("1", game.Label("commonAlbum/cardPrefab(Clone)/levelText"));
            // Three copies at level 1 read 2/2: the two spare copies against the two the next
            // level needs. That lights the common badge, while the epic card, with one copy, has
            // none.
            Assert.Equal("2/2", game.Label("commonAlbum/cardPrefab(Clone)/quantityData"));
            Assert.True(album.commonNotification.activeSelf);
            Assert.False(album.epicNotification.activeSelf);
            // Only the chosen rarity is on screen: epic labels appear with ShowEpic, and the
            // common ones vanish.
            Assert.Null(game.Label("epicAlbum/cardPrefab(Clone)/levelText"));

            game.Do("click ShowEpic");
            Assert.Equal("1", game.Label("epicAlbum/cardPrefab(Clone)/levelText"));
            Assert.Null(game.Label("commonAlbum/cardPrefab(Clone)/levelText"));
            game.Do("click ShowLegendary");
            Assert.Equal("+1", game.Label("legendaryAlbum/cardPrefab(Clone)/performanceData"));
            game.Do("click AlbumClose");
            Assert.Null(game.Label("cardsCount"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void CardUpgradesNeedEnoughCopiesAndTheirBonusesApplyToPartPerformanceAndCost()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            PlayerAmountController.Instance.SoftAmount = new BigNumber(1000);
            AddCards(CardType.Rare, 0, 1);
            game.Do("click BasicUpgradesButton", "wait 1", "click BuyUpgrade#2", "wait 1");
            Assert.Equal(1, BasicUpgradeParametersManager.GetUpgradeLv(BasicUpgradeType.SteeringWheel));
            // Steering wheel level 1 costs 10 less the rare card's 1%, which is 9.9, so 1000
            // leaves 990.1.
            Assert.Equal(990.1, (double)PlayerAmountController.Instance.SoftAmount, 3);
            AddCards(CardType.Normal, 0, 2);
            AddCards(CardType.Normal, 1, 1);
            BigNumber before = BasicUpgradeParametersManager.GetTotalGearScoreFromUpgrades();
            game.Do("click CardsMenuButton", "wait 1", "click AlbumButton", "wait 1");

            // Two copies of common card 0 are one short, so the press is refused; a third copy
            // lets it reach level 2 at +20%.
            Assert.Equal("UpgradeCard#1 can't be pressed now", game.Do("click UpgradeCard#1"));
            AddCards(CardType.Normal, 0, 1);
            game.Do("click UpgradeCard#1");
            Assert.Equal(2, CardManager.Instance.GetLevel(CardType.Normal, 0));
            Assert.Equal("2", game.Label("commonAlbum/cardPrefab(Clone)/levelText"));
            Assert.Equal("+20%", game.Label("commonAlbum/cardPrefab(Clone)/performanceData"));
            // Common card 1 has one copy, so it stays at level 1, while card 0's upgrade raised
            // the part gear score.
            Assert.Equal("UpgradeCard#2 can't be pressed now", game.Do("click UpgradeCard#2"));
            Assert.Equal(1, CardManager.Instance.GetLevel(CardType.Normal, 1));
            Assert.True(BasicUpgradeParametersManager.GetTotalGearScoreFromUpgrades() > before);
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void ExchangeSellsOnlyCopiesAboveTheLevelForCollect()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            AddCards(CardType.Normal, 0, 5);
            game.Do("click CardsMenuButton", "wait 1", "click AlbumButton", "wait 1", "click Exchange#1");
            // Five copies at level 1 allow selling four, with one copy staying for the level.
            Assert.Equal("4", game.Label("exchangeController/maxCards"));

            game.Do("click Sub", "click Add", "click Add", "click Add", "click Add", "click Add");
            // Five presses of Add after Sub stop at the maximum, leaving the slider at 4.
            Assert.Equal(4, (int)GameController.Instance.cardAlbum.exchangeController.slider.value);
            game.Do("set slider 2");
            Assert.Equal("Cards: 2\nPrice: 2 <sprite=1>", game.Label("countCards/localize"));
            game.Do("click SellCards");

            // Two cards fetch 2 collect, so the balance goes from 10 to 12 and three copies remain
            // at level 1, still reading 2/2.
            Assert.Equal(12, (double)PlayerAmountController.Instance.CollectAmount);
            Assert.Equal(3, CardManager.Instance.GetCardsCount(CardType.Normal, 0));
            Assert.Equal(1, CardManager.Instance.GetLevel(CardType.Normal, 0));
            Assert.Equal("2/2", game.Label("commonAlbum/cardPrefab(Clone)/quantityData"));
            Assert.Empty(EngineHost.Errors);
        }
    }
}
