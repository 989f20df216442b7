/*
 * A persistent MonoBehaviour that drives PlayFab login: Facebook when SocialMedia reports a login,
 * otherwise a custom ID, with a new account created when none is saved. After login it applies
 * title settings, fetches server time, starts tournaments and friends, and then initializes
 * PlayerPrefsManager. It also runs the account flows: link, override, and reload-to-Facebook. The
 * reload flow flushes pending prefs, stops sending, pulls prefs from the server and reloads the
 * scene. Server time is carried forward from realtimeSinceStartup and compared with the device
 * clock and with saved play time. A mismatch removes the player from tournaments.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MIVEFEN.Rater.Standard;
using MIVEFEN.Localization;
using UnityEngine.SceneManagement;
using MIVEFEN.PlayFabPhotonPlugin;
using MIVEFEN.Connectivity.Internal;

public class PlayfabManager : MonoBehaviour {

    /// <summary>
    /// One row of the friend ranking. maxGP and maxTournament are derived from a MaxRace value in
    /// GetData and GetFriends.
    /// </summary>
    public struct FacebookFriendData {
        public string name;
        public int maxGP;
        public int maxTournament;
        public Texture2D avatar;
    }

    /// <summary>
    /// The user value is only passed on link failure. A null user there also logs out of Facebook.
    /// </summary>
    public delegate void LinkFacebookResult(bool success, FacebookUserData? user = null);

    /// <summary>
    /// Set by GetPlayerPhoto only when the download has no error. Otherwise it keeps its previous
    /// value.
    /// </summary>
    public Texture2D playerAvatar;
    [SerializeField]
    private string customID;
    public string facebookToken;
    [SerializeField]
    private bool noInternet;
    /// <summary>
    /// Stored by ReloadToFacebookAccount, called at most once through
    /// ReloadToFacebookAccountResult, then cleared.
    /// </summary>
    private Action<bool> reloadToFacebookAccountResult;
    /// <summary>
    /// Stored by OverrideFacebook and cleared after its success or fail handler calls it.
    /// </summary>
    private Action<bool> overrideFacebookResult;
    LinkFacebookResult linkFacebookResult;

    /// <summary>
    /// Assigned only in Start, so the getter returns the stored component once Start has run.
    /// Before that, each access adds a component on a new GameObject.
    /// </summary>
    static PlayfabManager instance = null;
    public static PlayfabManager Instance {
        get {
            if (instance != null) {
                return instance;
            }
            GameObject playFabObject = new GameObject("PlayfabManager");
            return playFabObject.AddComponent<PlayfabManager>();
        }
    }

    /// <summary>
    /// Seconds played since the last server time check, persisted under gameTimeKey. It is added to
    /// by SaveGameTime and zeroed by ResetGameTime.
    /// </summary>
    float gameTime;

    /// <summary>
    /// The realtimeSinceStartup value where the current unsaved play interval began.
    /// </summary>
    float gameTimeStart;

    /// <summary>
    /// Filled in LoginSuccess from the "settings" title data. It keeps its earlier value when that
    /// entry is empty.
    /// </summary>
    static TitleData titleData;

    public static bool BanPopupSwitch {
        get { return titleData.banPopupSwitch; }
    }

    /// <summary>
    /// Counts InvalidToken events handled while sending was enabled. It is compared with
    /// maxInvalidToken and checked by SetDisplayNameFail.
    /// </summary>
    static int invalidTokenCount;

    /// <summary>
    /// The realtimeSinceStartup value at the moment serverTime was received, so both can
    /// extrapolate the current time.
    /// </summary>
    float startTime;

    /// <summary>
    /// Null until GetTimeSuccess, so ServerTime and GetDate fall back to the device clock until
    /// then.
    /// </summary>
    DateTime? serverTime;

    /// <summary>
    /// Server time moved forward by the real seconds elapsed, plus the local UTC offset so it
    /// matches the DateTime.Now fallback. Example: server 12:00:00, 30 s elapsed, offset +2 h gives
    /// 14:00:30.
    /// </summary>
    public DateTime ServerTime {
        get {
            if(serverTime != null) {
                return serverTime.Value.AddSeconds(Time.realtimeSinceStartup - startTime) + DateTimeOffset.Now.Offset;
            }
            return DateTime.Now;
        }
    }

    public bool CanShowSessionTicketPopup { get; set; }

    string playfabId;

    readonly string lastServerTimeKey = "lastServerTime";
    readonly string gameTimeKey = "gameTimeKey";
    readonly string titleDataKey = "settings";
    /// <summary>
    /// A non-empty value stored under this key marks a reload to a Facebook account as in progress.
    /// </summary>
    readonly string customIdKey = "ReloadingToFacebookAccout";

    /// <summary>
    /// Kept in UnityEngine PlayerPrefs, not PlayerPrefsController. Every success and failure path
    /// of the account flows resets it to empty.
    /// </summary>
    public string CustomId {
        get { return PlayerPrefs.GetString(customIdKey, string.Empty); }
        set { PlayerPrefs.SetString(customIdKey, value); }
    }

    bool ReloadingToFacebookAccout {
        get { return !string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString(customIdKey, string.Empty)); }
    }

    /// <summary>
    /// Raised by PlayerPrefsInitDifferentDevices. Start subscribes OnPlayerPrefstDifferentDevices,
    /// which shows the conflict popup.
    /// </summary>
    public event PlayerPrefsDataResult playerPrefstDifferentDevices;

    /// <summary>
    /// Calls are removed unless DEBUG_LOGS is defined, and the body is empty either way.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG_LOGS")]
    void Log (string text){
    }

    /// <summary>
    /// Registered in Start so numbers that LitJson reads as ulong can fill double fields, for
    /// example in TitleData.
    /// </summary>
    double ImportDouble(ulong value) {
        return value;
    }

    /// <summary>
    /// Same conversion for numbers read as decimal.
    /// </summary>
    double ImportDecimal(decimal value) {
        return (double)value;
    }

    /// <summary>
    /// instance is set first so the Instance calls later in Start reach this component instead of
    /// creating another one.
    /// </summary>
    void Start () {
        instance = this;
        DontDestroyOnLoad(gameObject);
        PlayFabPluginSettings.LogEnable = true;
        PlayFabPluginSettings.ServerLogEnable = true;
        MIVEFEN.LitJson.JsonMapper.RegisterImporter<ulong, double>(ImportDouble);
		MIVEFEN.LitJson.JsonMapper.RegisterImporter<decimal, double>(ImportDecimal);
        PlayFabPluginSettings.CheckInternetConnection = ConnectivityManager.Instance.IsInternetConnected;
        ConnectivityBase.onNetworkStateChangeEvent += NetworkStateChangeEvent;
        PlayFabPluginSettings.GetDate = GetDate;
        // A reload flag left set at startup means the previous session ended mid-reload. It is
        // rolled back as a failure, and the popup waits until the GUI exists.
        if (ReloadingToFacebookAccout) {
            SocialMedia.LogOnStart = false;
            ReloadToFacebookAccountFailed();
            Instance.StartCoroutine(ShowFailPopup(LocalizationManager.Get("popup_failed_progress_load_session").text, LocalizationManager.Get("popup_failed_progress_load_session_button").text));
        }
        PlayFabAuthentication.Init("YOUR_TITLE_ID","YOUR_SECRET_KEY",1);

        CanShowSessionTicketPopup = true;
        // Instance is this here, so the handler shows the prefs conflict popup for pushes from
        // PlayerPrefsInitDifferentDevices.
        Instance.playerPrefstDifferentDevices += OnPlayerPrefstDifferentDevices;
        PlayFabHelper.WrongSessionTicket += WrongSessionTicket;
        PlayFabHelper.InvalidToken += InvalidToken;
        gameTimeStart = Time.realtimeSinceStartup;
        // Restoring gameTime lets play time add up across sessions until the next server time
        // check resets it.
        gameTime = PlayerPrefsController.GetFloat(gameTimeKey, 0f);
    }

    /// <summary>
    /// Given to the plugin. It is like ServerTime but without the local offset, and it falls back
    /// to UtcNow, so it stays in UTC.
    /// </summary>
    DateTime GetDate() {
        return serverTime != null ? serverTime.Value.AddSeconds(Time.realtimeSinceStartup - startTime) : DateTime.UtcNow;
    }

    /// <summary>
    /// Polls once per frame because GUIController.instance may not exist yet this early in startup.
    /// </summary>
    IEnumerator ShowFailPopup(string text, string buttonText) {
        while(GUIController.instance == null) {
            yield return null;
        }
        GUIController.instance.failPopup.Show(text, buttonText);
    }

    /// <summary>
    /// Uses the nickname saved under "PlayerNickname"; an empty string is passed when none is
    /// stored.
    /// </summary>
    public void SetDisplayName() {
        PlayFabAuthentication.SetDisplayName(PlayerPrefsController.GetString("PlayerNickname", string.Empty), SetDisplayNameSuccess, SetDisplayNameFail);
    }

    void SetDisplayNameSuccess() {
    }

    /// <summary>
    /// Every error except InvalidToken retries after 3 s. InvalidToken retries only while
    /// invalidTokenCount is still 0.
    /// </summary>
    void SetDisplayNameFail(ErrorType errorType, string msg) {
        if(errorType == ErrorType.InternetNotReachable || errorType == ErrorType.UserNotLoggedIn || errorType == ErrorType.PluginNotInitialized || (errorType == ErrorType.InvalidToken && invalidTokenCount < 1)) {
            Instance.Invoke("SetDisplayName", 3f);
        } else if(errorType != ErrorType.InvalidToken){
            Instance.Invoke("SetDisplayName", 3f);
        }
    }

    /// <summary>
    /// Shows the popup at once when the GUI is ready and popups are allowed. Otherwise a coroutine
    /// stops pref sending and waits.
    /// </summary>
    void WrongSessionTicket() {
        if(CanShowSessionTicketPopup) {
            if(GUIController.instance != null && CanShowPopup()) {
                GUIController.instance.wrongSessionTicketPopup.Show();
            }
            else {
                StartCoroutine(ShowWrongSessionTicketPopup());
            }
        }
    }

    /// <summary>
    /// Acts only while sending is enabled. It turns sending off and schedules a re-enable while the
    /// count is below maxInvalidToken. Example with max 3: the first three events re-enable after
    /// invalidTokenWaitTime seconds, and the fourth leaves sending off.
    /// </summary>
    void InvalidToken() {
        if (PlayFabHelper.SendEnable) {
            PlayFabHelper.SendEnable = false;
            if(invalidTokenCount < titleData.maxInvalidToken) {
                Invoke("EnableSend", titleData.invalidTokenWaitTime);
            }
            invalidTokenCount++;
        }
    }

    void EnableSend() {
        PlayFabHelper.SendEnable = true;
    }

    /// <summary>
    /// Downloads the square profile picture of the current Facebook user.
    /// </summary>
    public IEnumerator GetPlayerPhoto() {
        string url = "http://graph.facebook.com/" + FacebookManager.userID + "/picture?type=square";
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error)) {
            playerAvatar = www.texture;
        }
    }

    /// <summary>
    /// Pref sending stops before waiting, so nothing is pushed while the session ticket popup is
    /// pending. The check repeats every 0.5 s.
    /// </summary>
    private IEnumerator ShowWrongSessionTicketPopup() {
        PlayerPrefsManager.DisableSend();

        while(GUIController.instance == null || !CanShowPopup()) {
            yield return new WaitForSeconds(0.5f);
        }
        GUIController.instance.wrongSessionTicketPopup.Show();
    }

    /// <summary>
    /// Same show-now-or-wait split as WrongSessionTicket, for a prefs conflict between devices.
    /// </summary>
    void OnPlayerPrefstDifferentDevices(PlayerPrefsData playerPrefsData) {
        if (GUIController.instance != null && CanShowPopup()) {
            GUIController.instance.playerPrefsConflictPopup.Show(playerPrefsData);
        }
        else {
            StartCoroutine(ShowPlayerPrefsConfictPopup(playerPrefsData));
        }
    }

    /// <summary>
    /// Sending stays off until the player resolves the conflict in the popup.
    /// </summary>
    IEnumerator ShowPlayerPrefsConfictPopup(PlayerPrefsData playerPrefsData) {
        PlayerPrefsManager.DisableSend();
        while(GUIController.instance == null || !CanShowPopup()) {
            yield return new WaitForSeconds(0.5f);
        }
        GUIController.instance.playerPrefsConflictPopup.Show(playerPrefsData);
    }

    /// <summary>
    /// Dereferences GUIController.instance, so every caller checks it for null first. Popups wait
    /// until ShowRaterCount is positive and the rater is not on screen.
    /// </summary>
    private bool CanShowPopup() {
        return PlayerPrefsController.GetInt("ShowRaterCount", 0) > 0 && (GUIController.instance.rater == null || !GUIController.instance.rater.gameObject.activeSelf);
    }

    /// <summary>
    /// When the connection comes back and no one is logged in, login is retried.
    /// </summary>
    private void NetworkStateChangeEvent(bool obj) {
        if (obj && !PlayFabAuthentication.LoggedIn) {
            SocialMedia.CheckLogged();
            CheckLoggedResult(obj);
        }
    }

    void CheckLoggedResult(bool obj) {
        LogIn();
    }

    /// <summary>
    /// Facebook login when SocialMedia reports a login, otherwise login with the custom ID.
    /// </summary>
    public void LogIn() {
        if (SocialMedia.Logged) {
            LoginWithFacebook();
        }
        else {
            LoginWithCustomId();
        }
    }

    /// <summary>
    /// Pending prefs are flushed before the account switch. SendResult ignores its bool, so the
    /// reload goes ahead even when the send fails or is disabled.
    /// </summary>
    public void ReloadToFacebookAccount(Action<bool> result = null) {
        reloadToFacebookAccountResult = result;
        if (PlayerPrefsManager.PrefsToSend) {
            SendPrefs();
        }
        else {
            ReloadFacebook();
        }
    }

    private void SendPrefs() {
        PlayerPrefsManager.Send(SendResult);
    }

    private void SendResult(bool value) {
        ReloadFacebook();
    }

    /// <summary>
    /// Sending is disabled so local prefs are not pushed onto the Facebook account whose prefs are
    /// about to be loaded.
    /// </summary>
    public void ReloadFacebook() {
        PlayerPrefsManager.DisableSend();
        CardManager.Instance.RefreshAllCards();
        LoginWithFacebook();
    }

    /// <summary>
    /// Reports failure, clears the load-on-start flag and the reload marker, logs out of Facebook
    /// and resumes sending.
    /// </summary>
    private void ReloadToFacebookAccountFailed() {
        ReloadToFacebookAccountResult(false);
        PlayerPrefsManager.LoadPrefsOnStart = false;
        SocialMedia.LogoutFacebook();
        CustomId = string.Empty;
        PlayerPrefsManager.EnableSend();
    }

    /// <summary>
    /// Server prefs are now local. The reload flags are cleared and sending resumes, then every
    /// controller and the scene are reloaded from the new prefs before success is reported.
    /// </summary>
    void GetPrefsFromServerSuccess() {
        PlayerPrefsManager.LoadPrefsOnStart = false;
        CustomId = string.Empty;
        StandardRater.Instance.Init();
        PlayerPrefsManager.EnableSend();
        Reload();
        ReloadToFacebookAccountResult(true);
    }

    /// <summary>
    /// Logs out of PlayFab before rolling back, so the next login starts fresh.
    /// </summary>
    void GetPrefsFromServerFail(ErrorType errorType, string msg) {
        PlayerPrefsManager.EnableSend();
        PlayFabAuthentication.LogOut();
        ReloadToFacebookAccountFailed();
    }

    /// <summary>
    /// The callback is cleared after one call so a later flow cannot fire it again.
    /// </summary>
    void ReloadToFacebookAccountResult(bool value) {
        if(reloadToFacebookAccountResult != null) {
            reloadToFacebookAccountResult(value);
            reloadToFacebookAccountResult = null;
        }
    }

    public void LoginWithFacebook() {
        PlayFabAuthentication.LoginWithCustomData(new List<LoginData> { new FacebookLoginData { accessToken = SocialMedia.FacebookToken } }, LoginWithFacebookSuccess, LoginWithFacebookfail);
    }

    void LoginWithCustomId() {
        PlayFabAuthentication.LoginWithCustomID(LoginSuccess, LoginWithCustomIdFail);
    }

    /// <summary>
    /// Removing the handler before adding it keeps a single subscription, because LoginSuccess and
    /// CreateAccountFail can both call this.
    /// </summary>
    void InitTime() {
        Time.Init();
        Time.OnSpeedHackEnabled -= SpeedHackEnabled;
        Time.OnSpeedHackEnabled += SpeedHackEnabled;
    }

    void SpeedHackEnabled(float value) {
        Dictionary<string, string> keyValue = new Dictionary<string, string>(){{"DeltaTimeDifference", value.ToString()}};
        TournamentManager.RemoveFromTournament(TournamentManager.BanType.SpeedHack, keyValue);
    }

    /// <summary>
    /// Title settings are applied only when the "settings" entry is non-empty. Then server time and
    /// cloud script versions are requested, and the latter leads to PlayerPrefsManager.Init.
    /// </summary>
    void LoginSuccess() {
        string titleDataValue = PlayFabAuthentication.GetTitleDataValue(titleDataKey);
        if (!string.IsNullOrEmpty(titleDataValue)) {
            titleData = MIVEFEN.LitJson.JsonMapper.ToObject<TitleData>(titleDataValue);
            Time.DeltaTimeMaxDifference = titleData.maxDeltaTimeDiffernce;
            Time.FrameInterval = titleData.frameCountPeriod;

            PlayFabAuthentication.TokenValidTime = titleData.tokenValidTime;
        }

        InitTime();

        PlayFabAuthentication.GetTime(GetTimeSuccess, GetTimeFail);
        PlayFabAuthentication.GetCloudScriptVersions(GetCloudScriptVersionsSuccess, GetCloudScriptVersionsFail);
        if (GUIController.instance != null)
            TournamentManager.Init();
        else
        {
            StartCoroutine(InitTournamentManager());
        }

        // A display name is pushed only when the account has none or it equals the PlayFab id, and
        // a nickname is stored locally.
        if(string.IsNullOrEmpty(PlayFabAuthentication.Name) || PlayFabAuthentication.Name == PlayFabAuthentication.PlayFabId) {
            if (!string.IsNullOrEmpty(PlayerPrefsController.GetString("PlayerNickname",string.Empty))) {
                SetDisplayName();
            }
        }
        PlayFabPurchase.ResendPurchase();
    }

    IEnumerator InitTournamentManager() {
        while(GUIController.instance == null) {
            yield return null;
        }
        TournamentManager.Init();
    }

    /// <summary>
    /// Without a reload in progress this is a normal login. Otherwise the account's prefs are
    /// fetched from the server to overwrite local ones, and sending is enabled again right after
    /// the request.
    /// </summary>
    void LoginWithFacebookSuccess(AccountType accountType) {
        if (!ReloadingToFacebookAccout) {
            LoginSuccess();
        }
        else {
            PlayerPrefsManager.LoadPrefsOnStart = true;
            PlayFabFriends.ForceUpdate();
            PlayerPrefsManager.GetPrefsFromServer(GetPrefsFromServerSuccess, GetPrefsFromServerFail);
            PlayerPrefsManager.EnableSend();
        }
    }

    /// <summary>
    /// During a reload a failure rolls the reload back. Otherwise it falls back to custom-ID login,
    /// except when offline, where the network state event retries later.
    /// </summary>
    void LoginWithFacebookfail(ErrorType errorType, string msg) {
        if (ReloadingToFacebookAccout) {
            ReloadToFacebookAccountFailed();
        }
        else {
            if(errorType != ErrorType.InternetNotReachable) {
                LoginWithCustomId();
            }
        }
    }

    /// <summary>
    /// NoAccountSaved creates a new account. Other errors except being offline retry the whole
    /// login after 5 s.
    /// </summary>
    void LoginWithCustomIdFail(ErrorType errorType, string msg) {
        if (errorType == ErrorType.NoAccountSaved) {
            PlayFabAuthentication.CreateAccount(CreateAccountSucess, CreateAccountFail);
        }
        else {
            if(errorType != ErrorType.InternetNotReachable) {
                Invoke("LogIn", 5f);
            }
        }
    }

    void CreateAccountSucess(string text) {
        LoginSuccess();
    }

    /// <summary>
    /// InitTime runs even on failure so the speed-hack check is active without an account.
    /// </summary>
    void CreateAccountFail(ErrorType errorType, string msg) {
        if(errorType != ErrorType.InternetNotReachable) {
            Invoke("LoginWithCustomId", 5f);
        }
        InitTime();
    }

    /// <summary>
    /// EncryptedIntKey is the friend data key that GetData later decrypts to read MaxRace.
    /// </summary>
    void GetCloudScriptVersionsSuccess() {
        PlayerPrefsManager.Init(PlayerPrefsInitSuccess, PlayerPrefsInitDifferentDevices, PlayerPrefsInitFail);
        PlayFabFriends.Init(2f, new List<string>(), new List<string>(){PlayerPrefsController.EncryptedIntKey});
    }

    /// <summary>
    /// Offline errors retry after 5 s. Any other error still goes on to initialize
    /// PlayerPrefsManager.
    /// </summary>
    void GetCloudScriptVersionsFail(ErrorType errorType, string msg) {
        if (errorType == ErrorType.InternetNotReachable) {
            Invoke("GetCloudScriptVersions", 5f);
        }
        else {
            PlayerPrefsManager.Init(PlayerPrefsInitSuccess, PlayerPrefsInitDifferentDevices, PlayerPrefsInitFail);
        }
    }

    /// <summary>
    /// startTime is taken together with serverTime so ServerTime extrapolates from this moment. The
    /// elapsed-time check runs before the clock check.
    /// </summary>
    void GetTimeSuccess (DateTime dateTime) {
        startTime = Time.realtimeSinceStartup;
        serverTime = dateTime;
        CheckElaspedTime();
        CheckTime();
    }

    /// <summary>
    /// Compares play time since the last stored server time with the server-side time elapsed,
    /// allowing maxGameTimeDiffernce minutes. Example: one hour elapsed (3600 s) with a 5 min
    /// allowance gives 3900, so gameTime 4000 triggers removal. The first run only stores the time.
    /// </summary>
    void CheckElaspedTime() {
        string lastServerTime = PlayerPrefsController.GetString(lastServerTimeKey, string.Empty);
        if(!string.IsNullOrEmpty(lastServerTime)) {
            DateTime lastServerDate = DateTime.Parse(lastServerTime);
            SaveGameTime();
            double elasped = (ServerTime - lastServerDate).TotalSeconds;
            if(gameTime > elasped + (titleData.maxGameTimeDiffernce * 60f)) {
                Dictionary<string, string> keyValue = new Dictionary<string, string>(){{"GameTime", gameTime.ToString()}, {"ServerTime", elasped.ToString()}};
                TournamentManager.RemoveFromTournament(TournamentManager.BanType.ElapsedTime, keyValue);
            }
        }
        // The current server time is stored as the new baseline and play time is reset, so the
        // next check measures only the interval from here.
        PlayerPrefsController.SetString(lastServerTimeKey, ServerTime.ToString());
        PlayerPrefsController.SaveAll();
        ResetGameTime();
    }

    /// <summary>
    /// Absolute gap between server time and the device clock, with maxTimeDiffernce in minutes.
    /// Example: limit 10 gives 600 s, and a device 15 min ahead (900 s) is removed.
    /// </summary>
    void CheckTime() {
        float timeDiffernce = Mathf.Abs((float)(ServerTime - DateTime.Now).TotalSeconds);
        if (timeDiffernce > titleData.maxTimeDiffernce * 60f) {
            Dictionary<string, string> keyValue = new Dictionary<string, string>(){{"GameDate", DateTime.Now.ToString()}, {"ServerDate", ServerTime.ToString()}};
            TournamentManager.RemoveFromTournament(TournamentManager.BanType.Date, keyValue);
        }
    }

    /// <summary>
    /// Continues without server time. serverTime stays null, so ServerTime uses the device clock.
    /// </summary>
    void GetTimeFail(ErrorType errorType, string msg) {
        PlayFabAuthentication.GetCloudScriptVersions(GetCloudScriptVersionsSuccess, GetCloudScriptVersionsFail);
    }

    void PlayerPrefsInitSuccess() {
        PlayerPrefsController.Init();
    }

    /// <summary>
    /// Forwards the conflict if anyone is subscribed, otherwise polls every second until a
    /// subscriber appears.
    /// </summary>
    void PlayerPrefsInitDifferentDevices(PlayerPrefsData playerPrefsData) {
        if (playerPrefstDifferentDevices != null) {
            playerPrefstDifferentDevices(playerPrefsData);
            StopCoroutine("WaitForDifferentDevicesEvent");
        }
        else {
            StartCoroutine(WaitForDifferentDevicesEvent(playerPrefsData));
        }
    }

    IEnumerator WaitForDifferentDevicesEvent(PlayerPrefsData playerPrefsData) {
        while(playerPrefstDifferentDevices == null) {
            yield return new WaitForSeconds(1f);
        }
        playerPrefstDifferentDevices(playerPrefsData);
    }

    void PlayerPrefsInitFail(ErrorType errorType, string msg) {
        Invoke("InitPlayerPrefs", 5f);
    }

    /// <summary>
    /// Sending stays off during the link. Success and fail both turn it back on and call the stored
    /// callback once.
    /// </summary>
    public void LinkFacebook(LinkFacebookResult result) {
        if (SocialMedia.Logged) {
            PlayerPrefsManager.DisableSend();
            linkFacebookResult = result;
            PlayFabAuthentication.LinkFacebook(SocialMedia.FacebookToken, new List<string>() { PlayerPrefsController.EncryptedIntKey }, LinkFacebookAccountSuccess, LinkFacebookAccountFail);
        }
        else if(result != null) {
            result(false);
        }
    }

    void LinkFacebookAccountSuccess() {
        PlayFabFriends.ForceUpdate();
        CustomId = string.Empty;
        if (linkFacebookResult != null) {
            linkFacebookResult(true);
            linkFacebookResult = null;
        }
        PlayerPrefsManager.EnableSend();
    }

    /// <summary>
    /// Only a failure without user data logs out of Facebook. Any user data is handed to the
    /// callback.
    /// </summary>
    void LinkFacebookAccountFail(ErrorType errorType, string msg, FacebookUserData? user) {
        if (user == null) {
            SocialMedia.LogoutFacebook();
            CustomId = string.Empty;
        }
        if (linkFacebookResult != null) {
            linkFacebookResult(false, user);
            linkFacebookResult = null;
        }
        PlayerPrefsManager.EnableSend();
    }

    /// <summary>
    /// Same pattern as LinkFacebook, but with a caller-supplied token and no extra data keys.
    /// </summary>
    public void OverrideFacebook(string token, Action<bool> result) {
        if (SocialMedia.Logged) {
            PlayerPrefsManager.DisableSend();
            PlayFabAuthentication.OverrideFacebook(token, new List<string>(), OverrideFacebookSuccess, OverrideFacebookFail);
            overrideFacebookResult = result;
        }
        else if (result != null) {
            result(false);
        }
    }

    void OverrideFacebookSuccess() {
        PlayFabFriends.ForceUpdate();
        CustomId = string.Empty;
        if (overrideFacebookResult != null) {
            overrideFacebookResult(true);
            overrideFacebookResult = null;
        }
        PlayerPrefsManager.EnableSend();
    }

    /// <summary>
    /// Unlike a link failure, every override failure logs out of Facebook.
    /// </summary>
    void OverrideFacebookFail(ErrorType errorType, string msg) {
        SocialMedia.LogoutFacebook();
        CustomId = string.Empty;
        if (overrideFacebookResult != null) {
            overrideFacebookResult(false);
            overrideFacebookResult = null;
        }
        PlayerPrefsManager.EnableSend();
    }

    public List<FacebookFriendData> GetFriends() {
        List<FacebookFriendData> friends = new List<FacebookFriendData>();
        for(int i = 0; i < PlayFabFriends.FirendCount; i++) {
            friends.Add(GetData(PlayFabFriends.GetFriend(i)));
        }
        // The local player is ranked alongside friends. MaxRace 120 gives GP (119/50)+1 = 3 and
        // tournament (23%10)+1 = 4.
        friends.Add(new FacebookFriendData() { name = SocialMedia.FacebookName, maxGP = (PlayerDataController.MaxRace - 1)/50 + 1, maxTournament = ((PlayerDataController.MaxRace - 1) / 5) % 10 + 1, avatar = SocialMedia.Avatar });
        // After sorting, the list runs from highest GP to lowest, with tournament as the
        // tie-breaker.
        friends.Sort(FriendComparer);
        return friends;
    }

    /// <summary>
    /// A friend without the encrypted entry keeps maxGP and maxTournament at 0. With the entry but
    /// no MaxRace, both are 1. Example: MaxRace 51 gives GP (50/50)+1 = 2 and tournament (10%10)+1
    /// = 1.
    /// </summary>
    FacebookFriendData GetData(FriendData friendData) {
        FacebookFriendData friend = new FacebookFriendData() { name = friendData.facebookData.fullName, avatar = friendData.avatar };
        if (friendData.data.ContainsKey(PlayerPrefsController.EncryptedIntKey)) {
            string d = friendData.data[PlayerPrefsController.EncryptedIntKey];
            Dictionary<string,int> data = MIVEFEN.LitJson.JsonMapper.ToObject<Dictionary<string, int>> (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DecryptStringValue(PlayerPrefsController.IntKey, d));
            int maxRace = 1;
            if(data.ContainsKey("MaxRace")) {
                maxRace = data["MaxRace"];
            }
            friend.maxGP = (maxRace - 1)/50 + 1;
            friend.maxTournament = ((maxRace - 1) / 5) % 10 + 1;
        }
        return friend;
    }

    /// <summary>
    /// Orders by maxGP, higher first, then by maxTournament, higher first. Equal pairs return 0.
    /// </summary>
    int FriendComparer(FacebookFriendData x, FacebookFriendData y) {
        if(x.maxGP == y.maxGP) {
            if(x.maxTournament == y.maxTournament) {
                return 0;
            }
            return x.maxTournament > y.maxTournament ? -1 : 1;
        }
        return x.maxGP > y.maxGP ? -1 : 1;
    }

    /// <summary>
    /// Formats as "DDd HHh MMm" with absolute values, so negative spans look the same as positive
    /// ones. Example: 1 day 2 h 5 min gives "01d 02h 05m". A span of 100 days or more gives three
    /// day digits.
    /// </summary>
    public static string GetTime(TimeSpan timeSpan) {
        string time = string.Empty;
        int days = Mathf.Abs((int)timeSpan.TotalDays);
        if(days < 10) {
            time += "0";
        }
        time += days;
        time += "d ";
        int hours = Mathf.Abs(timeSpan.Hours);
        if (hours < 10) {
            time += "0";
        }
        time += hours;
        time += "h ";
        int minutes = Mathf.Abs(timeSpan.Minutes);
        if (minutes < 10) {
            time += "0";
        }
        time += minutes;
        time += "m";
        return time;
    }

    /// <summary>
    /// Rebuilds every controller from the prefs now stored locally, restores normal time scale and
    /// reloads GameScene.
    /// </summary>
    public void Reload() {
        Instantiate(GUIController.instance.loaderBlendPrefab);
        PlayerPrefsController.Init();
        PlayerAmountController.Clear();
        PlayerGearScoreController.Clear();
        AchievmentManager.Instance.LoadCollected();
        CardManager.Instance.RefreshAllCards();
        BasicUpgradeParametersDataController.Load();
        AscendManager.LoadOwnedAscends();
        CarManager.Instance.LoadCarsBlueprints();
        PerkManager.Instance.Load();
        PlayerAmountController.Instance.LoadSoftMax();
        PlayerDataController.Load();
        GarageManager.Instance.Load();
        BasicUpgradeParametersManager.UpdateTotalGearScoreFromUpgrades();
        SkillsManager.Init();
        Time.timeScale = 1f;
        SceneManager.LoadScene("GameScene");
    }

    /// <summary>
    /// Pausing saves play time and prefs. Resuming rechecks the device clock only once server time
    /// is known.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
            SaveGameTime();
            PlayerPrefsController.SaveAll();
        }
        else {
            if(serverTime.HasValue) {
                CheckTime();
            }
        }
    }

    /// <summary>
    /// The open interval is added and restarted, so repeated calls never count the same seconds
    /// twice.
    /// </summary>
    void SaveGameTime(){
        gameTime += Time.realtimeSinceStartup - gameTimeStart;
        PlayerPrefsController.SetFloat(gameTimeKey, gameTime);
        gameTimeStart = Time.realtimeSinceStartup;
    }

    void ResetGameTime() {
        gameTime = 0f;
        PlayerPrefsController.SetFloat(gameTimeKey, gameTime);
        gameTimeStart = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Filled by LitJson from the "settings" JSON, so field names must match its keys.
    /// maxGameTimeDiffernce and maxTimeDiffernce are in minutes, and invalidTokenWaitTime is in
    /// seconds, as used by Invoke.
    /// </summary>
    struct TitleData {
        public int frameCountPeriod;
        public float maxDeltaTimeDiffernce;
        public float maxGameTimeDiffernce;
        public float maxTimeDiffernce;
        public bool banPopupSwitch;
        public float invalidTokenWaitTime;
        public int maxInvalidToken;
        public int tokenValidTime;
    }
}
