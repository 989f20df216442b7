/*
 * Scripts the game through GameHost or Game with "click", "wait" and "set" lines, then checks the
 * premium shop, starter packs, perks and garage through the game's singleton managers and
 * on-screen labels. Each test returns at once when Isolated.Fork reports true, so its body runs
 * only in the forked copy and each test starts from a fresh game. Diamonds are read through
 * Premium, and blueprints through AllBlueprints. StandInBilling answers unpaid unless
 * NextPurchasePaid is set before a buy, and EngineHost.Errors must stay empty at each test's end.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The premium shop, the starter packs, the perks, the garage and its cars.
public class ShopTests
{
    /// <summary>
    /// Returned as a float, so the integer literals in Assert.Equal are compared as floats, for
    /// example 100 against 100f.
    /// </summary>
    static float Premium { get { return PlayerAmountController.Instance.PremiumAmount.GetAmountFloat(); } }

    /// <summary>
    /// Enumerable.Range(1, 6) yields cars 1 to 6, and the garage's own pool is added. A blueprint
    /// counts here whichever car it lands on.
    /// </summary>
    static int AllBlueprints { get { return Enumerable.Range(1, 6).Sum(i => CarManager.Instance.GetBlueprints(i)) + GarageManager.Instance.GrageBlueprints; } }

    // Billing answers unpaid unless the test pays. A paid answer is granted by the game only before PlayFab has
    // logged in (the first seconds of a start); once logged in it goes to receipt validation, which fails.
    [Fact]
    public void PaidPurchasesAreGrantedOnlyBeforeThePlayFabLogin()
    {
        if (Isolated.Fork(this)) return;
        // A GUID in "N" format gives each run its own save folder, which the finally block removes
        // with everything in it.
        string dir = Path.Combine(Path.GetTempPath(), "tapracer-test-" + Guid.NewGuid().ToString("N"));
        GameHost host = new GameHost(dir);
        try
        {
            host.Start(1f);
            foreach (string line in new[] { "click SkipTutorial", "click PremiumShopButton", "wait 0.5", "click Buy", "wait 0.5" }) host.Do(line);
            // The unpaid answer grants nothing, so the starting 100 diamonds stay.
            Assert.Equal(100, Premium);
            // The flag is set again before every paid purchase in these tests.
            StandInBilling.NextPurchasePaid = true;
            host.Do("click Buy#2");
            host.Do("wait 0.5");
            Assert.False(PlayFabAuthentication.LoggedIn);
            // The second offer added 500 (100 + 500 = 600), and the cash label shows the same
            // total.
            Assert.Equal(600, Premium);
            Assert.Equal("<sprite=2>  600", GameHost.LabelText(GameHost.Find("cash/localize")));

            // The car pack: diamonds, three cash cases, and car 3 unlocked and driven.
            StandInBilling.NextPurchasePaid = true;
            // Buying by product id skips the shop window; the pack adds 200 diamonds (600 to 800).
            IAPManager.instance.BuyProduct("starter_car_1");
            host.Do("wait 0.5");
            Assert.Equal(800, Premium);
            Assert.Equal(3, PerkManager.Instance.GetCount(PerkType.Soft));
            Assert.Equal(3, CarManager.Instance.GetCurrentCarID());
            Assert.True(StarterPackManager.StarterPackBuyed("starter_car_1"));

            // Four more seconds let the PlayFab login finish, which the next assert checks.
            host.Do("wait 4");
            Assert.True(PlayFabAuthentication.LoggedIn);
            StandInBilling.NextPurchasePaid = true;
            host.Do("click Buy");
            host.Do("wait 1");
            // After login the paid answer goes to validation and fails: diamonds stay at 800 and
            // the bought flag stays unset.
            Assert.Equal(800, Premium);
            Assert.False(PlayerPrefsController.GetBool("diamonds_1_bougth", false));
            Assert.Empty(EngineHost.Errors);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void CarPackIsOfferedAMinuteIntoTheNextSessionWithItsCountdown()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // The nickname popup comes 30 s after the tutorial and stops the clock until it is answered.
            game.Do("wait 33", "click CloseNicknamePopup", "wait 3", "click AcceptNickname", "wait 3", "click EndNicknameTutorial", "wait 61");
            // In the first session no car pack appears, even after 61 seconds.
            Assert.Null(game.Label("carStarterPackWindowController/title"));
            // Restart begins the next session on the same save.
            game.Restart();
            game.Do("click Close", "wait 61");
            Assert.Equal("Car pack", game.Label("carStarterPackWindowController/title"));
            Assert.Equal("Coupe", game.Label("carNameText"));
            // Only the "00:59:" prefix is checked, so the remaining seconds may vary.
            Assert.StartsWith("00:59:", game.Label("carStarterPackWindowController/timeText"));
            Assert.Equal("0.99 USD", game.Label("carStarterPackWindowController/priceText"));

            // This Buy is unpaid, so diamonds stay at 100. Closing the window leaves the pack's
            // countdown on starterPackButton, which reopens it.
            game.Do("click Buy", "wait 1", "click PackClose", "wait 1");
            Assert.Equal("<sprite=2>100", game.Label("premiumMoney/localize"));
            Assert.Null(game.Label("carStarterPackWindowController/title"));
            Assert.StartsWith("00:59:", game.Label("starterPackButton/timeText"));
            game.Do("click starterPackButton", "wait 1");
            Assert.Equal("Car pack", game.Label("carStarterPackWindowController/title"));
        }
    }

    [Fact]
    public void DoublePackOfferedAfterTheFirstAscendIsNotGrantedByEitherBuyButton()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // Adds 50 stages so that an ascend is possible.
            GameController.Instance.DebugAddStage(50);
            // The daily window opens with the new scene; a pack is not shown while it is open.
            game.Do("click SkillsMenuButton", "click AscendReset", "click Ascend", "click AscendActions", "wait 0.5", "click Close", "wait 2");
            Assert.Equal("Double pack", game.Label("doubleStarterPackController/title"));
            Assert.Equal("Box coins", game.Label("mixedCollectStarterPackWindowController1/bonuses1/labelText"));
            Assert.Equal("Ascend points", game.Label("ascendMixedStarterPackWindowController2/bonuses1/labelText"));

            StandInBilling.NextPurchasePaid = true;
            // Both buttons are tried with the paid flag set once. Premium stays 100, the pack is
            // not marked bought and its window stays open.
            game.Do("click BuyUp", "wait 1", "click BuyDown", "wait 1");
            Assert.Equal(100, Premium);
            Assert.False(StarterPackManager.StarterPackBuyed("mixed_collect_1"));
            Assert.Equal("Double pack", game.Label("doubleStarterPackController/title"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void CashCaseIsBoughtForDiamondsThenUsedForCash()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // Buying and confirming costs 20 diamonds (100 to 80).
            game.Do("click PremiumShopButton", "wait 1", "click ButtonAction", "click YesButtonAction", "wait 1");
            Assert.Equal(80, Premium);
            Assert.Equal("1 left", game.Label("price/localize"));
            Assert.Equal("Use", game.Label("ButtonAction/buttonName"));

            // 100 cash cases of the current opponent's reward (5).
            game.Do("click ButtonAction", "wait 1");
            Assert.Equal("500", PlayerAmountController.Instance.SoftAmount.GetAmount());
            Assert.Equal(0, PerkManager.Instance.GetCount(PerkType.Soft));
            // Using the only case drops the count to 0, and the button reverts to Buy.
            Assert.Equal("Buy", game.Label("ButtonAction/buttonName"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void BlueprintPerksGiveRandomBlueprintsUntilTooFewDiamondsOpenTheDiamondPacks()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // Taken first because the starting blueprint counts are not fixed by this test.
            int before = AllBlueprints;
            game.Do("click PremiumShopButton", "wait 1");
            // Each perk's blueprints pop up, also when it is used just after the last pop-up of the one before.
            for (int i = 0; i < 3; i++)
            {
                // Each round buys, confirms and uses the second perk. The pop-up is checked before
                // the 6-second wait lets it finish.
                game.Do("click ButtonAction#2", "click YesButtonAction", "wait 1", "click ButtonAction#2", "wait 1");
                Assert.Contains("blueprintNameDisplay", game.Screen);
                game.Do("wait 6");
            }
            // Three perks gave 9 blueprints, and cost 90 of the 100 diamonds, leaving 10.
            Assert.Equal(before + 9, AllBlueprints);
            Assert.Equal(10, Premium);

            // With only 10 diamonds left, no confirmation opens; the diamond packs are offered
            // instead.
            game.Do("click ButtonAction#2", "wait 1");
            Assert.Equal(10, Premium);
            Assert.DoesNotContain("YesButtonAction", game.Screen);
            Assert.Equal("Pile of diamonds", game.Label("iapSmall/iapName"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void GarageBrowsesEveryCarWithItsBonusesAndLock()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            game.Do("click ShowGarage", "wait 1");
            // The garage opens on the current car, car 1 of 6.
            Assert.Equal("1/6", game.Label("countText"));
            Assert.Equal("Current car", game.Label("changeCarText"));
            Assert.Equal("Garage level 1", game.Label("garageTitle"));

            game.Do("click NextCar");
            Assert.Equal("Roadster", game.Label("carName"));
            Assert.Equal("150% (+0%)", game.Label("carBonuses1/bonusValue"));
            Assert.Equal("Skill duration", game.Label("carBonuses3/bonusLabel"));
            Assert.Equal("Blueprints 0/20", game.Label("blueprintsText"));
            // Car 2 starts with 0 of its 20 blueprints, so its locker shows.
            Assert.True(GUIController.instance.garage.lockerController.locker.activeSelf);

            // From car 2, stepping back twice goes 2, then 1, then wraps to 6.
            game.Do("click BeforeCar", "click BeforeCar");
            Assert.Equal("6/6", game.Label("countText"));
            Assert.Equal("Supercar", game.Label("carName"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void MissingBlueprintsAreBoughtThenTheCarUnlocksAndADearerCarIsRefused()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // The 20 missing blueprints for car 2 take all 100 diamonds, but the car stays locked
            // until the next tap.
            game.Do("click ShowGarage", "wait 1", "click NextCar", "click buyBlueprintButton", "wait 1", "click YesButtonAction", "wait 1");
            Assert.Equal(0, Premium);
            Assert.Equal(20, CarManager.Instance.GetBlueprints(2));
            Assert.False(CarManager.Instance.IsCarUnlock(2));

            // With all 20 blueprints, the same button unlocks the car and the blueprint counter
            // disappears.
            game.Do("click buyBlueprintButton", "wait 3");
            Assert.True(CarManager.Instance.IsCarUnlock(2));
            Assert.Null(game.Label("blueprintsText"));
            Assert.Equal("Drive this car", game.Label("changeCarText"));

            // Car 3 costs more than the 0 diamonds left, so a diamond pack is offered and no
            // blueprints are added.
            game.Do("click NextCar", "click buyBlueprintButton", "wait 1");
            Assert.DoesNotContain("YesButtonAction", game.Screen);
            Assert.Equal("Box of diamonds", game.Label("iapSmall/iapName"));
            Assert.Equal(0, CarManager.Instance.GetBlueprints(3));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void ChangingToAnUnlockedCarSpendsAKeyAndAppliesItsBonus()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // Car 2 is unlocked through the managers, skipping the garage purchase, and one
            // CarChange perk is added for the switch.
            CarManager.Instance.AddBlueprints(2, 20);
            CarManager.Instance.UnlockCar(2);
            PerkManager.Instance.Add(PerkType.CarChange);
            // Tap damage with car 1 is the baseline, 1.
            Assert.Equal("1", PlayerGearScoreController.GetTapDamage().GetAmount());

            game.Do("click ShowGarage", "wait 1", "click NextCar", "click changeCarButton", "wait 1", "click YesButtonAction", "wait 1");
            Assert.Equal(2, CarManager.Instance.GetCurrentCarID());
            Assert.Equal("Current car", game.Label("changeCarText"));
            // The switch consumed the single CarChange perk.
            Assert.Equal(0, PerkManager.Instance.GetCount(PerkType.CarChange));
            Assert.Equal(1.5f, CarManager.Instance.GetBonus(CarBonusType.Performance));
            // Car 2's Performance bonus of 1.5 scales tap damage: 1 × 1.5 = 1.5.
            Assert.Equal("1.5", PlayerGearScoreController.GetTapDamage().GetAmount());

            // A locked car can't be chosen: no confirmation opens.
            game.Do("click NextCar", "click changeCarButton", "wait 1");
            Assert.DoesNotContain("YesButtonAction", game.Screen);
            // The current car stays 2.
            Assert.Equal(2, CarManager.Instance.GetCurrentCarID());
            Assert.Empty(EngineHost.Errors);
        }
    }
}
