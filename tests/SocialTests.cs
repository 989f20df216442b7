using System;
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using Host;
using MIVEFEN.PlayFabPhotonPlugin;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

// The phases of a test with two starts are public, for Isolated.Fork to run them.
#pragma warning disable xUnit1013

// The online jobs: the PlayFab login, tournaments (switched off), the leaderboard, Google and Facebook sign-in, the
// account and save conflicts, the nickname. A test with two starts runs each in a fresh copy of the game, as two
// processes on one server: a second device or install gets a copy of the server the first one saved.
public class SocialTests
{
    static string NewSave()
    {
        return Path.Combine(Path.GetTempPath(), "tapracer-social-" + Guid.NewGuid().ToString("N"));
    }

    // A start of the game on that save folder and device (the calling phase runs forked, so it starts like a process).
    static GameHost Start(string save, string device = "device-0001", params string[] lines)
    {
        GameHost host = new GameHost(save);
        EngineHost.DeviceId = device;
        host.Start();
        foreach (string line in lines) host.Do(line);
        return host;
    }

    static string Label(string name)
    {
        GameObject go = GameHost.Find(name, g => GameHost.LabelText(g) != null);
        return go == null ? null : GameHost.LabelText(go);
    }

    static void ShareServer(string from, string to)
    {
        Directory.CreateDirectory(to);
        File.Copy(Path.Combine(from, "server.json"), Path.Combine(to, "server.json"), true);
    }

    static PlayFabServerStandIn.Account Account()
    {
        return PlayFabServerStandIn.GetAccount(PlayFabAuthentication.PlayFabId);
    }

    // The stage in the copy of the saves the server holds.
    static int ServerStage()
    {
        string ints = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DecryptStringValue(PlayerPrefsController.IntKey, Account().UserData[PlayerPrefsController.EncryptedIntKey]);
        return MIVEFEN.LitJson.JsonMapper.ToObject<Dictionary<string, int>>(ints).GetValueOrDefault("CurrentStageNumber", 1);
    }

    [Fact]
    public void LoginCreatesTheAccountOnTheFirstStartAndFindsItOnTheNext()
    {
        string save = NewSave();
        try
        {
            Isolated.Fork(this, new object[] { save }, nameof(FirstStart));
            Isolated.Fork(this, new object[] { save }, nameof(NextStart));
        }
        finally
        {
            Directory.Delete(save, true);
        }
    }

    public void FirstStart(string save)
    {
        GameHost host = Start(save, "device-0001", "click SkipTutorial", "wait 15");
        Assert.True(PlayFabAuthentication.LoggedIn);
        Assert.Equal("0000000000000001", PlayFabAuthentication.PlayFabId);
        // The server's time came; all the saved prefs went to the server (ten a request), marked with this device.
        Assert.NotEqual(string.Empty, PlayerPrefsController.GetString("lastServerTime", string.Empty));
        List<string> keys = MIVEFEN.LitJson.JsonMapper.ToObject<List<string>>(PlayerPrefs.GetString("PlayFabPlugin_Keys"));
        Assert.True(keys.Count > 10);
        foreach (string key in keys) Assert.Equal(PlayerPrefsManager.Get(key), Account().UserData[key]);
        Assert.Equal("device-0001", Account().Revision["deviceId"]);
        // The title's settings are published meanwhile; the next login brings them.
        PlayFabServerStandIn.SetTitleData("settings", "{\"banPopupSwitch\":true,\"tokenValidTime\":600}");
        host.Quit();
        Assert.Empty(EngineHost.Errors);
    }

