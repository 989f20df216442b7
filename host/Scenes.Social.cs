// GameScene's online side: the tournament button and popup (switched off in the code), the friends leaderboard
// and its invite, the Google and Facebook sign-in buttons of the options pane, the account and save conflict
// popups, the wrong session popup, the nickname popups and the fail popup's button.
using MIVEFEN;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void SocialSetup(SceneWiring w)
        {
            // The tournament button shows only once tournaments have loaded (GUIController.Init).
            w.StartClosed.UnionWith(new[] { "TournamentButtonController", "TournamentPopup", "FacebookConflictPopup", "PlayerPrefsConflictPopup" });
            // The nickname popup holds the keyboard field, the name and its OK button; the accept popup its text and buttons.
            w.Values["TutorialGUIControllsr.nicknamePopupText"] = c => PopupText(w, "nicknamePopupText", "tutorial_part1_1", TutorialGUIOf(c).nicknamePopup);
            w.Values["TutorialGUIControllsr.screenKeyboard"] = c => w.Add<OnScreenKeyboardField>(w.Object("screenKeyboard", TutorialGUIOf(c).nicknamePopup.transform));
            w.Values["TutorialGUIControllsr.nickname"] = c => w.Add<Text>(w.Object("nickname", TutorialGUIOf(c).nicknamePopup.transform));
            w.Values["TutorialGUIControllsr.okButton"] = c => PutUnder(w.Button(c, "CloseNicknamePopup"), TutorialGUIOf(c).nicknamePopup);
            w.Values["TutorialGUIControllsr.okButtonImg"] = c => TutorialGUIOf(c).okButton.image;
            w.Values["TutorialGUIControllsr.acceptText"] = c => PopupText(w, "acceptText", "tutorial_part1_2", TutorialGUIOf(c).acceptPopup);
            w.Values["TutorialGUIControllsr.acceptPopupButtons"] = c =>
            {
                GameObject buttons = w.Object("acceptPopupButtons", TutorialGUIOf(c).acceptPopup.transform);
                PutUnder(w.Button(c, "AcceptNickname"), buttons);
                PutUnder(w.Button(c, "ChooseAgainNickname"), buttons);
                return buttons;
            };
        }

        static partial void SocialScene(SceneWiring w, GameController game)
        {
            GUIController gui = Object.FindObjectOfType<GUIController>();
            w.Button(gui.tournamentButton, "OpenTournament", "OnClick");

            w.Button(gui, "ShowLeaderboards");
            w.Button(gui.leaderbords, "LeaderboardsClose", "Close");
            w.Button(gui.leaderbords, "InviteFriends");

            OptionsPane options = gui.optionsPane;
            options.googleButtonText.transform.SetParent(w.Button(options, "LoginToGoogle").transform, false);
            options.facebookButtonText.transform.SetParent(w.Button(options, "LoginToFacebook").transform, false);

            FacebookConflictPopup facebook = gui.facebookConflictPopup;
            foreach (string method in new[] { "TryLoginToOldFacebook", "OverrideFacebook", "Cancel" })
                PutUnder(w.Button(facebook, method), facebook.mainWindow);
            foreach (string method in new[] { "LoginToOldFacebook", "CancelLoginToOldFacebook" })
                PutUnder(w.Button(facebook, method), facebook.confirmWindow);

            w.Button(gui.playerPrefsConflictPopup, "LocalPlayerPrefs");
            w.Button(gui.playerPrefsConflictPopup, "ServerPlayerPrefs");
            w.Button(gui.wrongSessionTicketPopup, "Restart");
            w.Button(gui.wrongSessionTicketPopup, "Continue");
            w.Button(gui.failPopup, "FailClose", "Close");

            // The nickname popup's Facebook button fills in the Facebook name.
            PutUnder(w.Button(game.tutorialGUI, "LoginFacebook"), game.tutorialGUI.nicknamePopup);
            // After the name is accepted, a tap on the accept popup ends the nickname step.
            PutUnder(w.Button(game.tutorialGUI, "EndNicknameTutorial"), game.tutorialGUI.acceptPopup);
        }

        static TutorialGUIControllsr TutorialGUIOf(Component c)
        {
            return (TutorialGUIControllsr)c;
        }

        // A label of the popup with the scene's text.
        static LocalizedLabel PopupText(SceneWiring w, string name, string id, GameObject popup)
        {
            LocalizedLabel label = w.Add<LocalizedLabel>(w.Object(name, popup.transform));
            label.localizationId = id;
            return label;
        }

        static Button PutUnder(Button button, GameObject parent)
        {
            button.transform.SetParent(parent.transform, false);
            return button;
        }
    }
}
