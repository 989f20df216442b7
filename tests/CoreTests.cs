/*
 * Checks the layers the game runs on: the frame clock behind coroutine waits, saving and reloading
 * prefs, JSON round trips, the content tables and localized labels. Most tests fork into a fresh
 * load context and start a game, while the ad counter test needs none.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using MIVEFEN.Ads.Internal;
using MIVEFEN.LitJson;
using MIVEFEN.Localization;
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What every job rests on: the frame clock, saving, the JSON mapper, the content tables and the texts.
public class CoreTests
{
    [Fact]
    public void GameCoroutineWaitsOnTheFrameClock()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            BlockRaycaster block = Object.FindObjectOfType<BlockRaycaster>();
            // Blocked for 1 s: it is still blocked after 0.5 s of frames and free again after 1.1
            // s.
            block.Block(1f);
            game.Do("wait 0.5");
            Assert.False(block.raycaster.enabled);
            game.Do("wait 0.6");
            Assert.True(block.raycaster.enabled);
        }
    }

    [Fact]
    public void SavedValuesComeBackAfterInit()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            PlayerPrefsController.SetInt("TestCount", 42);
            PlayerPrefsController.SetString("TestName", "Ann");
            PlayerPrefsController.SaveAll();
            // The 7 is set after SaveAll and never saved, so Init must load the saved 42 over it.
            PlayerPrefsController.SetInt("TestCount", 7);
            PlayerPrefsController.Init();

            Assert.Equal(42, PlayerPrefsController.GetInt("TestCount"));
            Assert.Equal("Ann", PlayerPrefsController.GetString("TestName"));
            // The ints travel as one encrypted dictionary, read back as the conflict popups read it.
            string encrypted = PlayerPrefsManager.Get(PlayerPrefsController.EncryptedIntKey);
            Assert.DoesNotContain("TestCount", encrypted);
            // Decrypting with IntKey and mapping the JSON gives a dictionary of every saved int.
            Dictionary<string, int> ints = JsonMapper.ToObject<Dictionary<string, int>>(ObscuredPrefs.DecryptStringValue(PlayerPrefsController.IntKey, encrypted));
            Assert.Equal(42, ints["TestCount"]);
        }
    }

    [Fact]
    public void RaceProgressResumesOnTheNextStart()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // Ten taps and a second's wait beat the first opponent and move the stage to 2/20. The
            // 5 soft cash is that opponent's reward, as the tables test shows, and both must
            // survive Restart.
            for (int i = 0; i < 10; i++) game.Do("tap");
            game.Do("wait 1");
            Assert.Equal("2/20", game.Label("enemyInStage"));
            game.Restart();
            Assert.Equal("2/20", game.Label("enemyInStage"));
            Assert.Equal("<sprite=0>5", game.Label("softMoney/localize"));
        }
    }

    [Fact]
    public void AdCounterStatusRoundTripsItsPrivateCounters()
    {
        AdCounterStatus status = new AdCounterStatus();
        status.SetCounterValue("interstitials", 3);
        status.EnsureCounterCreated("session_videos", true);
        AdCounterStatus loaded = AdCounterStatus.FromJson(status.ToJson());
        Assert.Equal(3, loaded.GetCounterValue("interstitials"));
        Assert.True(loaded.CounterExists("session_videos"));
        // The reloaded status must still know the counter created with true, and cut-off JSON must
        // throw rather than yield a partial status.
        Assert.False(loaded.CounterExistsOrCanBeCreated("session_videos", false));
        Assert.Throws<JsonException>(() => AdCounterStatus.FromJson("{\"counters\":{\"a\":"));
    }

    [Fact]
    public void TablesGiveTheUpgradeCostsAndTheOpponentReward()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            BigNumber lv1 = BasicUpgradeParametersManager.GetBasicUpgradeParameterByLv(BasicUpgradeType.Engine, 1).totalCost;
            BigNumber lv3 = BasicUpgradeParametersManager.GetBasicUpgradeParameterByLv(BasicUpgradeType.Engine, 3).totalCost;
            // Engine levels 1 and 3 differ by 200 in total cost; the first opponent pays 5, and a
            // single opponent is loaded.
            Assert.Equal(200d, (lv3 - lv1).GetValue());
            Assert.Equal(5d, GameManager.RewardForOpponent(StagesManager.LoadCurrentOpponent()).GetValue());
            Assert.Single(OpponentsController.Instance.opponents);
        }
    }

    [Fact]
    public void LabelShowsTheEnglishTextOfItsKey()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            LocalizedLabel label = Object.FindObjectOfType<LocalizedLabel>();
            label.Refresh("loader_var1_1");
            Assert.Equal("Tap to speed up your car and overtake your rivals.", label.GetComponent<Text>().text);
            // A key with no text shows #ARGH instead of leaving the label blank.
            label.Refresh("no_such_key");
            Assert.Equal("#ARGH", label.GetComponent<Text>().text);
        }
    }
}
