// GameScene's options pane (volumes, reminders, language), statistics and help, the rater windows, the tutorial
// popups, the exit popup and the developer buttons.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void SettingsSetup(SceneWiring w)
        {
            // The object in the options pane's helpPane field carries a HelpPane, which
            // SettingsScene later fetches with GetComponent to wire its close button and privacy
            // link.
            w.Holds["OptionsPane.helpPane"] = new[] { typeof(HelpPane) };
            // The help pane joins the set of windows that start closed, alongside the names listed
            // in Sizes.
            w.StartClosed.Add("HelpPane");
            // Fades are images; the skill and card tutorials recolour their full fade.
            w.Holds["SkillTutorial.fullFade"] = new[] { typeof(Image) };
            w.Holds["CardTutorial.fullFade"] = new[] { typeof(Image) };
            // The card tutorial's upgrade fade carries a MaskPosition rather than an Image.
            w.Holds["CardTutorial.upgradeCardFade"] = new[] { typeof(MaskPosition) };
        }

        static partial void SettingsScene(SceneWiring w, GameController game)
        {
            GUIController gui = Object.FindObjectOfType<GUIController>();
            OptionsPane options = gui.optionsPane;
            w.Button(gui, "ShowOptions");
            options.music.onValueChanged.AddPersistentListener(options, "SetMusicVolume");
            options.sound.onValueChanged.AddPersistentListener(options, "SetSoundVolume");
            // w.Button returns the button it made, so the pane's existing label is moved onto that
            // button; passing false keeps the label's local position, rotation and scale instead
            // of its world ones.
            options.notificationButtonText.transform.SetParent(w.Button(options, "ChangeNotificationStatus").transform, false);
            options.languageButtonText.transform.SetParent(w.Button(options, "SwitchLanguage").transform, false);
            w.Button(options, "ShowStatistics");
            w.Button(options, "ShowHelp");
            w.Button(options, "OptionsClose", "Close");
            w.Button(options.statisticsPane, "StatisticsClose", "Close");
            HelpPane help = options.helpPane.GetComponent<HelpPane>();
            w.Button(help, "HelpClose", "Close");
            // The privacy link is a new object inside the help pane: a URLlink whose own button
            // calls its OpenURL.
            URLlink link = w.Add<URLlink>(w.Object("PrivacyPolicy", help.transform));
            link.url = "https://studio.example/privacy";
            w.Button(link, "OpenURL");

            // The three rating buttons share RateOption and differ only by the index passed:
            // option 0 names the button RateLater and passes 0, option 2 names it RateHigh and
            // passes 2.
            foreach (int option in new[] { 0, 1, 2 })
                w.Button(gui.rater, new[] { "RateLater", "RateLow", "RateHigh" }[option], "RateOption", option);
            w.Button(gui.rater, "RaterClose", "Close");
            w.Button(gui, "CloseThanksPopup").transform.SetParent(gui.thanksPopup.transform, false);
            AlternativeRaterWindow rater2 = gui.rater2;
            // GroupOf reads the window's non-public fields; the three groups are fetched first so
            // the displays, buttons and feedback field below can be put under the group they
            // belong to.
            Transform main = GroupOf(rater2, "mainGroup").transform;
            Transform feedback = GroupOf(rater2, "feedbackGroup").transform;
            Transform thanks = GroupOf(rater2, "thanksGroup").transform;
            GroupOf(rater2, "mainRewardDisplay").transform.SetParent(main, false);
            w.Button(rater2, "RateAction").transform.SetParent(main, false);
            w.Button(rater2, "FeedbackAction").transform.SetParent(main, false);
            w.Button(rater2, "Rater2Close", "Close").transform.SetParent(main, false);
            GameObject input = GroupOf(rater2, "feedbackInputField");
            input.transform.SetParent(feedback, false);
            input.GetComponent<InputField>().onValueChanged.AddPersistentListener(rater2, "FeedbackChanged");
            // The submit button is an object the window already holds, so a Button is added to it
            // and bound directly instead of being made by w.Button.
            GameObject submit = GroupOf(rater2, "submitFeedbackButton");
            submit.transform.SetParent(feedback, false);
            w.Add<Button>(submit).onClick.AddPersistentListener(rater2, "FeedbackSubmitAction");
            w.Button(rater2, "FeedbackCancelAction").transform.SetParent(feedback, false);
            GroupOf(rater2, "thanksRewardDisplay").transform.SetParent(thanks, false);
            w.Button(rater2, "ConfirmThanksAction").transform.SetParent(thanks, false);

            // Each tutorial's popup holds its text; a tap on it goes on.
            TutorialGUIControllsr t = game.tutorialGUI;
            // Each of the seven tutorials gets its text, text manager and close button put inside
            // its info popup, so they become active and inactive with that popup.
            foreach (TutorialClass tutorial in new TutorialClass[] { t.basic, t.upgrade, t.skill, t.card, t.ascend, t.cars, t.boss })
            {
                tutorial.infoText.transform.SetParent(tutorial.infoPopup.transform, false);
                tutorial.textManager.transform.SetParent(tutorial.infoPopup.transform, false);
                w.Button(tutorial, "CloseInfoPopup").transform.SetParent(tutorial.infoPopup.transform, false);
            }

            // The part and skill tutorials place their hit areas over the menu's own close button.
            Button closeMenu = Object.FindObjectOfType<MenuPanel>().closeButton.GetComponentInChildren<Button>(true);
            // The three tutorials' own close buttons are destroyed before their fields are
            // overwritten, since this loop reads the old buttons from those same fields;
            // afterwards all three fields point at the menu's close button.
            foreach (Button stray in new[] { t.upgrade.mainCloseButton, t.skill.mainCloseButton, t.boss.mainCloseButton })
                Object.DestroyImmediate(stray.gameObject);
            t.upgrade.mainCloseButton = t.skill.mainCloseButton = t.boss.mainCloseButton = closeMenu;

            // The garage locker's animation plays on its image, which the cars tutorial turns white.
            t.cars.garageLockerAnim.gameObject.AddComponent<Image>();

            w.Button(gui.exitPopup, "QuitGame");
            w.Button(gui.exitPopup, "ExitClose", "Close");

            w.Button(gui, "DebugResetPlayerPrefs");
            w.Button(game, "DebugDefeatOpponent");
            // DebugAddStage serves three buttons that differ only in name and the step passed: 1,
            // -1 and 50.
            w.Button(game, "DebugNextStage", "DebugAddStage", 1);
            w.Button(game, "DebugPreviousStage", "DebugAddStage", -1);
            w.Button(game, "DebugNextLeague", "DebugAddStage", 50);
            w.Button(game, "DebugResetSkillCooldowns");
            // The BonusCashAds found here is the CashMultiplier root that GameScene makes before
            // it calls SettingsScene.
            w.Button(Object.FindObjectOfType<BonusCashAds>(), "ResetMultiplerTime");
        }

        // The object the window's field of that name holds.
        static GameObject GroupOf(Component window, string field)
        {
            // Only non-public instance fields are searched; a public or misspelled field name
            // makes GetField return null, and the GetValue call then throws.
            object value = window.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            // A field typed as a component yields that component's GameObject, a GameObject field
            // is returned as it is, and a field holding null returns null.
            return value is Component ? ((Component)value).gameObject : (GameObject)value;
        }
    }
}
