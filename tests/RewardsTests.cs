/*
 * Drives the reward flows through the scripted Game driver and checks labels, saved prefs and
 * formatted currency amounts. Each test builds a game whose nickname popup is already done, then
 * feeds it click, tap and wait lines through Play, which fails at the first line the game refuses.
 * Several tests write prefs such as LastDaily, LastDailyTime, Session or adsToWatch first, then
 * call Init or Restart so the game reads them back. Others overwrite live state, such as the ad
 * reward or the tap count, to reach a case without playing up to it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The daily reward, the trophy and its video, the double-cash video, achievements and the league view.
public class RewardsTests
{
    /// <summary>
    /// GetAmount gives the display text, not the number, so assertions compare strings such as "50"
    /// or "105".
    /// </summary>
    static string Soft { get { return PlayerAmountController.Instance.SoftAmount.GetAmount(); } }
    static string Premium { get { return PlayerAmountController.Instance.PremiumAmount.GetAmount(); } }

    static Game NewGame()
    {
        Game game = new Game();
        // The nickname popup would stop the clock partway through.
        PlayerPrefsController.SetBool("NicknameFinish", true);
        return game;
    }

    // The player's lines, each done without a complaint or an error.
    static void Play(Game game, params string[] lines)
    {
        // Do answers with an empty string when the line is accepted. Any other reply, such as
        // "collectAllButton can't be pressed now", fails here and shows that text, so callers that
        // expect a refusal call game.Do directly.
        foreach (string line in lines) Assert.Equal("", game.Do(line));
    }

    static void Taps(Game game, int count)
    {
        // One Play per tap, so each tap is checked on its own and every tap counts toward the tap
        // achievement below.
        for (int i = 0; i < count; i++) Play(game, "tap");
    }

    [Fact]
    public void DailyRewardPaysTodaysRowOnce()
    {
        // When Fork returns true the test ends here. The body runs only in the call where it
        // returns false.
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            Play(game, "click dailyButton");
            Assert.Contains("list1/dayText: Day 1", game.Screen);
            Assert.Equal("50 cash", game.Label("dailyText"));

            // The one-second wait lets the claim land. LastDaily then holds 1, the row just paid,
            // and the button leaves the screen.
            Play(game, "click CollectDaily", "wait 1");
            Assert.Equal("50", Soft);
            Assert.Equal(1, PlayerPrefsController.GetInt("LastDaily", 0));
            Assert.DoesNotContain("dailyButton", game.Screen);

            // A second claim the same day: the window no longer opens and the manager refuses.
            GUIController.instance.ShowDaily(true);
            // ShowDaily and CollectDaily are called directly because the button is gone. The
            // asserts show both refuse on their own: the window stays shut and cash stays at 50.
            DailyManager.Instance.CollectDaily();
            Play(game, "wait 1");
            Assert.False(GUIController.instance.daily.gameObject.activeSelf);
            Assert.Equal("50", Soft);
            Assert.Empty(EngineHost.Errors);

            // The day turns while the game runs: the window heads with day 2's reward.
            PlayerPrefsController.SetString("LastDailyTime", PlayfabManager.Instance.ServerTime.AddDays(-2).ToString());
            // Moving the saved claim time two days back against ServerTime makes the day check
            // pass without waiting. The window then offers the next row, day 2 at 10 diamonds.
            GUIController.instance.ShowDaily(true);
            Assert.Equal("10 diamonds", game.Label("dailyText"));
            Play(game, "click CollectDaily", "wait 1");

            // Nor on the next start.
            game.Restart();
            Assert.DoesNotContain("dailyButton", game.Screen);
            // Label returns null for a label that is not on screen, so the window did not open on
            // the restart.
            Assert.Null(game.Label("dailyText"));
        }
    }

    [Fact]
    public void AfterDayTwentyTheCalendarStartsAgainAtDayOne()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            // LastDaily at 19 makes day 20 the next row, and Init reloads it. The clicks after the
            // claim go through the windows that day 20's reward opens.
            PlayerPrefsController.SetInt("LastDaily", 19);
            DailyManager.Instance.Init();
            Play(game, "click dailyButton", "click CollectDaily", "wait 1.5", "click actionButton", "wait 0.6", "click skipButton", "wait 1");

            // The same two-day shift. After row 20 the calendar wraps, so the row is day 1 with 50
            // cash and LastDaily goes back to 1.
            PlayerPrefsController.SetString("LastDailyTime", PlayfabManager.Instance.ServerTime.AddDays(-2).ToString());
            GUIController.instance.ShowDaily(true);
            Assert.Equal("50 cash", game.Label("dailyText"));
            Play(game, "click CollectDaily", "wait 1");
            Assert.Equal("50", Soft);
            Assert.Equal(1, PlayerPrefsController.GetInt("LastDaily", 0));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void TrophyTapOpensTheVideoPopupWhoseVideoPaysItsReward()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            // Waits one second at a time, up to 70, and stops as soon as the trophy is active. If
            // it never appears, the click below fails in Play.
            for (int i = 0; i < 70 && !Trophy.instance.activated; i++) Play(game, "wait 1");
            Play(game, "click Trophy");
            Assert.Equal(1, PlayerDataController.TrophyCount);
            Assert.Equal("0/5", game.Label("progressBarText"));
            Assert.Equal("50", game.Label("rewardText/localize"));

            // The reward lands within the click itself: cash is read with no wait, and the popup
            // is already closed.
            Play(game, "click ShowAd");
            Assert.Equal("50", Soft);
            Assert.Equal("+50 cash", game.Label("trophyRewardText"));
            Assert.False(GUIController.instance.adPopup.gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefsController.GetInt("RewardedAdCount", 0));
            Assert.Empty(EngineHost.Errors);

            // A video that wins the x2 cash starts its timer at once.
            Play(game, "click ShowAdPopup");
            // Overwriting currentReward after the popup has opened forces the x2 cash reward in
            // place of the one the popup chose. The 0.1 s wait lets the timer text refresh, so it
            // reads just under two hours.
            AdRewardController.Instance.currentReward = AdRewardController.Instance.CashMutiplerReward();
            Play(game, "click ShowAd", "wait 0.1");
            Assert.StartsWith("x2 cash: 01:59:", game.Label("timeLeft"));
            Assert.True(GameController.Instance.BonuCashIsActive);
        }
    }

    [Fact]
    public void EveryFifthTrophyVideoAlsoGivesABlueprint()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            int blueprints = 0;
            CarManager.BlueprintAddedEvent += () => blueprints++;
            // Four trophy videos, then the popup is opened once more only to read the bar: 4 of 5
            // and no blueprint.
            for (int i = 0; i < 4; i++) Play(game, "click ShowAdPopup", "click ShowAd");
            Play(game, "click ShowAdPopup");
            Assert.Equal("4/5", game.Label("progressBarText"));
            Assert.Equal(0, blueprints);

            // The fifth video gives the blueprint, and reopening the popup shows the bar back at
            // 0/5.
            Play(game, "click ShowAd", "click ShowAdPopup");
            Assert.Equal(1, blueprints);
            Assert.Equal("0/5", game.Label("progressBarText"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void CardBoxFromATrophyVideoCostsNoBoxCoins()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            // The third start's first trophy video gives an iron card box (the session reward table).
            PlayerPrefsController.SetInt("Session", 2);
            game.Restart();
            // The two-second wait lets the box window open; its actionButton is offered and its
            // collect label is read as shown.
            Play(game, "click ShowAdPopup", "click ShowAd", "wait 2");
            Assert.Contains("actionButton", game.Screen);
            Assert.Equal("<sprite=1>10", game.Label("collectMoney/localize"));
        }
    }

    [Fact]
    public void CashVideoDoublesOpponentCashForTwoHours()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            // A fresh save starts with 12 videos for the day. A Success answer takes one off and
            // starts the two-hour timer.
            Assert.Equal("Videos left today: 12", game.Label("adsLeft"));
            Play(game, "click CashVideo", "wait 1");
            // The video is answered through a "[gui]" prompt on the screen, and the Success or
            // Failure button is clicked.
            Assert.Contains("[gui] Success", game.Screen);
            Play(game, "click Success", "wait 1");
            Assert.Equal("Videos left today: 11", game.Label("adsLeft"));
            Assert.StartsWith("x2 cash: 01:59:", game.Label("timeLeft"));
            Assert.True(GameController.Instance.BonuCashIsActive);

            // Taps up to 200 times until the first opponent falls and the label leaves 1/20. The
            // next reward label must equal RewardForOpponent for the next opponent times two, so
            // the doubling also shows before it is paid.
            for (int i = 0; i < 200 && game.Label("enemyInStage") == "1/20"; i++) Play(game, "tap");
            Assert.Equal("10", Soft);
            BigNumber next = GameManager.RewardForOpponent(OpponentsController.Instance.opponents[0].opponent);
            Assert.Equal("<sprite=0>" + (next * 2).GetAmount(), game.Label("reward"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void RefusedCashVideoGivesNothingAndASecondVideoAddsTwoHours()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            // A Failure answer costs no video and starts no bonus. The seven-second wait lets the
            // refused video's flow finish before the next one.
            Play(game, "click CashVideo", "wait 1", "click Failure", "wait 7");
            Assert.Equal("Videos left today: 12", game.Label("adsLeft"));
            Assert.False(GameController.Instance.BonuCashIsActive);

            Play(game, "click CashVideo", "wait 1", "click Success", "wait 7");
            // The second Success adds two hours onto the running timer, so it reads 03:59 and the
            // counter is down by two.
            Play(game, "click CashVideo", "wait 1", "click Success", "wait 1");
            Assert.Equal("Videos left today: 10", game.Label("adsLeft"));
            Assert.StartsWith("x2 cash: 03:59:", game.Label("timeLeft"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void NoCashVideoOnceTodaysTwelveAreWatched()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            // No videos left, with the refill time stamped at the current server time, so no new
            // day's refill is due. Restart reloads both, and the click brings up no prompt.
            PlayerPrefsController.SetInt("adsToWatch", 0);
            PlayerPrefsController.SetString("lastAdsToWatchUpdate", PlayfabManager.Instance.ServerTime.ToString());
            game.Restart();
            Assert.Equal("Videos left today: 0", game.Label("adsLeft"));
            Play(game, "click CashVideo", "wait 2");
            Assert.DoesNotContain("[gui]", game.Screen);
        }
    }

    [Fact]
    public void TapAchievementRisesWithTapsAndItsRewardIsCollectedOnce()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            Taps(game, 40);
            Play(game, "click ShowAchievments", "wait 1");
            Assert.Contains("description: Tap 100 times", game.Screen);
            Assert.Contains("progressText: 40/100", game.Screen);
            // Premium reads 100 after this click on the unfinished row. Only the collect on the
            // completed row below raises it, to 105.
            Play(game, "click Collect#5");
            Assert.Equal("100", Premium);

            Play(game, "click Close", "wait 1");
            Taps(game, 60);
            Play(game, "click ShowAchievments", "wait 1");
            Assert.Contains("progressText: Completed", game.Screen);
            Play(game, "click Collect#5", "wait 1");
            Assert.Equal("105", Premium);
            Assert.Equal(1, AchievmentManager.Instance.GetLevel((int)AchievmentType.Tap));
            // The tap achievement's level is saved under Achievment4. The row moves on to its next
            // target, 500.
            Assert.Equal(1, PlayerPrefsController.GetInt("Achievment4", 0));
            Assert.Contains("progressText: 100/500", game.Screen);

            // A third collect on the same row, now at 100/500, pays nothing.
            Play(game, "click Collect#5");
            Assert.Equal("105", Premium);
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void PanesReopenedRightAfterClosingStayOpen()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            // Each pane is reopened right after Close with no wait in between, and the pane must
            // still be on screen afterwards.
            Play(game, "click ShowAchievments", "wait 1", "click Close", "click ShowAchievments", "wait 1");
            Assert.Contains("description: Tap 100 times", game.Screen);
            Play(game, "click Close", "wait 1", "click ShowCompetition", "wait 1", "click Close", "click ShowCompetition", "wait 1");
            Assert.Contains("title: League 20", game.Screen);
        }
    }

    [Fact]
    public void CollectAllPaysEveryReachedLevelUpToTheLast()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            // Setting the counter straight to 300000 reaches level 10 of the tap row, and one
            // Collect All pays every level up to it.
            PlayerDataController.TapCount = 300000;
            Play(game, "click ShowAchievments", "wait 1", "click collectAllButton", "wait 1");
            Assert.Equal(10, AchievmentManager.Instance.GetLevel((int)AchievmentType.Tap));
            Assert.Equal("375", Premium);
            Assert.Equal("Completed 10/120", game.Label("complited"));
            // Nothing is left to collect, so the button refuses. Do is called directly because
            // Play would fail on this reply.
            Assert.Equal("collectAllButton can't be pressed now", game.Do("click collectAllButton"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void LeagueViewMarksTheCurrentLeagueAndTournament()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = NewGame())
        {
            // Stage 54, in league 2 (the game's own developer tool moves the race there).
            GameController.Instance.DebugAddStage(53);
            Play(game, "click ShowCompetition", "wait 1");
            LeagueController[] leagues = GUIController.instance.competition.content.GetComponentsInChildren<LeagueController>();
            Assert.Equal(20, leagues.Length);
            Assert.Contains("title: League 20", game.Screen);
            // Only the second league, index 1, carries the current-progress arrow.
            Assert.Equal(new[] { 1 }, Enumerable.Range(0, 20).Where(i => leagues[i].currentProgressArrow.activeSelf));
            // The passed first league is drawn at half alpha; the current one and those after it
            // are drawn at full alpha.
            Assert.Equal(new[] { 0.5f, 1f, 1f }, leagues.Take(3).Select(l => l.group.alpha));
            Assert.All(leagues[0].listController.tournamentsList, t => Assert.Equal("greenSprite", t.icon.sprite.name));
            Assert.All(leagues[1].listController.tournamentsList, t => Assert.Equal("blueSprite", t.icon.sprite.name));
            Assert.Equal("League 2", game.Label("leagueTitle"));
            Assert.Empty(EngineHost.Errors);
        }
    }
}