    public void NextStart(string save)
    {
        Start(save);
        Assert.True(PlayFabAuthentication.LoggedIn);
        Assert.Equal("0000000000000001", PlayFabAuthentication.PlayFabId);
        Assert.Null(PlayFabServerStandIn.GetAccount("0000000000000002"));
        Assert.True(PlayfabManager.BanPopupSwitch);
        Assert.Equal(600, PlayFabAuthentication.TokenValidTime);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TournamentsStaySwitchedOff()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            game.Do("wait 5");
            Assert.False(TournamentManager.Initialized);
            Assert.Equal("no button OpenTournament on screen", game.Do("click OpenTournament"));
            // What the button and the popup's start would do opens nothing and starts nothing.
            GUIController.instance.OpenTournament();
            StartTournamentPopup popup = GUIController.instance.startTournamentPopup;
            popup.StartTournament();
            game.Do("wait 1");
            Assert.False(popup.gameObject.activeSelf || popup.ascendPopup.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void LeaderboardRanksThePlayerAmongTheFriendsTheServerGives()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // The server stand-in runs no friends script, so the player is alone on the board.
            game.Do("wait 5", "click ShowLeaderboards");
            Assert.Equal("1", game.Label("playerElement/number"));
            Assert.Equal("League 1, Tournament 1", game.Label("playerElement/score"));
            Assert.Equal("1", game.Label("content/friendPrefab(Clone)/number"));
            Assert.Null(game.Label("friendPrefab(Clone)/number#2"));
            Assert.Equal("Facebook request: Invite friends: Come and race me!\n", game.Do("click InviteFriends"));
            game.Do("click LeaderboardsClose");
            Assert.DoesNotContain("playerElement", game.Screen);
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void GoogleSignsInAtBootThenOutAndInFromTheOptions()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            game.Do("click ShowOptions", "wait 1");
            Assert.True(SocialMedia.IsLoggedToGoogle());
            Assert.Equal("Log out", game.Label("LoginToGoogle/googleButtonText"));

            game.Do("click LoginToGoogle", "wait 1");
            Assert.False(SocialMedia.IsLoggedToGoogle());
            Assert.Equal(0, PlayerPrefsController.GetInt("CanAutoLogGPS", 1));
            Assert.Equal("Log in", game.Label("LoginToGoogle/googleButtonText"));

            game.Do("click LoginToGoogle", "wait 1");
            Assert.True(SocialMedia.IsLoggedToGoogle());
            Assert.Equal(1, PlayerPrefsController.GetInt("CanAutoLogGPS", 0));
            Assert.Equal("Log out", game.Label("LoginToGoogle/googleButtonText"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void FacebookLinksTheAccountAfterACancelledLoginLinkedNothingAndStaysLoggedIn()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            StandInFacebook.NextLoginCancelled = true;
            game.Do("wait 5", "click ShowOptions", "wait 1", "click LoginToFacebook", "wait 1");
            Assert.Equal("Facebook login failed.", game.Label("popupText"));
            Assert.Equal(0f, Time.timeScale);
            game.Do("click FailClose");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Account().Links.ContainsKey("Facebook"));
            // No reload to a Facebook account is under way: left marked, the next start would report lost progress.
            Assert.Equal(string.Empty, PlayfabManager.Instance.CustomId);

            game.Do("click LoginToFacebook", "wait 2");
            Assert.Equal("token-fbdevice-0001", Account().Links["Facebook"]);
            Assert.Equal("Logged in", game.Label("LoginToFacebook/facebookButtonText"));
            Assert.Equal(1f, Time.timeScale);
            game.Do("click ShowLeaderboards");
            Assert.Equal("Facebook device-0001", game.Label("playerElement/friendName"));
            Assert.Empty(EngineHost.Errors);

            // The phone keeps the Facebook login: the next start logs in through it and reads the name again.
            game.Restart();
            game.Do("wait 5", "click ShowOptions");
            Assert.Equal("Logged in", game.Label("facebookButtonText"));
            game.Do("click OptionsClose", "click ShowLeaderboards");
            Assert.Equal("Facebook device-0001", game.Label("playerElement/friendName"));
        }
    }

    // The player links Facebook on a first install, reinstalls the game (same device, same Facebook, the saves
    // gone) and logs in to Facebook again: the new account can't take it, the popup offers the old one.
    [Fact]
    public void FacebookOfAnotherAccountOpensTheConflictPopup()
    {
        string first = NewSave();
        try
        {
            Isolated.Fork(this, new object[] { first }, nameof(LinkFacebookOnFirstInstall));
            ShareServer(first, Path.Combine(first, "override"));
            Isolated.Fork(this, new object[] { Path.Combine(first, "override") }, nameof(OverrideTheOldAccountsFacebook));
            ShareServer(first, Path.Combine(first, "load"));
            Isolated.Fork(this, new object[] { Path.Combine(first, "load") }, nameof(LoadTheOldAccount));
        }
        finally
        {
            Directory.Delete(first, true);
        }
    }

    public void LinkFacebookOnFirstInstall(string save)
    {
        GameHost host = Start(save, "device-0001", "click SkipTutorial", "click DebugNextStage", "click DebugNextStage", "wait 5",
            "click ShowOptions", "wait 1", "click LoginToFacebook", "wait 5");
        Assert.Equal("token-fbdevice-0001", Account().Links["Facebook"]);
        host.Quit();
    }

    public void OverrideTheOldAccountsFacebook(string save)
    {
        GameHost host = Start(save, "device-0001", "click SkipTutorial", "wait 5", "click ShowOptions", "wait 1", "click LoginToFacebook", "wait 5");
        Assert.Equal("0000000000000002", PlayFabAuthentication.PlayFabId);
        Assert.Equal("Progress: <color=white>League 1, Tournament 1</color>", Label("progressDescriptionLabel3"));
        Assert.Equal("\"Facebook device-0001's\" Facebook account already has a saved game.", Label("mainDescriptionLabel"));
        Assert.Equal(0f, Time.timeScale);

        // Cancel logs out of Facebook; the next login meets the same conflict.
        host.Do("click Cancel");
        Assert.False(SocialMedia.Logged);
        Assert.Equal(string.Empty, PlayfabManager.Instance.CustomId);
        Assert.Equal(1f, Time.timeScale);
        foreach (string line in new[] { "click LoginToFacebook", "wait 5", "click OverrideFacebook", "wait 10" }) host.Do(line);
        Assert.Null(Label("progressDescriptionLabel3"));
        Assert.Equal("token-fbdevice-0001", Account().Links["Facebook"]);
        Assert.False(PlayFabServerStandIn.GetAccount("0000000000000001").Links.ContainsKey("Facebook"));
        Assert.Equal("0000000000000002", PlayFabAuthentication.PlayFabId);
        Assert.Empty(EngineHost.Errors);
    }

    public void LoadTheOldAccount(string save)
    {
        Start(save, "device-0001", "click SkipTutorial", "wait 5", "click ShowOptions", "wait 1", "click LoginToFacebook", "wait 5",
            "click TryLoginToOldFacebook", "click CancelLoginToOldFacebook", "click TryLoginToOldFacebook", "click LoginToOldFacebook", "wait 10");
        Assert.Equal("0000000000000001", PlayFabAuthentication.PlayFabId);
        Assert.Equal(3, PlayerPrefsController.GetInt("CurrentStageNumber"));
        Assert.Equal(PlayFabServerStandIn.GetAccount("0000000000000001").UserData["PlayerNickname"], Label("nicknameText"));
        Assert.Empty(EngineHost.Errors);
    }

    // The phone plays on after a backup of its save; the backup is restored on a second phone, which finds the
    // phone's newer saves on the server. The popup keeps the copy the player picks.
    [Fact]
    public void SaveConflictKeepsTheChosenCopy()
    {
        string phone = NewSave();
        try
        {
            Isolated.Fork(this, new object[] { phone }, nameof(PlayOnAfterABackup));
            foreach (string choice in new[] { "LocalPlayerPrefs", "ServerPlayerPrefs" })
            {
                string second = Path.Combine(phone, choice);
                ShareServer(phone, second);
                File.Copy(Path.Combine(phone, "backup.json"), Path.Combine(second, "prefs.json"));
                Isolated.Fork(this, new object[] { second, choice }, nameof(KeepOneCopy));
            }
        }
        finally
        {
            Directory.Delete(phone, true);
        }
    }

    public void PlayOnAfterABackup(string save)
    {
        GameHost host = Start(save, "device-0001", "click SkipTutorial", "wait 5");
        PlayerPrefs.Save();
        File.Copy(Path.Combine(save, "prefs.json"), Path.Combine(save, "backup.json"));
        foreach (string line in new[] { "click DebugNextStage", "click DebugNextStage", "wait 5" }) host.Do(line);
        host.Quit();
    }

    public void KeepOneCopy(string save, string choice)
    {
        GameHost host = Start(save, "device-0002");
        Assert.Equal("Saved on: <color=white>Editor</color>", Label("oldAccount1"));
        Assert.Equal("10 HP", Label("hpDisplay"));
        // Nothing reaches the server while the popup waits for the choice, not even when the app is left and resumed.
        foreach (string line in new[] { "pause", "resume", "wait 10" }) host.Do(line);
        Assert.Equal("device-0001", Account().Revision["deviceId"]);
        foreach (string line in new[] { "click " + choice, "wait 5" }) host.Do(line);
        Assert.Null(Label("oldAccount1"));
        int stage = choice == "LocalPlayerPrefs" ? 1 : 3;
        Assert.Equal(stage, PlayerPrefsController.GetInt("CurrentStageNumber", 1));
        Assert.Equal(stage, ServerStage());
        Assert.Equal(stage == 1 ? "10 HP" : "90 HP", Label("hpDisplay"));
        // Either way this phone now holds the save the server keeps.
        Assert.Equal("device-0002", Account().Revision["deviceId"]);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void WrongSessionTicketPopupRestartTakesTheSessionBack()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            game.Do("wait 5");
            // The player logs in to this account on another device: the server keeps that session.
            ExecuteCloudScriptRequest other = new ExecuteCloudScriptRequest { FunctionName = "SetSessionTicket", FunctionParameter = new Dictionary<string, object> { { "sessionTicket", "other-device" } } };
            PlayFabClientAPI.ExecuteCloudScript(other, result => { }, error => { });
            game.Do("click DebugNextStage", "wait 5");
            // The game holds this popup back until the rater has been shown once.
            Assert.DoesNotContain("Restart", game.Screen);
            PlayerPrefsController.SetInt("ShowRaterCount", 1);
            game.Do("wait 1");
            Assert.Contains("Restart", game.Screen);
            Assert.Equal(1, ServerStage());

            game.Do("click Restart", "wait 3");
            Assert.Equal(PlayFabAuthentication.SessionTicket, Account().SessionTicket);
            Assert.DoesNotContain("Restart", game.Screen);
            // The held-back prefs go ten at a time, every few seconds.
            game.Do("click DebugNextStage", "wait 10");
            Assert.Equal(3, ServerStage());
            Assert.Empty(EngineHost.Errors);
        }
    }

