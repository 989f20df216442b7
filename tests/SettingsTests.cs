/*
 * Drives the options pane, statistics, help, both raters, the tutorials, the back key and the
 * developer buttons through the Game driver. It checks mixer values, saved prefs, opened URLs and
 * which buttons the host can find. Visible reports whether an object is present. ChooseNickname
 * and WinStage script sequences that several tests share: the rater tests clear the nickname popup
 * before winning three stages. Lines go straight to game.Do, and replies are not checked except
 * where one is asserted.
 */
using System.Collections.Generic;
using System.Linq;
using MIVEFEN.Localization;
using MIVEFEN.Rater.Standard;
using UnityEngine;
using Xunit;

// The options pane, statistics and help, the rater, the tutorials, the back key and exit, the developer tools.
public class SettingsTests
{
    static bool Visible(string button)
    {
        // Find returns null once a window or button is gone, so closed panes read as not visible.
        return Host.GameHost.Find(button) != null;
    }

    // The nickname popup comes 30 s after the tutorials end and stops the game until a name is chosen.
    static void ChooseNickname(Game game)
    {
        // 34 s passes the popup's 30 s delay with a margin. Each 2.1 s wait lets the next step's
        // button appear before it is clicked.
        game.Do("wait 34", "click CloseNicknamePopup", "wait 2.1", "click AcceptNickname", "wait 2.1", "click EndNicknameTutorial");
    }

    // Beats the opponents of the current stage and its boss with the developer button.
    static void WinStage(Game game)
    {
        int stage = StagesDataController.LoadCurrentStageNumber();
        // Clicks the defeat button every half second, up to 60 times, and stops as soon as the
        // stage number changes. If the limit is reached, it returns without failing.
        for (int i = 0; i < 60 && StagesDataController.LoadCurrentStageNumber() == stage; i++) game.Do("click DebugDefeatOpponent", "wait 0.5");
    }

    [Fact]
    public void VolumesGoToTheMixerAndAreSaved()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // The sliders map to the mixer in decibels: 0.1 gives -20 dB and 0 gives -80 dB. The
            // prefs keep the slider values, not the decibels.
            game.Do("click ShowOptions", "wait 1", "set music 0.1", "set sound 0");
            float decibels;
            GameController.Instance.masterMixer.GetFloat("MusicVolume", out decibels);
            Assert.Equal(-20f, decibels, 3);
            GameController.Instance.masterMixer.GetFloat("SoundVolume", out decibels);
            Assert.Equal(-80f, decibels);

