using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The race loop: taps, the idle race, the boss and farming, offline earnings, leaving and coming back.
public class RaceTests
{
    // A player who has already chosen a nickname, so its popup does not stop a long race.
    static Game Racer()
    {
        Game game = new Game();
        PlayerPrefsController.SetBool("NicknameFinish", true);
        return game;
    }

    // Buys the steering wheel up to that level (PR = level) through the game's own purchase, with cash given for it.
    static void BuyPerformance(int cash, int level)
    {
        PlayerAmountController.Instance.SoftAmount += cash;
        BasicUpgradeParametersManager.BuyUpgrade(BasicUpgradeParametersManager.GetBasicUpgradeParameterByLv(BasicUpgradeType.SteeringWheel, level));
    }

    // Leaves the app for that many seconds.
    static void Away(Game game, int seconds)
    {
        game.Do("pause", "wait " + seconds, "resume");
    }

    static double Soft { get { return PlayerAmountController.Instance.SoftAmount.GetValue(); } }

    [Fact]
    public void TapDamagesTheOpponentAndANitroRollDoublesIt()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            UnityEngine.Random.InitState(0);   // the nitro roll (5% chance) misses
            game.Do("tap");
            Assert.Equal("9 HP", game.Label("hpDisplay"));
            Assert.Equal("+1", game.Label("textTM"));
            Assert.Equal(1, PlayerDataController.TapCount);

            UnityEngine.Random.InitState(35);   // the roll is 1.1: nitro, twice the damage
            game.Do("tap");
            Assert.Equal("7 HP", game.Label("hpDisplay"));
            Assert.Contains("textTM: NITRO +2", game.Screen);
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void TwoPressesWithinFiveMillisecondsCountAsOneTap()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            UnityEngine.Random.InitState(0);
            game.Do("tap 2");
            Assert.Equal(1, PlayerDataController.TapCount);
            Assert.Equal("9 HP", game.Label("hpDisplay"));
            game.Do("tap");   // a frame (33 ms) later
            Assert.Equal(2, PlayerDataController.TapCount);
        }
    }

    [Fact]
    public void PassiveDamageBeatsOpponentsAndPaysTheirReward()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = Racer())
        {
            // Ten taps beat an opponent of 10 HP worth 5 (10 for a gold one); two pay the first steering wheel level.
            game.Do(Enumerable.Repeat("tap", 10).Concat(new[] { "wait 0.6" }).Concat(Enumerable.Repeat("tap", 10)).ToArray());
            BuyPerformance(0, 1);
            double soft = Soft;

            game.Do("wait 12");   // PR 1: the third opponent falls after 10 s
            Assert.Equal("4/20", game.Label("enemyInStage"));
            Assert.InRange(Soft - soft, 5, 10);
            Assert.Equal("<sprite=0>" + Soft, game.Label("softMoney/localize"));
            Assert.Equal(3, PlayerDataController.DefeatedOpponents);
            Assert.Equal(4, PlayerPrefsController.GetInt("CurrentOpponentID"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void ABossLostOnTimeTurnsToFarmingAndItsButtonRacesItAgain()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = Racer())
        {
            BuyPerformance(60, 3);   // PR 3: 19 opponents of 10 HP, then a boss of 100 HP with 30 s
            game.Do("wait 110");
            Assert.Equal(GameModeEnum.Farming, GameManager.gameModeEnum);
            Assert.Equal("19/20", game.Label("enemyInStage"));
            Assert.Contains("bossBattleButton", game.Screen);
            Assert.DoesNotContain("quitBossBattleButton", game.Screen);

            game.Do("click bossBattleButton");
            Assert.Equal("20/20", game.Label("enemyInStage"));
            game.Do("click quitBossBattleButton");
            Assert.Equal("19/20", game.Label("enemyInStage"));
            Assert.Equal(GameModeEnum.Farming, GameManager.gameModeEnum);

            BuyPerformance(490, 10);   // PR 10: the boss falls in 10 s
            double soft = Soft;
            game.Do("click bossBattleButton", "wait 11");
            Assert.Equal(GameModeEnum.Normal, GameManager.gameModeEnum);
            Assert.Equal(2, StagesDataController.LoadCurrentStageNumber());
            Assert.Equal("1/20", game.Label("enemyInStage"));
            Assert.Equal(soft + 50, Soft);
            Assert.Equal(11d, PlayerAmountController.Instance.CollectAmount.GetValue());
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void TenMinutesAwayOrMoreArePaidOnReturnAndTheVideoDoublesThem()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = Racer())
        {
            BuyPerformance(10, 1);   // PR 1: an opponent worth 5 every 10 s
            Away(game, 590);
            Assert.DoesNotContain("adOffPopup", game.Screen);

            string opponent = game.Label("enemyInStage");
            double soft = Soft;
            Away(game, 3600);   // no race runs while away
            Assert.Equal(opponent, game.Label("enemyInStage"));
            Assert.Equal(soft, Soft);
            Assert.Equal("+1.8K", game.Label("rewardText/localize"));
            game.Do("click Collect");
            Assert.Equal(soft + 1800, Soft);
            Assert.DoesNotContain("adOffPopup", game.Screen);

            Away(game, 3600);
            game.Do("click ShowAd");
            Assert.Equal(soft + 1800 + 3600, Soft);
            Assert.Equal(13d, PlayerAmountController.Instance.CollectAmount.GetValue());
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void LeavingSchedulesTheRemindersAndTheNextStartResumesTheRace()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = Racer())
        {
            BuyPerformance(10, 1);
            game.Do("wait 5", "pause");
            // The reminders quote what 6 h and a day away would pay: the opponent on the road, worth 5, every 10 s.
            var sixHours = NotificationManager.Instance.Scheduled.Single(n => n.Title == "Your car earned 10.8K");
            Assert.Equal("Come back and collect 10.8K cash.", sixHours.Content);
            Assert.InRange((sixHours.TimeToFire - DateTime.Now).TotalHours, 5.9, 6);
            Assert.Contains(NotificationManager.Instance.Scheduled, n => n.Title == "Your car earned 43.2K");
            Assert.Contains(NotificationManager.Instance.Scheduled, n => n.Title == "Daily reward");
            game.Do("resume");
            Assert.Empty(NotificationManager.Instance.Scheduled);

            game.Do("wait 7");   // the first opponent falls
            game.Restart();
            Assert.Equal("2/20", game.Label("enemyInStage"));
            Assert.Equal("<sprite=0>5", game.Label("softMoney/localize"));
        }
    }

    [Fact]
    public void LeavingBetweenTwoOpponentsStillSchedulesTheReminders()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            game.Do(Enumerable.Repeat("tap", 10).ToArray());   // the next opponent comes 0.5 s later
            game.Do("pause");
            Assert.Contains(NotificationManager.Instance.Scheduled, n => n.Title.StartsWith("Your car earned"));
            game.Do("resume", "quit");
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void TheLastStagesBossSavedAsNextIsStillThereAfterARestart()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = Racer())
        {
            StagesManager.Reset(55, 20);   // opponent 1100, the last one of the last stage
            game.Restart();
            Assert.Contains("bossBattleButton", game.Screen);
        }
    }
}