    // Another player holds the name: the server refuses it, and the game asks again after a pause, not at once.
    [Fact]
    public void ATakenNicknameIsAskedForAgainAfterAPause()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            game.Do("wait 5");
            string me = PlayFabAuthentication.PlayFabId;
            PlayFabServerStandIn.GetAccount(PlayFabServerStandIn.Login("CustomId", "other-player", true, null).PlayFabId).DisplayName = "Racer";
            PlayFabServerStandIn.Login(a => a.PlayFabId == me, null);
            game.Do("wait 26", "set screenKeyboard Racer", "wait 2", "click CloseNicknamePopup", "wait 2", "click AcceptNickname", "wait 2", "click EndNicknameTutorial", "wait 2");
            Assert.NotEqual("Racer", Account().DisplayName);
            Assert.True(PlayfabManager.Instance.IsInvoking("SetDisplayName"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void NicknameGoesToTheServerAndAnEmptyOneIsRefused()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            game.Do("wait 31");
            Assert.Equal("Choose your nickname.", game.Label("nicknamePopupText"));
            string before = game.Label("nicknameText");
            game.Do("set screenKeyboard", "wait 2", "click CloseNicknamePopup");
            Assert.Equal("A nickname needs 3 to 25 characters.", game.Label("popupText"));
            game.Do("click FailClose", "wait 2");
            Assert.Equal(before, game.Label("screenKeyboard/label"));

            // The popup's Facebook button logs in and fills in the Facebook name.
            game.Do("click LoginFacebook", "wait 2");
            Assert.Equal("Facebook device-0001", game.Label("screenKeyboard/label"));
            game.Do("click CloseNicknamePopup", "wait 2", "click AcceptNickname", "wait 2");
            Assert.Equal("Your name is Facebook device-0001. Ready?", game.Label("acceptText"));
            game.Do("click EndNicknameTutorial", "wait 3");
            Assert.Equal("Facebook device-0001", game.Label("nicknameText"));
            Assert.Equal("Facebook device-0001", Account().DisplayName);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(EngineHost.Errors);
        }
    }
}