            Assert.Empty(EngineHost.Errors);
            Assert.Equal(0.1f, PlayerPrefsController.GetFloat("MusicVolume"), 3);
            // The default of 1 makes a missing key fail, so a 0 here means 0 was really saved.
            Assert.Equal(0f, PlayerPrefsController.GetFloat("SoundVolume", 1f));
        }
    }

    [Fact]
    public void RemindersTurnedOffAreNotScheduledOnLeaving()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            game.Do("click ShowOptions", "wait 1");
            Assert.Equal("Turn off", game.Label("notificationButtonText"));
            // After the switch the button offers "Turn on", so reminders are off, and pausing
            // schedules none.
            game.Do("click ChangeNotificationStatus", "pause");
            Assert.Equal("Turn on", game.Label("notificationButtonText"));
            Assert.Empty(NotificationManager.Instance.Scheduled);

            // Turning them back on and pausing again schedules reminders.
            game.Do("resume", "click ChangeNotificationStatus", "pause");
            Assert.Equal("Turn off", game.Label("notificationButtonText"));
            Assert.NotEmpty(NotificationManager.Instance.Scheduled);
        }
    }

    [Fact]
    public void SwitchLanguageForcesEnglishAndReloadsTheScene()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // Kept to prove the reload: after the switch GameController.Instance must be a
            // different object.
            GameController before = GameController.Instance;
            game.Do("click ShowOptions", "wait 1");
            // "Turn on" is shown while English is not forced.
            Assert.Equal("Turn on", game.Label("languageButtonText"));
            game.Do("click SwitchLanguage", "wait 2", "click ShowOptions", "wait 1");

            Assert.NotSame(before, GameController.Instance);
            Assert.True(LocalizationManager.ForceEnglish);
            // English is the device language and the only one shipped, so the texts stay English.
            Assert.Equal("en", LocalizationManager.CurrentLangId);
            Assert.Equal("Turn off", game.Label("languageButtonText"));
            Assert.Equal("League 1", game.Label("leagueTitle"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void StatisticsShowThePlayersCountersAndHelpOpensItsLink()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            game.Do(Enumerable.Repeat("tap", 12).ToArray());
            // Twelve taps and a second's wait leave one opponent beaten. The statistics pane reads
            // both counters and the current league.
            game.Do("wait 1", "click ShowOptions", "wait 1", "click ShowStatistics");
            Assert.Equal("12", game.Label("totalClicksText"));
            Assert.Equal("1", game.Label("driversBeatenText"));
            Assert.Equal("League 1", game.Label("GPName"));

            game.Do("click StatisticsClose", "click ShowHelp");
            // The reply is the line the host writes when a link is opened; the following back
            // closes help and returns to the options.
            Assert.Equal("opens https://studio.example/privacy\n", game.Do("click OpenURL"));
            game.Do("back");
            Assert.False(Visible("HelpClose"));
            Assert.True(Visible("ShowHelp"));
        }
    }

    [Fact]
    public void RaterShowsAfterThreeStageWinsAndAHighRatingEndsIt()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            ChooseNickname(game);
            WinStage(game);
            WinStage(game);
            // Two stage wins are not enough; the third brings up the rater.
            Assert.False(Visible("RateHigh"));
            WinStage(game);
            Assert.True(Visible("RateHigh"));

            game.Do("click RateHigh");
            Assert.False(Visible("RateHigh"));
            // The high rating opens the store link and records both ShowRater and apprater_rated.
            Assert.Contains("market://details", EngineHost.OpenedURLs);
            Assert.True(PlayerPrefsController.GetBool("ShowRater"));
            Assert.Equal(1, PlayerPrefs.GetInt("apprater_rated"));
        }
    }

    [Fact]
    public void RaterLowRatingThanksAndBackCountsAsLater()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            ChooseNickname(game);
            for (int i = 0; i < 3; i++) WinStage(game);
            // Back on the rater counts as Later: one skip is recorded and ShowRater stays false.
            game.Do("back");
            Assert.False(Visible("RateLater"));
            Assert.Equal(1, PlayerPrefs.GetInt("apprater_skips"));
            Assert.False(PlayerPrefsController.GetBool("ShowRater"));

            // The same window answered with a low rating thanks the player.
            GUIController.instance.ShowRater(0);
            game.Do("click RateLow");
            Assert.True(Visible("CloseThanksPopup"));
            game.Do("click CloseThanksPopup");
            Assert.False(Visible("CloseThanksPopup"));
            Assert.True(PlayerPrefsController.GetBool("ShowRater"));
            // The answered window has left the back queue: back asks to exit and counts no skip.
            game.Do("back");
            Assert.True(Visible("QuitGame"));
            Assert.Equal(1, PlayerPrefs.GetInt("apprater_skips"));
        }
    }

    [Fact]
    public void AlternativeRaterSendsFeedbackAndPaysItsRewardOnce()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // The window StandardRater opens when the config's apprater_kind is 1.
            GUIController.instance.ShowRater(1);
            game.Do("click FeedbackAction");
            // The submit button stays hidden until the feedback field has text.
            Assert.False(Visible("submitFeedbackButton"));
            game.Do("set feedbackInputField More cars please");
            game.Do("click submitFeedbackButton", "click ConfirmThanksAction", "click ConfirmThanksAction");

            // The feedback goes out as a mailto link with the text encoded, spaces as %20. Premium
            // then reads 300 after the two thank-you confirmations.
            Assert.Contains(EngineHost.OpenedURLs, url => url.StartsWith("mailto:") && url.Contains("More%20cars%20please"));
            Assert.Equal("300", PlayerAmountController.Instance.PremiumAmount.GetAmount());
            Assert.True(PlayerPrefsController.GetBool("ShowRater"));
        }
    }

    [Fact]
    public void ANewPlayerIsLedThroughEveryTutorialInOrder()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game(skipTutorial: false))
        {
            List<TutorialType> seen = new List<TutorialType>();
            // Records each tutorial type once, in the order it first appears.
            TutorialController.MakeStep += type => { if (!seen.Contains(type)) seen.Add(type); };
            // Reads each popup and goes on; between popups the player plays (taps) or the game runs.
            System.Action<System.Func<bool>, string> playUntil = (done, otherwise) =>
            {
                // Up to 200 rounds. A non-empty reply from CloseInfoPopup means no popup could be
                // closed, so the fallback line runs instead. Then 1.6 s pass before the next
                // round.
                for (int i = 0; i < 200 && !done(); i++)
                {
                    if (game.Do("click CloseInfoPopup").Length > 0) game.Do(otherwise);
                    game.Do("wait 1.6");
                }
            };
            game.Do("click PlayTutorial");
            playUntil(() => TutorialController.tutorialFinished, "tap");
            // The tutorial leaves the steering wheel at level 2 and the first skill at level 1.
            Assert.Equal(2, BasicUpgradeItemsController.instance.GetBasicUpgradeItem(0).basicUpgradeParameter.lv);
            Assert.Equal(1, SkillsManager.GetSkillLv(0));
            ChooseNickname(game);
            // The skill the tutorial used is cooling down; the developer button ends that.
            Assert.True(GameController.Instance.skills[0].cooldown > 0);
            game.Do("click DebugResetSkillCooldowns", "wait 0.1");
            Assert.True(GameController.Instance.skills[0].canRun);
            // The first boss is lost: the boss-lose tutorial, then the boss is beaten and stage 2 opens the cards.
            game.Do("click bossBattleButton");
            playUntil(() => PlayerPrefsController.GetBool("BossLoseTutorialFinish") && TutorialController.tutorialFinished, "wait 1");
            game.Do("click DebugDefeatOpponent", "wait 3");
            // The boss falls to the developer button. Stage 2 then runs the card tutorial, where
            // actionButton is the fallback click.
            playUntil(() => PlayerPrefsController.GetBool("CardTutorialFinish"), "click actionButton");
            game.Do("wait 1", "click DebugNextLeague", "wait 1");
            playUntil(() => PlayerPrefsController.GetBool("AscendTutorialFinish"), "wait 1");
            game.Do("click AscendUpgradesButton", "wait 1");
            Assert.Equal(MenuPanelEnum.AscendUpgrades, MenuPanel.instance.menuPanelEnum);

            // The cars tutorial runs only for car 12, so with the first car it ends where it starts.
            Assert.Equal(new[] { TutorialType.Basic, TutorialType.Upgrade, TutorialType.Skills, TutorialType.Cars, TutorialType.BossLose,
                TutorialType.Cards, TutorialType.Ascending }, seen);
            Assert.True(PlayerPrefsController.GetBool("UpgradeTutorialFinish") && PlayerPrefsController.GetBool("SkillTutorialFinish"));
            Assert.Equal(TutorialStep.Finish, TutorialController.GetStep());
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void SkippingTheTutorialFinishesThemAll()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // A default Game skips the tutorial, so every finish flag is set, the first menu lock
            // is open and no tutorial is current.
            foreach (string key in new[] { "UpgradeTutorialFinish", "SkillTutorialFinish", "AscendTutorialFinish", "CardTutorialFinish", "BossLoseTutorialFinish", "AdTutorialFinish" })
                Assert.True(PlayerPrefsController.GetBool(key), key);
            Assert.True(TutorialController.tutorialFinished);
            Assert.False(MenuPanel.instance.lockerController.GetLockerState(0));
            Assert.Equal((int)TutorialType.None, PlayerPrefsController.GetInt("CurrentTutorial"));
        }
    }

    [Fact]
    public void BackClosesTheTopWindowThenAsksToExitAndQuittingSaves()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // Two taps 0.1 s apart, then statistics opened above options. The first back closes
            // statistics and the second closes options.
            game.Do("tap", "wait 0.1", "tap", "click ShowOptions", "wait 1", "click ShowStatistics", "back");
            Assert.False(Visible("StatisticsClose"));
            game.Do("back", "wait 1");
            Assert.False(Visible("ShowStatistics"));
            game.Do("back");
            Assert.True(Visible("QuitGame"));
            // ExitClose shuts the exit popup, back brings it again, and QuitGame quits. The count
            // of 2 after the restart shows the taps were saved.
            game.Do("click ExitClose", "back", "click QuitGame");
            Assert.True(game.Host.HasQuit);

            game.Restart();
            game.Do("click ShowOptions", "wait 1", "click ShowStatistics");
            Assert.Equal("2", game.Label("totalClicksText"));
        }
    }

    [Fact]
    public void BackDuringTheEarlyTutorialsTogglesTheExitPopupAndStopsOnlyARunningGame()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game(skipTutorial: false))
        {
            // The skip popup has already stopped the game; closing the exit popup keeps that stop.
            game.Do("back");
            Assert.True(Visible("QuitGame"));
            // The second back closes the exit popup, and the earlier stop is still in force.
            game.Do("back");
            Assert.False(Visible("QuitGame"));
            Assert.True(MIVEFEN.TimeSmoother.instance.Stop);

            game.Do("click PlayTutorial");
            // Seven popups read, 1.6 s apart, bring the tutorial to PracticeTapping. There back
            // freezes the time scale, and a second back restores it.
            for (int i = 0; i < 7; i++) game.Do("wait 1.6", "click CloseInfoPopup");
            Assert.Equal(TutorialStep.PracticeTapping, TutorialController.GetStep());
            game.Do("back");
            Assert.Equal(0f, Time.timeScale);
            game.Do("back");
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void DeveloperToolsMoveStagesBeatOpponentsAndResetTheSave()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // ResetMultiplerTime gives back the watched video and ends the x2 bonus.
            game.Do("click CashVideo", "wait 1", "click Success", "wait 1", "click ResetMultiplerTime");
            Assert.Equal("Videos left today: 12", game.Label("adsLeft"));
            Assert.False(GameController.Instance.BonuCashIsActive);
            // Going back from stage 1 stays at stage 1.
            game.Do("click DebugPreviousStage", "wait 1");
            Assert.Equal(1, StagesDataController.LoadCurrentStageNumber());
            game.Do("click DebugNextLeague", "wait 1", "click DebugNextStage", "wait 1", "click DebugDefeatOpponent");
            Assert.Equal(52, StagesDataController.LoadCurrentStageNumber());
            Assert.Equal(1, PlayerDataController.DefeatedOpponents);
            WinStage(game);
            Assert.Equal(53, StagesDataController.LoadCurrentStageNumber());

            // The reset clears the tutorial flags and the plugin's start-date key along with the
            // rest of the save.
            game.Do("click DebugResetPlayerPrefs");
            Assert.False(PlayerPrefsController.GetBool("UpgradeTutorialFinish"));
            Assert.False(PlayerPrefs.HasKey("PlayFabPlugin_StartDate"));
        }
    }
}
