using PlayFab.ClientModels;
using PlayFab;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;
using System;
using UnityEngine;
using MIVEFEN.LitJson;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    /// <summary>
    /// All state lives in static fields, so the process holds one PlayFab identity at a time. Init
    /// must run before the login, create-account and password-reset entry points, which answer
    /// ErrorType.PluginNotInitialized until it has set initialized; the other public calls go
    /// through PlayFabHelper.CheckAccess instead and report whatever ErrorType it returns with an
    /// empty message.
    /// </summary>
    public static class PlayFabAuthentication
    {
        #region Private Static Fields

        /// <summary>
        /// Session ticket of the current login, written by SetUserData and by the
        /// log-back-with-custom-id steps of the Facebook flows, each time just before the
        /// SetSessionTicket cloud script runs.
        /// </summary>
        private static string sessionTicket;

        /// <summary>
        /// Secret passed to Init and exposed read-only through TokenSecretKey; no method in this
        /// class reads it for its own work.
        /// </summary>
        private static string tokenSecretKey;

        /// <summary>
        /// Version number passed to Init, read back through Version.
        /// </summary>
        private static int appVersion;

        /// <summary>
        /// Title display name from the last SetUserData, replaced by a successful SetDisplayName;
        /// first choice of the Name property.
        /// </summary>
        private static string displayName;

        /// <summary>
        /// Account user name from SetUserData or from a successful AddUsernamePassword link; second
        /// choice of the Name property.
        /// </summary>
        private static string userName;

        /// <summary>
        /// PlayFab id from the last SetUserData; every SetUserData call first resets it to null, so
        /// it stays null when a login result carries no account info.
        /// </summary>
        private static string playFabId;

        /// <summary>
        /// Custom id of the device's account. The CustomId setter and SetUserData keep the
        /// PlayerPrefs copy in step with it, and the log-back steps of the Facebook flows read that
        /// PlayerPrefs copy rather than this field.
        /// </summary>
        private static string customId;

        #endregion

        /// <summary>
        /// The Conditional attribute removes every call to this method at compile time unless
        /// DEBUG_LOGS is defined; the body is empty in both cases.
        /// </summary>
        [Conditional("DEBUG_LOGS")]
        private static void Log(string text)
        {
        }

        #region Public Static Properties

        /// <summary>
        /// Returns the first non-empty identity in the order display name, user name, PlayFab id,
        /// and string.Empty when all three are null or empty; for example a player with no display
        /// name but a user name gets the user name. It never returns null.
        /// </summary>
        public static string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(displayName))
                {
                    return displayName;
                }

                if (!string.IsNullOrEmpty(userName))
                {
                    return userName;
                }

                if (!string.IsNullOrEmpty(playFabId))
                {
                    return playFabId;
                }

                return string.Empty;
            }
        }

        public static string PlayFabId
        {
            get { return playFabId; }
        }

        public static string CustomId
        {
            get { return customId; }
            set
            {
                customId = value;
                // The key is PlayFabHelper.prefixPlayerPref followed by the enum name of
                // AccountType.CustomID; LoginWithCustomID() and the Facebook log-back steps read
                // the same key, so changing it here would make them look elsewhere.
                PlayerPrefs.SetString(PlayFabHelper.prefixPlayerPref + AccountType.CustomID, value);
            }
        }

        public static string SessionTicket
        {
            get { return sessionTicket; }
        }

        public static string TokenSecretKey
        {
            get { return tokenSecretKey; }
        }

        public static int TokenValidTime { get; set; }

        public static int Version
        {
            get { return appVersion; }
        }

        /// <summary>
        /// Null while no Facebook account is known for the current player. SetUserData fills it
        /// with name and id, a successful link sets an empty FacebookInfo, and an unlink or a new
        /// account creation resets it to null; OverrideFacebook uses HasValue to decide whether to
        /// unlink first.
        /// </summary>
        public static FacebookInfo? FacebookInfo
        {
            get
            {
                return facebookInfo;
            }
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Looks up the title data cached by the last SetUserData; an absent key gives string.Empty
        /// instead of an exception. cloudScriptVersions is never found here because SetUserData
        /// removes it after parsing, and a null key makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public static string GetTitleDataValue(string key)
        {
            if (titleData.ContainsKey(key))
            {
                return titleData[key];
            }

            return string.Empty;
        }

        /// <summary>
        /// Forwards to PlayFabHelper.ExecuteCloudScript, tagged with
        /// ScriptType.PlayFabAuthentication, the same enum that keys
        /// PlayFabHelper.cloudScriptVersions. Every cloud-script callback in this class expects
        /// customData back as its last argument to recover its context.
        /// </summary>
        private static void ExecuteCloudScript(string functionName, Dictionary<string, object> parameters, CloudScriptResult OnSuccess, CustomDataError OnFail, object customData)
        {
            PlayFabHelper.ExecuteCloudScript(functionName, parameters, OnSuccess, OnFail, customData, ScriptType.PlayFabAuthentication);
        }

        /// <summary>
        /// Common finish for regular logins: it resets the cached identity, refills it from
        /// InfoResultPayload (requested through infoRequestParameters by every login that ends
        /// here), stores the session ticket and runs the SetSessionTicket cloud script. OnSuccess
        /// or OnFail then receives obj.CustomData, the array the login request was started with, so
        /// each flow gets its own context back. loggedIn is set by those handlers, not here.
        /// </summary>
        private static void SetUserData(LoginResult obj, CustomDataResult OnSuccess, CustomDataResult OnFail)
        {
            // customId is not in this reset list, so an account whose payload has no CustomIdInfo
            // keeps the previous custom id and its PlayerPrefs copy.
            playFabId = null;
            userName = null;
            displayName = null;
            facebookInfo = null;

            // With no payload at all, titleData keeps the values of the previous login and the
            // identity fields reset above stay null.
            if (obj.InfoResultPayload != null)
            {
                if (obj.InfoResultPayload.AccountInfo != null)
                {
                    playFabId = obj.InfoResultPayload.AccountInfo.PlayFabId;
                    userName = obj.InfoResultPayload.AccountInfo.Username;

                    if (obj.InfoResultPayload.AccountInfo.TitleInfo != null)
                    {
                        displayName = obj.InfoResultPayload.AccountInfo.TitleInfo.DisplayName;
                    }

                    if (obj.InfoResultPayload.AccountInfo.CustomIdInfo != null)
                    {
                        // The server's custom id overwrites the local copy, so later
                        // LoginWithCustomID() calls use the id of the account that just logged in.
                        customId = obj.InfoResultPayload.AccountInfo.CustomIdInfo.CustomId;
                        PlayerPrefs.SetString(PlayFabHelper.prefixPlayerPref + AccountType.CustomID, customId);
                    }

                    if (obj.InfoResultPayload.AccountInfo.FacebookInfo != null)
                    {
                        // Only name and id are copied; facebookInfo becomes non-null whenever the
                        // account reports a Facebook link.
                        facebookInfo = new FacebookInfo
                        {
                            facebookFullName = obj.InfoResultPayload.AccountInfo.FacebookInfo.FullName,
                            facebookID = obj.InfoResultPayload.AccountInfo.FacebookInfo.FacebookId
                        };
                    }
                }

                if (obj.InfoResultPayload.TitleData != null)
                {
                    // The payload's dictionary is kept as is, so the Remove call below changes
                    // this same instance.
                    titleData = obj.InfoResultPayload.TitleData;

                    // cloudScriptVersions holds JSON mapping ScriptType names to integers, and the
                    // whole version table is replaced from it. Enum.Parse is case-sensitive and
                    // throws ArgumentException for a name that is not a ScriptType member, so the
                    // title data must use the exact enum names.
                    if (titleData.ContainsKey("cloudScriptVersions"))
                    {
                        PlayFabHelper.cloudScriptVersions.Clear();
                        Dictionary<string, int> versions = LitJson.JsonMapper.ToObject<Dictionary<string, int>>(titleData["cloudScriptVersions"]);
                        foreach (KeyValuePair<string, int> item in versions)
                        {
                            PlayFabHelper.cloudScriptVersions.Add((ScriptType)System.Enum.Parse(typeof(ScriptType), item.Key), item.Value);
                        }

                        // Removing the entry keeps GetTitleDataValue from handing out the raw
                        // JSON.
                        titleData.Remove("cloudScriptVersions");
                    }
                }
                else
                {
                    // Title data was requested but none came back, so the cache is emptied rather
                    // than left with values from an earlier login.
                    titleData = new Dictionary<string, string>();
                }
            }

            sessionTicket = obj.SessionTicket;
            // The ticket is stored before the cloud script runs. The wrapper array {login
            // CustomData, OnSuccess, OnFail} has exactly three items, which is the shape both
            // SetSessionTicket handlers below test for.
            ExecuteCloudScript("SetSessionTicket", new Dictionary<string, object>(), OnSetSessionTicketWithUserDataSuccess, SetSessionTicketWithUserDataFail, new object[] { obj.CustomData, OnSuccess, OnFail });
        }

        /// <summary>
        /// Unpacks the three-item wrapper and hands item 0, the login request's CustomData, to the
        /// flow's success handler; the cloud script's return value is ignored.
        /// </summary>
        private static void OnSetSessionTicketWithUserDataSuccess(object value, object customData)
        {
            object[] arguments = (object[])customData;

            // This checks the wrapper's shape only; each flow handler then checks its own array
            // again.
            if (arguments != null && arguments.Length == 3)
            {
                CustomDataResult OnSuccess = (CustomDataResult)arguments[1];
                if (OnSuccess != null)
                {
                    OnSuccess(arguments[0]);
                }
            }
        }

        /// <summary>
        /// Counterpart of the success handler: the cloud script's errorType and msg are not
        /// forwarded, and the flow's fail handler receives only the login request's CustomData,
        /// which is why each of those handlers reports its own fixed message.
        /// </summary>
        private static void SetSessionTicketWithUserDataFail(ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;

            if (arguments != null && arguments.Length == 3)
            {
                CustomDataResult OnFail = (CustomDataResult)arguments[2];
                if (OnFail != null)
                {
                    OnFail(arguments[0]);
                }
            }
        }

        /// <summary>
        /// True from the first Init call onward; nothing in this class sets it back to false.
        /// </summary>
        public static bool Initialized
        {
            get
            {
                return initialized;
            }
        }

        /// <summary>
        /// Needs both flags, so no logged-in state is reported before Init has run.
        /// </summary>
        public static bool LoggedIn
        {
            get
            {
                return initialized && loggedIn;
            }
        }

        /// <summary>
        /// Clears only the flag. The session ticket, ids, names, title data and the custom id saved
        /// in PlayerPrefs all stay, so LoginWithCustomID() can log the same account in again.
        /// </summary>
        internal static void LogOut()
        {
            loggedIn = false;
        }

        /// <summary>
        /// Registered by Init as LitJson's string-to-double importer, so JSON string values can
        /// fill double fields: "2.5" becomes 2.5, and a non-number such as "abc" becomes -1.
        /// double.TryParse uses the current culture, so which decimal separator is accepted depends
        /// on the device settings.
        /// </summary>
        private static double ImportString(string value)
        {
            double importValue;

            if (double.TryParse(value, out importValue))
            {
                return importValue;
            }

            return -1;
        }

        /// <summary>
        /// Does no network work and must run before any login or account call. Calling it again
        /// overwrites the title id, secret and version and registers the importer again; the
        /// importer applies to LitJson mappings across the process, including the FacebookUserData
        /// parse in the Facebook link flow.
        /// </summary>
        public static void Init(string appID, string secretKey, int version)
        {
            PlayFab.PlayFabSettings.TitleId = appID;

            LitJson.JsonMapper.RegisterImporter<string, double>(ImportString);

            PlayFabPluginSettings.MaxRequestTime = 180f;// 180.0f/60.0f = 3min

            tokenSecretKey = secretKey;
            appVersion = version;

            initialized = true;
        }

        /// <summary>
        /// Fetches only the cloudScriptVersions title-data key, outside of any login. Unlike the
        /// login entry points it checks neither Init nor network reachability, and both callbacks
        /// unpack the two-item array {OnSucces, OnFail}.
        /// </summary>
        public static void GetCloudScriptVersions(EmptyResult OnSucces = null, Error OnFail = null)
        {
            GetTitleDataRequest request = new GetTitleDataRequest
            {
                Keys = new List<string> { "cloudScriptVersions" }
            };

            PlayFabClientAPI.GetTitleData(request, OnGetCloudScriptVersionSuccess, OnGetCloudScriptVersionFail, new object[] { OnSucces, OnFail });
        }

        /// <summary>
        /// The version table is cleared before parsing, so a title without the key leaves it empty
        /// rather than stale, and OnSuccess runs either way. Each key obeys the same Enum.Parse
        /// rule as in SetUserData.
        /// </summary>
        private static void OnGetCloudScriptVersionSuccess(GetTitleDataResult obj)
        {
            object[] arguments = (object[])obj.CustomData;

            if (arguments != null && arguments.Length == 2)
            {
                EmptyResult OnSuccess = (EmptyResult)arguments[0];

                PlayFabHelper.cloudScriptVersions.Clear();

                if (obj.Data.ContainsKey("cloudScriptVersions"))
                {
                    Dictionary<string, int> versions = LitJson.JsonMapper.ToObject<Dictionary<string, int>>(obj.Data["cloudScriptVersions"]);
                    foreach (KeyValuePair<string, int> item in versions)
                    {
                        PlayFabHelper.cloudScriptVersions.Add((ScriptType)System.Enum.Parse(typeof(ScriptType), item.Key), item.Value);
                    }
                }

                if (OnSuccess != null)
                {
                    OnSuccess();
                }
            }
        }

        /// <summary>
        /// Reports ErrorType.PlayFab with PlayFab's error message through item 1 of the two-item
        /// array.
        /// </summary>
        private static void OnGetCloudScriptVersionFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;

            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, obj.ErrorMessage);
                }
            }
        }

        #region Create Account

        /// <summary>
        /// Creates a new account under a random custom id and logs into it. Checks run in the order
        /// network reachability, then Init, each reporting its own ErrorType with an empty message.
        /// The three-item array {customID, OnSuccess, OnFail} travels through the login and
        /// SetUserData back to the create-account handlers.
        /// </summary>
        public static void CreateAccount(StringResult OnSuccess, Error OnFail)
        {
            if (PlayFabHelper.InternetReachability)
            {
                if (initialized)
                {
                    // The id is the local timestamp from GetDate followed by 10 to 20 random
                    // characters; for example 17 timestamp digits plus 12 random characters give a
                    // 29-character id. Two ids made in the same millisecond still differ through
                    // the random tail.
                    string customID = GetDate() + RandomString();

                    // CreateAccount = true lets PlayFab create the account. If the id already
                    // exists, the result is not NewlyCreated, and the success handler turns that
                    // into a failure.
                    LoginWithCustomIDRequest request = new LoginWithCustomIDRequest
                    {
                        TitleId = PlayFab.PlayFabSettings.TitleId,
                        CustomId = customID,
                        CreateAccount = true,
                        InfoRequestParameters = infoRequestParameters
                    };

                    PlayFabClientAPI.LoginWithCustomID(request, OnAccountLinkLoginWithCustomIDSuccess, OnAccountLinkLoginWithCustomIDFail, new object[] { customID, OnSuccess, OnFail });
                }
                else
                {
                    if (OnFail != null) { OnFail(ErrorType.PluginNotInitialized, string.Empty); }
                }
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(ErrorType.InternetNotReachable, string.Empty);
                }
            }
        }

        private static void OnAccountLinkLoginWithCustomIDSuccess(LoginResult obj)
        {
            // facebookInfo is cleared first, even when the account turns out to exist already and
            // the flow fails.
            facebookInfo = null;

            object[] arguments = (object[])obj.CustomData;

            if (arguments != null && arguments.Length == 3)
            {
                Error OnFail = (Error)arguments[2];

                // Only a newly created account continues into SetUserData. An existing one is
                // reported as ErrorType.Other, and its ticket and identity are not cached.
                if (obj.NewlyCreated)
                {
                    SetUserData(obj, OnSetUserDataCreateAccountSuccess, OnSetUserDataCreateAccountFail);
                }
                else if (OnFail != null)
                {
                    OnFail(ErrorType.Other, "Account already created");
                }
            }
        }

        /// <summary>
        /// Reached after SetSessionTicket succeeds; customData is the {customID, OnSuccess, OnFail}
        /// array from CreateAccount. Setting CustomId also writes PlayerPrefs, which lets
        /// LoginWithCustomID() find this account later, and loggedIn is set before the caller hears
        /// of success.
        /// </summary>
        private static void OnSetUserDataCreateAccountSuccess(object customData)
        {
            object[] arguments = (object[])customData;

            if (arguments != null && arguments.Length == 3)
            {
                string customID = (string)arguments[0];
                StringResult OnSuccess = (StringResult)arguments[1];

                loggedIn = true;
                CustomId = customID;

                if (OnSuccess != null)
                {
                    OnSuccess(customID);
                }
            }
        }

        /// <summary>
        /// A failed SetSessionTicket counts as a failed account creation. loggedIn is cleared even
        /// though the PlayFab login worked and SetUserData has already stored the new ticket and
        /// identity.
        /// </summary>
        private static void OnSetUserDataCreateAccountFail(object customData)
        {
            loggedIn = false;
            object[] arguments = (object[])customData;

            if (arguments != null && arguments.Length == 3)
            {
                Error OnFail = (Error)arguments[2];

                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, "Set session ticket fail.");
                }
            }
        }

        /// <summary>
        /// The login request itself failed, so no cached state has changed; PlayFab's message is
        /// passed on as ErrorType.PlayFab.
        /// </summary>
        private static void OnAccountLinkLoginWithCustomIDFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;

            if (arguments != null && arguments.Length == 3)
            {
                Error OnFail = (Error)arguments[2];

                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, obj.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Builds 10 to 20 characters, because Range's integer maximum is exclusive, from a
        /// 62-character alphabet. Each character comes from four bytes of RNGCryptoServiceProvider
        /// taken modulo the alphabet length; for example bytes that read as 125 pick index 125 % 62
        /// = 1, the letter B. UnityEngine.Random decides only the length.
        /// </summary>
        private static string RandomString()
        {
            int numLetters = UnityEngine.Random.Range(10, 21);
            string characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnoprqstuvwxyz0123456789";
            string randonString = string.Empty;
            int charactersLength = characters.Length;

            using (RNGCryptoServiceProvider generator = new RNGCryptoServiceProvider())
            {
                byte[] randomBytes = new byte[4];
                for (int i = 0; i < numLetters; i++)
                {
                    generator.GetBytes(randomBytes);
                    randonString += characters[(int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)charactersLength)];
                }
            }

            return randonString;
        }

        /// <summary>
        /// Formats local time as year, then month, day, hour, minute and second padded to two
        /// digits and milliseconds padded to three, so a month of 3 gives "03", a millisecond of 7
        /// gives "007" and 45 gives "045". With a four-digit year the result is 17 digits, and it
        /// depends on the device's time zone.
        /// </summary>
        public static string GetDate()
        {
            string date = string.Empty;
            System.DateTime time = System.DateTime.Now;
            date += time.Year;

            if (time.Month < 10) { date += "0"; }
            date += time.Month;

            if (time.Day < 10) { date += "0"; }
            date += time.Day;

            if (time.Hour < 10) { date += "0"; }
            date += time.Hour;

            if (time.Minute < 10) { date += "0"; }
            date += time.Minute;

            if (time.Second < 10) { date += "0"; }
            date += time.Second;

            // Milliseconds need two padding checks because the field is three digits wide.
            if (time.Millisecond < 10)
            {
                date += "00";
            }
            else if (time.Millisecond < 100)
            {
                date += "0";
            }
            date += time.Millisecond;

            return date;
        }

        #endregion

        #region Login

        #region Login With CustomID

        /// <summary>
        /// Logs into the account whose custom id was saved in PlayerPrefs by CreateAccount, the
        /// CustomId setter or SetUserData. Checks run in the order reachability, Init, saved id;
        /// with no saved id it fails with ErrorType.NoAccountSaved and never calls PlayFab.
        /// </summary>
        public static void LoginWithCustomID(EmptyResult OnSuccess, Error OnFail)
        {
            if (PlayFabHelper.InternetReachability)
            {
                if (initialized)
                {
                    string id = PlayerPrefs.GetString(PlayFabHelper.prefixPlayerPref + AccountType.CustomID);
                    if (!string.IsNullOrEmpty(id))
                    {
                        // CreateAccount = true here, so a saved id the server does not know
                        // produces a new account under that id instead of a failure.
                        LoginWithCustomIDRequest request = new LoginWithCustomIDRequest
                        {
                            TitleId = PlayFab.PlayFabSettings.TitleId,
                            CustomId = id,
                            CreateAccount = true,
                            InfoRequestParameters = infoRequestParameters
                        };

                        // The two-item array {OnSuccess, OnFail} is the shape
                        // OnSetUserDataCustomIDSuccess and OnSetUserDataCustomIDFail check.
                        PlayFabClientAPI.LoginWithCustomID(request, OnLoginWithCustomIDSuccess, OnLoginWithCustomIDFail, new object[] { OnSuccess, OnFail });
                    }
                    else
                    {
                        if (OnFail != null) { OnFail(ErrorType.NoAccountSaved, string.Empty); }
                    }
                }
                else
                {
                    if (OnFail != null) { OnFail(ErrorType.PluginNotInitialized, string.Empty); }
                }
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(ErrorType.InternetNotReachable, string.Empty);
                }
            }
        }

        /// <summary>
        /// Every successful custom-id login continues into SetUserData; the outcome of
        /// SetSessionTicket decides which of the two handlers below runs.
        /// </summary>
        private static void OnLoginWithCustomIDSuccess(LoginResult obj)
        {
            SetUserData(obj, OnSetUserDataCustomIDSuccess, OnSetUserDataCustomIDFail);
        }

        /// <summary>
        /// Sets loggedIn first, then calls OnSuccess from item 0 of the {OnSuccess, OnFail} array.
        /// </summary>
        private static void OnSetUserDataCustomIDSuccess(object customData)
        {
            loggedIn = true;

            object[] arguments = (object[])customData;

            if (customData != null && arguments.Length == 2)
            {
                EmptyResult OnSuccess = (EmptyResult)arguments[0];

                if (OnSuccess != null)
                {
                    OnSuccess();
                }
            }
        }

        /// <summary>
        /// Ticket registration failed, so loggedIn is cleared and the caller gets ErrorType.PlayFab
        /// with a fixed message rather than the cloud script's own.
        /// </summary>
        private static void OnSetUserDataCustomIDFail(object customData)
        {
            loggedIn = false;

            object[] arguments = (object[])customData;

            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];

                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, "Set session ticket fail.");
                }
            }
        }

        /// <summary>
        /// A PlayFab login failure leaves every cached field and the loggedIn flag as they were.
        /// </summary>
        private static void OnLoginWithCustomIDFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;

            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];

                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, obj.ErrorMessage);
                }
            }
        }

        #endregion

        #region Login With Custom Data

        /// <summary>
        /// Tries the entries of loginPriority in order, stops at the first that logs in and reports
        /// its AccountType; a failing entry, including one rejected locally for empty fields, moves
        /// on to the next. Reachability and Init are checked once up front, and a null list fails
        /// with ErrorType.Other. For example, with [Facebook, CustomID] and an empty Facebook
        /// token, the Facebook step fails at once with InvalidParams and the custom id login runs
        /// next.
        /// </summary>
        public static void LoginWithCustomData(List<LoginData> loginPriority, AccountTypeResult OnSuccess, Error OnFail)
        {
            if (PlayFabHelper.InternetReachability)
            {
                if (initialized)
                {
                    if (loginPriority != null)
                    {
                        LoginWithCustomData(loginPriority, 0, OnSuccess, OnFail);
                    }
                    else
                    {
                        if (OnFail != null) { OnFail(ErrorType.Other, "Login priority not set"); }
                    }
                }
                else
                {
                    if (OnFail != null) { OnFail(ErrorType.PluginNotInitialized, string.Empty); }
                }
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(ErrorType.InternetNotReachable, string.Empty);
                }
            }
        }

        /// <summary>
        /// Recursive step of the priority login. An index past the end means every entry failed, so
        /// the caller gets ErrorType.Other; an empty list ends here immediately. The individual
        /// errors of the failed entries are not kept.
        /// </summary>
        private static void LoginWithCustomData(List<LoginData> loginPriority, int index, AccountTypeResult OnLoginWithCustomDataSuccess, Error OnLoginWithCustomDataFail)
        {
            if (index < loginPriority.Count)
            {
                // The four-item array {loginPriority, index, success, fail} is handed to the
                // provider method, which nests it as item 3 of its own array; OnSetUserDataSuccess
                // or OnLoginFail later hand it back here unchanged.
                object[] arguments = new object[] { loginPriority, index, OnLoginWithCustomDataSuccess, OnLoginWithCustomDataFail };

                // Each case casts the entry to the LoginData subclass matching its Type, so an
                // entry whose Type disagrees with its class throws InvalidCastException.
                switch (loginPriority[index].Type)
                {
                    case AccountType.AndroidDeviceID:
                        LoginWithAndroidDeviceID((AndroidDeviceLoginData)loginPriority[index], OnLoginCustomDataSuccess, OnLoginCustomDataFail, arguments);
                        break;
                    case AccountType.CustomID:
                        LoginWithCustomID((CustomIDLoginData)loginPriority[index], OnLoginCustomDataSuccess, OnLoginCustomDataFail, arguments);
                        break;
                    case AccountType.EmailAddress:
                        LoginWithEmailAddress((EmailAddressLoginData)loginPriority[index], OnLoginCustomDataSuccess, OnLoginCustomDataFail, arguments);
                        break;
                    case AccountType.Facebook:
                        LoginWithFacebook((FacebookLoginData)loginPriority[index], OnLoginCustomDataSuccess, OnLoginCustomDataFail, arguments);
                        break;
                    case AccountType.GameCenter:
                        LoginWithGameCenter((GameCenterLoginData)loginPriority[index], OnLoginCustomDataSuccess, OnLoginCustomDataFail, arguments);
                        break;
                    case AccountType.GoogleAccount:
                        LoginWithGoogleAccount((GoogleAccountLoginData)loginPriority[index], OnLoginCustomDataSuccess, OnLoginCustomDataFail, arguments);
                        break;
                    case AccountType.IOSDeviceID:
                        LoginWithIOSDeviceID((IOSDeviceLoginData)loginPriority[index], OnLoginCustomDataSuccess, OnLoginCustomDataFail, arguments);
                        break;
                    case AccountType.Kongregate:
                        LoginWithKongregate((KongregateLoginData)loginPriority[index], OnLoginCustomDataSuccess, OnLoginCustomDataFail, arguments);
                        break;
                    case AccountType.PlayFab:
                        LoginWithPlayFab((PlayFabLoginData)loginPriority[index], OnLoginCustomDataSuccess, OnLoginCustomDataFail, arguments);
                        break;
                    case AccountType.Steam:
                        LoginWithSteam((SteamLoginData)loginPriority[index], OnLoginCustomDataSuccess, OnLoginCustomDataFail, arguments);
                        break;
                    case AccountType.Twitch:
                        LoginWithTwitch((TwitchLoginData)loginPriority[index], OnLoginCustomDataSuccess, OnLoginCustomDataFail, arguments);
                        break;
                }
            }
            else
            {
                if (OnLoginWithCustomDataFail != null) { OnLoginWithCustomDataFail(ErrorType.Other, "Non custom data succeeded"); }
            }
        }

        /// <summary>
        /// Item 2 of the four-item priority array is the caller's AccountTypeResult; it receives
        /// the provider type that succeeded.
        /// </summary>
        private static void OnLoginCustomDataSuccess(AccountType linkType, object customData = null)
        {
            object[] arguments = (object[])customData;
            if (arguments.Length == 4)
            {
                AccountTypeResult OnSuccess = (AccountTypeResult)arguments[2];

                if (OnSuccess != null)
                {
                    OnSuccess(linkType);
                }
            }
        }

        /// <summary>
        /// Advances to index + 1 with the same list and callbacks; the failed entry's errorType and
        /// msg are dropped.
        /// </summary>
        private static void OnLoginCustomDataFail(AccountType linkType, ErrorType errorType, string msg, object customData = null)
        {
            object[] arguments = (object[])customData;
            if (arguments.Length == 4)
            {
                List<LoginData> loginPriority = (List<LoginData>)arguments[0];
                int index = (int)arguments[1];
                AccountTypeResult OnSuccess = (AccountTypeResult)arguments[2];
                Error OnFail = (Error)arguments[3];

                LoginWithCustomData(loginPriority, index + 1, OnSuccess, OnFail);
            }
        }

        #endregion

        #region Login One Custom Data

        /// <summary>
        /// Uses the same provider dispatch as the priority version but for one LoginData and with
        /// no fallback; the two-item array {OnSuccess, OnFail} tells the shared provider callbacks
        /// which handlers to use.
        /// </summary>
        public static void LoginWithCustomData(LoginData loginData, EmptyResult OnSuccess, Error OnFail)
        {
            if (PlayFabHelper.InternetReachability)
            {
                if (initialized)
                {
                    object[] arguments = new object[] { OnSuccess, OnFail };

                    switch (loginData.Type)
                    {
                        case AccountType.AndroidDeviceID:
                            LoginWithAndroidDeviceID((AndroidDeviceLoginData)loginData, OnLoginSingleCustomDataSuccess, OnLoginSingleCustomDataFail, arguments);
                            break;
                        case AccountType.CustomID:
                            LoginWithCustomID((CustomIDLoginData)loginData, OnLoginSingleCustomDataSuccess, OnLoginSingleCustomDataFail, arguments);
                            break;
                        case AccountType.EmailAddress:
                        LoginWithEmailAddress((EmailAddressLoginData)loginData, OnLoginSingleCustomDataSuccess, OnLoginSingleCustomDataFail, arguments);
                        break;
                        case AccountType.Facebook:
                            LoginWithFacebook((FacebookLoginData)loginData, OnLoginSingleCustomDataSuccess, OnLoginSingleCustomDataFail, arguments);
                            break;
                        case AccountType.GameCenter:
                            LoginWithGameCenter((GameCenterLoginData)loginData, OnLoginSingleCustomDataSuccess, OnLoginSingleCustomDataFail, arguments);
                            break;
                        case AccountType.GoogleAccount:
                            LoginWithGoogleAccount((GoogleAccountLoginData)loginData, OnLoginSingleCustomDataSuccess, OnLoginSingleCustomDataFail, arguments);
                            break;
                        case AccountType.IOSDeviceID:
                            LoginWithIOSDeviceID((IOSDeviceLoginData)loginData, OnLoginSingleCustomDataSuccess, OnLoginSingleCustomDataFail, arguments);
                            break;
                        case AccountType.Kongregate:
                            LoginWithKongregate((KongregateLoginData)loginData, OnLoginSingleCustomDataSuccess, OnLoginSingleCustomDataFail, arguments);
                            break;
                        case AccountType.PlayFab:
                            LoginWithPlayFab((PlayFabLoginData)loginData, OnLoginSingleCustomDataSuccess, OnLoginSingleCustomDataFail, arguments);
                            break;
                        case AccountType.Steam:
                            LoginWithSteam((SteamLoginData)loginData, OnLoginSingleCustomDataSuccess, OnLoginSingleCustomDataFail, arguments);
                            break;
                        case AccountType.Twitch:
                            LoginWithTwitch((TwitchLoginData)loginData, OnLoginSingleCustomDataSuccess, OnLoginSingleCustomDataFail, arguments);
                            break;
                    }
                }
                else
                {
                    if (OnFail != null) { OnFail(ErrorType.PluginNotInitialized, string.Empty); }
                }
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(ErrorType.InternetNotReachable, string.Empty);
                }
            }
        }

        /// <summary>
        /// Which provider succeeded is not reported; the caller gets a plain EmptyResult.
        /// </summary>
        private static void OnLoginSingleCustomDataSuccess(AccountType linkType, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments.Length == 2)
            {
                EmptyResult OnSuccess = (EmptyResult)arguments[0];

                if (OnSuccess != null)
                {
                    OnSuccess();
                }
            }
        }

        /// <summary>
        /// Whatever errorType the provider reported, InvalidParams for empty fields included,
        /// reaches the caller as ErrorType.PlayFab together with the provider's message.
        /// </summary>
        private static void OnLoginSingleCustomDataFail(AccountType linkType, ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];

                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, msg);
                }
            }
        }

        #endregion

        /// <summary>
        /// The provider methods share one pattern. They check the required fields; if a field is
        /// empty they call OnFail synchronously with ErrorType.InvalidParams and the caller's
        /// customData. Otherwise they start the PlayFab login, here with CreateAccount = false so
        /// an unknown device id fails rather than creating an account. They pass {AccountType,
        /// OnSuccess, OnFail, customData} so the shared handlers know which provider answered.
        /// </summary>
        private static void LoginWithAndroidDeviceID(AndroidDeviceLoginData data, AuthenticationSuccess OnSuccess, AuthenticationFail OnFail, object customData = null)
        {
            if (!string.IsNullOrEmpty(data.deviceID))
            {
                LoginWithAndroidDeviceIDRequest request = new LoginWithAndroidDeviceIDRequest
                {
                    TitleId = PlayFab.PlayFabSettings.TitleId,
                    CreateAccount = false,
                    AndroidDeviceId = data.deviceID,
                    InfoRequestParameters = infoRequestParameters
                };

                // Success goes through SetUserData to OnSetUserDataSuccess and failure to
                // OnLoginFail; both read items 0 to 3 of this array.
                PlayFabClientAPI.LoginWithAndroidDeviceID(request, OnLoginWithAndroidDeviceIDLoginSuccess, OnLoginWithAndroidDeviceIDLoginFail, new object[] { AccountType.AndroidDeviceID, OnSuccess, OnFail, customData });
            }
            else
            {
                if (OnFail != null) { OnFail(AccountType.AndroidDeviceID, ErrorType.InvalidParams, string.Empty, customData); }
            }
        }

        /// <summary>
        /// Logs in with an explicit custom id from the LoginData. Unlike LoginWithCustomID(), it
        /// neither reads PlayerPrefs nor allows account creation.
        /// </summary>
        private static void LoginWithCustomID(CustomIDLoginData data, AuthenticationSuccess OnSuccess, AuthenticationFail OnFail, object customData)
        {
            if (!string.IsNullOrEmpty(data.customID))
            {
                LoginWithCustomIDRequest request = new LoginWithCustomIDRequest
                {
                    TitleId = PlayFab.PlayFabSettings.TitleId,
                    CreateAccount = false,
                    CustomId = data.customID,
                    InfoRequestParameters = infoRequestParameters
                };

                PlayFabClientAPI.LoginWithCustomID(request, OnLoginWithCustomIDLoginSuccess, OnLoginWithCustomIDLoginFail, new object[] { AccountType.CustomID, OnSuccess, OnFail, customData });
            }
            else
            {
                if (OnFail != null) { OnFail(AccountType.CustomID, ErrorType.InvalidParams, string.Empty, customData); }
            }
        }

        /// <summary>
        /// Email and password must both be non-empty; no CreateAccount value is set on this
        /// request.
        /// </summary>
        private static void LoginWithEmailAddress(EmailAddressLoginData data, AuthenticationSuccess OnSuccess, AuthenticationFail OnFail, object customData)
        {
            if (!string.IsNullOrEmpty(data.email) && !string.IsNullOrEmpty(data.password))
            {
                LoginWithEmailAddressRequest request = new LoginWithEmailAddressRequest
                {
                    TitleId = PlayFab.PlayFabSettings.TitleId,
                    Email = data.email,
                    Password = data.password,
                    InfoRequestParameters = infoRequestParameters
                };

                PlayFabClientAPI.LoginWithEmailAddress(request, OnLoginWithEmailAddressSuccess, OnLoginWithEmailAddressFail, new object[] { AccountType.EmailAddress, OnSuccess, OnFail, customData });
            }
            else
            {
                if (OnFail != null) { OnFail(AccountType.EmailAddress, ErrorType.InvalidParams, string.Empty, customData); }
            }
        }

        /// <summary>
        /// The Facebook access token is the only required field, and CreateAccount is false, so a
        /// token with no PlayFab account fails.
        /// </summary>
        private static void LoginWithFacebook(FacebookLoginData data, AuthenticationSuccess OnSuccess, AuthenticationFail OnFail, object customData)
        {
            if (!string.IsNullOrEmpty(data.accessToken))
            {
                LoginWithFacebookRequest request = new LoginWithFacebookRequest
                {
                    TitleId = PlayFab.PlayFabSettings.TitleId,
                    CreateAccount = false,
                    AccessToken = data.accessToken,
                    InfoRequestParameters = infoRequestParameters
                };

                PlayFabClientAPI.LoginWithFacebook(request, OnLoginWithFacebookSuccess, OnLoginWithFacebookFail, new object[] { AccountType.Facebook, OnSuccess, OnFail, customData });
            }
            else
            {
                if (OnFail != null) { OnFail(AccountType.Facebook, ErrorType.InvalidParams, string.Empty, customData); }
            }
        }

        /// <summary>
        /// Needs a non-empty Game Center player id.
        /// </summary>
        private static void LoginWithGameCenter(GameCenterLoginData data, AuthenticationSuccess OnSuccess, AuthenticationFail OnFail, object customData)
        {
            if (!string.IsNullOrEmpty(data.playerID))
            {
                LoginWithGameCenterRequest request = new LoginWithGameCenterRequest
                {
                    TitleId = PlayFab.PlayFabSettings.TitleId,
                    CreateAccount = false,
                    PlayerId = data.playerID,
                    InfoRequestParameters = infoRequestParameters
                };

                PlayFabClientAPI.LoginWithGameCenter(request, OnLoginWithGameCenterSuccess, OnLoginWithGameCenterFail, new object[] { AccountType.GameCenter, OnSuccess, OnFail, customData });
            }
            else
            {
                if (OnFail != null) { OnFail(AccountType.GameCenter, ErrorType.InvalidParams, string.Empty, customData); }
            }
        }

        /// <summary>
        /// The value in data.accessToken is sent as ServerAuthCode.
        /// </summary>
        private static void LoginWithGoogleAccount(GoogleAccountLoginData data, AuthenticationSuccess OnSuccess, AuthenticationFail OnFail, object customData)
        {
            if (!string.IsNullOrEmpty(data.accessToken))
            {
                LoginWithGoogleAccountRequest request = new LoginWithGoogleAccountRequest
                {
                    TitleId = PlayFab.PlayFabSettings.TitleId,
                    CreateAccount = false,
                    ServerAuthCode = data.accessToken,
                    InfoRequestParameters = infoRequestParameters
                };

                PlayFabClientAPI.LoginWithGoogleAccount(request, OnLoginWithGoogleAccountSuccess, OnLoginWithGoogleAccountFail, new object[] { AccountType.GoogleAccount, OnSuccess, OnFail, customData });
            }
            else
            {
                if (OnFail != null) { OnFail(AccountType.GoogleAccount, ErrorType.InvalidParams, string.Empty, customData); }
            }
        }

        /// <summary>
        /// Needs a non-empty iOS device id and, like the Android variant, does not create accounts.
        /// </summary>
        private static void LoginWithIOSDeviceID(IOSDeviceLoginData data, AuthenticationSuccess OnSuccess, AuthenticationFail OnFail, object customData)
        {
            if (!string.IsNullOrEmpty(data.deviceID))
            {
                LoginWithIOSDeviceIDRequest request = new LoginWithIOSDeviceIDRequest
                {
                    TitleId = PlayFab.PlayFabSettings.TitleId,
                    CreateAccount = false,
                    DeviceId = data.deviceID,
                    InfoRequestParameters = infoRequestParameters
                };

                PlayFabClientAPI.LoginWithIOSDeviceID(request, OnLoginWithIOSDeviceIDSuccess, OnLoginWithIOSDeviceIDFail, new object[] { AccountType.IOSDeviceID, OnSuccess, OnFail, customData });
            }
            else
            {
                if (OnFail != null) { OnFail(AccountType.IOSDeviceID, ErrorType.InvalidParams, string.Empty, customData); }
            }
        }

        private static void LoginWithKongregate(KongregateLoginData data, AuthenticationSuccess OnSuccess, AuthenticationFail OnFail, object customData)
        {
            // Needs both the Kongregate id and the auth ticket.
            if (!string.IsNullOrEmpty(data.kongregateID) && !string.IsNullOrEmpty(data.authTicket))
            {
                LoginWithKongregateRequest request = new LoginWithKongregateRequest
                {
                    TitleId = PlayFab.PlayFabSettings.TitleId,
                    CreateAccount = false,
                    KongregateId = data.kongregateID,
                    AuthTicket = data.authTicket,
                    InfoRequestParameters = infoRequestParameters
                };

                PlayFabClientAPI.LoginWithKongregate(request, OnLoginWithKongregateSuccess, OnLoginWithKongregateFail, new object[] { AccountType.Kongregate, OnSuccess, OnFail, customData });
            }
            else
            {
                if (OnFail != null) { OnFail(AccountType.Kongregate, ErrorType.InvalidParams, string.Empty, customData); }
            }
        }

        /// <summary>
        /// Logs in with a PlayFab user name and password, both required; no CreateAccount value is
        /// set.
        /// </summary>
        private static void LoginWithPlayFab(PlayFabLoginData data, AuthenticationSuccess OnSuccess, AuthenticationFail OnFail, object customData)
        {
            if (!string.IsNullOrEmpty(data.userName) && !string.IsNullOrEmpty(data.password))
            {
                LoginWithPlayFabRequest request = new LoginWithPlayFabRequest
                {
                    TitleId = PlayFab.PlayFabSettings.TitleId,
                    Username = data.userName,
                    Password = data.password,
                    InfoRequestParameters = infoRequestParameters
                };

                PlayFabClientAPI.LoginWithPlayFab(request, OnLoginWithPlayFabSuccess, OnLoginWithPlayFabFail, new object[] { AccountType.PlayFab, OnSuccess, OnFail, customData });
            }
            else
            {
                if (OnFail != null) { OnFail(AccountType.PlayFab, ErrorType.InvalidParams, string.Empty, customData); }
            }
        }

        /// <summary>
        /// Needs a non-empty Steam ticket.
        /// </summary>
        private static void LoginWithSteam(SteamLoginData data, AuthenticationSuccess OnSuccess, AuthenticationFail OnFail, object customData)
        {
            if (!string.IsNullOrEmpty(data.steamTicket))
            {
                LoginWithSteamRequest request = new LoginWithSteamRequest
                {
                    TitleId = PlayFab.PlayFabSettings.TitleId,
                    CreateAccount = false,
                    SteamTicket = data.steamTicket,
                    InfoRequestParameters = infoRequestParameters
                };

                PlayFabClientAPI.LoginWithSteam(request, OnLoginWithSteamSuccess, OnLoginWithSteamFail, new object[] { AccountType.Steam, OnSuccess, OnFail, customData });
            }
            else
            {
                if (OnFail != null) { OnFail(AccountType.Steam, ErrorType.InvalidParams, string.Empty, customData); }
            }
        }

        /// <summary>
        /// Starts no request: every Twitch login fails synchronously with ErrorType.Other, so the
        /// priority login skips straight to its next entry.
        /// </summary>
        private static void LoginWithTwitch(TwitchLoginData data, AuthenticationSuccess OnSuccess, AuthenticationFail OnFail, object customData)
        {
            if (OnFail != null) { OnFail(AccountType.Twitch, ErrorType.Other, "In next PF unity package", customData); }
        }

        /// <summary>
        /// The ten provider success handlers differ only in the request they answer; each routes
        /// through SetUserData to the shared OnSetUserDataSuccess and OnSetUserDataFail.
        /// </summary>
        private static void OnLoginWithAndroidDeviceIDLoginSuccess(LoginResult obj)
        {
            SetUserData(obj, OnSetUserDataSuccess, OnSetUserDataFail);
        }

        private static void OnLoginWithCustomIDLoginSuccess(LoginResult obj)
        {
            SetUserData(obj, OnSetUserDataSuccess, OnSetUserDataFail);
        }

        private static void OnLoginWithEmailAddressSuccess(LoginResult obj)
        {
            SetUserData(obj, OnSetUserDataSuccess, OnSetUserDataFail);
        }

        private static void OnLoginWithFacebookSuccess(LoginResult obj)
        {
            SetUserData(obj, OnSetUserDataSuccess, OnSetUserDataFail);
        }

        private static void OnLoginWithGameCenterSuccess(LoginResult obj)
        {
            SetUserData(obj, OnSetUserDataSuccess, OnSetUserDataFail);
        }

        private static void OnLoginWithGoogleAccountSuccess(LoginResult obj)
        {
            SetUserData(obj, OnSetUserDataSuccess, OnSetUserDataFail);
        }

        private static void OnLoginWithIOSDeviceIDSuccess(LoginResult obj)
        {
            SetUserData(obj, OnSetUserDataSuccess, OnSetUserDataFail);
        }

        private static void OnLoginWithKongregateSuccess(LoginResult obj)
        {
            SetUserData(obj, OnSetUserDataSuccess, OnSetUserDataFail);
        }

        private static void OnLoginWithPlayFabSuccess(LoginResult obj)
        {
            SetUserData(obj, OnSetUserDataSuccess, OnSetUserDataFail);
        }

        private static void OnLoginWithSteamSuccess(LoginResult obj)
        {
            SetUserData(obj, OnSetUserDataSuccess, OnSetUserDataFail);
        }

        /// <summary>
        /// customData here is the {AccountType, OnSuccess, OnFail, customData} array built by the
        /// provider method. loggedIn becomes true first; then the AuthenticationSuccess at item 1
        /// gets the provider type and item 3, the outer flow's context, for example the four-item
        /// priority array that OnLoginCustomDataSuccess expects.
        /// </summary>
        private static void OnSetUserDataSuccess(object customData)
        {
            loggedIn = true;
            object[] arguments = (object[])customData;
            // The test is Length > 2 rather than an exact count, so item 3 is optional; with only
            // three items the success callback receives null data.
            if (customData != null && arguments.Length > 2)
            {
                AccountType linkType = (AccountType)arguments[0];
                AuthenticationSuccess OnSuccess = (AuthenticationSuccess)arguments[1];
                if (OnSuccess != null)
                {
                    object data = null;
                    if (arguments.Length > 3)
                    {
                        data = arguments[3];
                    }
                    OnSuccess(linkType, data);
                }
            }
        }

        /// <summary>
        /// Ticket registration failed after a good login. loggedIn is cleared, and the
        /// AuthenticationFail at item 2 gets ErrorType.PlayFab with a fixed message plus item 3, so
        /// a priority login moves on to its next entry.
        /// </summary>
        private static void OnSetUserDataFail(object customData)
        {
            loggedIn = false; 
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length > 2)
            {
                AccountType linkType = (AccountType)arguments[0];
                AuthenticationFail OnFail = (AuthenticationFail)arguments[2];
                if (OnFail != null)
                {
                    object data = null;
                    if (arguments.Length > 3)
                    {
                        data = arguments[3];
                    }
                    OnFail(linkType, ErrorType.PlayFab, "Set session ticket fail.", data);
                }
            }
        }

        /// <summary>
        /// Each provider failure handler forwards its error unchanged to OnLoginFail.
        /// </summary>
        private static void OnLoginWithAndroidDeviceIDLoginFail(PlayFabError obj)
        {
            OnLoginFail(obj);
        }

        private static void OnLoginWithCustomIDLoginFail(PlayFabError obj)
        {
            OnLoginFail(obj);
        }

        private static void OnLoginWithEmailAddressFail(PlayFabError obj)
        {
            OnLoginFail(obj);
        }

        private static void OnLoginWithFacebookFail(PlayFabError obj)
        {
            OnLoginFail(obj);
        }

        private static void OnLoginWithGameCenterFail(PlayFabError obj)
        {
            OnLoginFail(obj);
        }

        private static void OnLoginWithGoogleAccountFail(PlayFabError obj)
        {
            OnLoginFail(obj);
        }

        private static void OnLoginWithIOSDeviceIDFail(PlayFabError obj)
        {
            OnLoginFail(obj);
        }

        private static void OnLoginWithKongregateFail(PlayFabError obj)
        {
            OnLoginFail(obj);
        }

        private static void OnLoginWithPlayFabFail(PlayFabError obj)
        {
            OnLoginFail(obj);
        }

        private static void OnLoginWithSteamFail(PlayFabError obj)
        {
            OnLoginFail(obj);
        }

        /// <summary>
        /// Reads the provider array the same way as OnSetUserDataFail but passes PlayFab's own
        /// error message; neither cached state nor loggedIn changes on this path.
        /// </summary>
        private static void OnLoginFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length > 2)
            {
                AccountType linkType = (AccountType)arguments[0];

                AuthenticationFail OnFail = (AuthenticationFail)arguments[2];
                if (OnFail != null)
                {
                    object data = null;
                    if (arguments.Length > 3)
                    {
                        data = arguments[3];
                    }
                    OnFail(linkType, ErrorType.PlayFab, obj.ErrorMessage, data);
                }
            }
        }

        #endregion

        #region Reset Password

        /// <summary>
        /// Asks PlayFab to send an account recovery email for this title, with the same
        /// reachability and Init checks as the login entry points. The address is not validated
        /// locally, so an empty one is sent as is.
        /// </summary>
        public static void ResetUserPassword(string email, EmptyResult OnSuccess, Error OnFail)
        {
            if (PlayFabHelper.InternetReachability)
            {
                if (initialized)
                {
                    SendAccountRecoveryEmailRequest request = new SendAccountRecoveryEmailRequest
                    {
                        Email = email,
                        TitleId = PlayFab.PlayFabSettings.TitleId
                    };

                    PlayFabClientAPI.SendAccountRecoveryEmail(request, OnResetUserPasswordSuccess, OnResetUserPasswordFail, new object[] { OnSuccess, OnFail });
                }
                else
                {
                    if (OnFail != null) { OnFail(ErrorType.PluginNotInitialized, string.Empty); }
                }
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(ErrorType.InternetNotReachable, string.Empty);
                }
            }
        }

        /// <summary>
        /// Unpacks the two-item array {OnSuccess, OnFail}; nothing is cached on success.
        /// </summary>
        private static void OnResetUserPasswordSuccess(SendAccountRecoveryEmailResult obj)
        {
            object[] arguments = (object[])obj.CustomData;

            if (arguments.Length == 2)
            {
                EmptyResult OnSuccess = (EmptyResult)arguments[0];

                if (OnSuccess != null)
                {
                    OnSuccess();
                }
            }
        }

        /// <summary>
        /// Reports ErrorType.PlayFab with PlayFab's message through item 1.
        /// </summary>
        private static void OnResetUserPasswordFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, obj.ErrorMessage);
                }
            }
        }

        #endregion

        #region Link

        /// <summary>
        /// Links several providers to the logged-in account one after another, collecting the types
        /// that worked and those that failed. It needs PlayFabHelper.CheckAccess to return
        /// ErrorType.None, and a null list fails with ErrorType.Other. The two lists are created
        /// here and the same instances are handed to every step, so each callback adds to them.
        /// </summary>
        public static void LinkAccounts(List<LinkData> links, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                if (links != null)
                {
                    List<AccountType> successAccounts = new List<AccountType>();
                    List<AccountType> failAccounts = new List<AccountType>();

                    LinkAccount(links, 0, successAccounts, failAccounts, OnSuccess, OnFail);
                }
                else
                {
                    if (OnFail != null) { OnFail(ErrorType.Other, "Login priority not set"); }
                }
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(error, string.Empty);
                }
            }
        }

        /// <summary>
        /// Step of the link chain: CustomID, EmailAddress, Twitch and any other type without a Link
        /// method are skipped without entering either list. At the end, one or more successes give
        /// OnSuccess both lists, while no success gives OnFail with ErrorType.Other and the fail
        /// list is not delivered. For example, [Facebook, Twitch, Steam] with Facebook linked and
        /// Steam rejected ends with success [Facebook] and fail [Steam].
        /// </summary>
        private static void LinkAccount(List<LinkData> links, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            if (index < links.Count)
            {
                switch (links[index].Type)
                {
                    case AccountType.AndroidDeviceID:
                        LinkAndroidDeviceID((AndroidDeviceLinkData)links[index], links, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.Facebook:
                        LinkFacebookAccount((FacebookLinkData)links[index], links, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.GameCenter:
                        LinkGameCenterAccount((GameCenterLinkData)links[index], links, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.GoogleAccount:
                        LinkGoogleAccount((GoogleAccountLinkData)links[index], links, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.IOSDeviceID:
                        LinkIOSDeviceID((IOSDeviceLinkData)links[index], links, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.Kongregate:
                        LinkKongregate((KongregateLinkData)links[index], links, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.PlayFab:
                        LinkPlayFab((PlayFabLinkData)links[index], links, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.Steam:
                        LinkSteamAccount((SteamLinkData)links[index], links, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.Twitch:
                        LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    default:
                        LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                }
            }
            else
            {
                if (successAccounts.Count > 0)
                {
                    if (OnSuccess != null) { OnSuccess(successAccounts, failAccounts); }
                }
                else
                {
                    if (OnFail != null)
                    {
                        OnFail(ErrorType.Other, "None account link succeeded");
                    }
                }
            }
        }

        /// <summary>
        /// Each Link method runs CheckAccess again, and if access is lost mid-chain the item is
        /// skipped without being recorded in either list. Here AddUsernamePassword attaches user
        /// name, email and password to the account. The six-item array {links, index,
        /// successAccounts, failAccounts, OnSuccess, OnFail} is the shape every link callback
        /// expects.
        /// </summary>
        private static void LinkPlayFab(PlayFabLinkData data, List<LinkData> links, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                AddUsernamePasswordRequest request = new AddUsernamePasswordRequest
                {
                    Username = data.userName,
                    Email = data.email,
                    Password = data.password
                };

                PlayFabClientAPI.AddUsernamePassword(request, OnAddUsernamePasswordSuccess, OnLinkAccountFail, new object[] { links, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// Sends data.deviceId as the Android device id; the request carries no other field.
        /// </summary>
        private static void LinkAndroidDeviceID(AndroidDeviceLinkData data, List<LinkData> links, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                LinkAndroidDeviceIDRequest request = new LinkAndroidDeviceIDRequest
                {
                    AndroidDeviceId = data.deviceId
                };

                PlayFabClientAPI.LinkAndroidDeviceID(request, OnLinkAndroidDeviceIDSuccess, OnLinkAccountFail, new object[] { links, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// Links a Facebook access token; success also marks facebookInfo as set.
        /// </summary>
        private static void LinkFacebookAccount(FacebookLinkData data, List<LinkData> links, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                LinkFacebookAccountRequest request = new LinkFacebookAccountRequest
                {
                    AccessToken = data.accessToken
                };

                PlayFabClientAPI.LinkFacebookAccount(request, OnLinkFacebookAccountSuccess, OnLinkAccountFail, new object[] { links, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// Links a Game Center id taken from data.gameCenterId.
        /// </summary>
        private static void LinkGameCenterAccount(GameCenterLinkData data, List<LinkData> links, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                LinkGameCenterAccountRequest request = new LinkGameCenterAccountRequest
                {
                    GameCenterId = data.gameCenterId
                };

                PlayFabClientAPI.LinkGameCenterAccount(request, OnLinkGameCenterAccountSuccess, OnLinkAccountFail, new object[] { links, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// data.accessToken is sent as ServerAuthCode, as in the Google login.
        /// </summary>
        private static void LinkGoogleAccount(GoogleAccountLinkData data, List<LinkData> links, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                LinkGoogleAccountRequest request = new LinkGoogleAccountRequest
                {
                    ServerAuthCode = data.accessToken
                };

                PlayFabClientAPI.LinkGoogleAccount(request, OnLinkGoogleAccountSuccess, OnLinkAccountFail, new object[] { links, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// Links the iOS device id from data.deviceId.
        /// </summary>
        private static void LinkIOSDeviceID(IOSDeviceLinkData data, List<LinkData> links, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                LinkIOSDeviceIDRequest request = new LinkIOSDeviceIDRequest
                {
                    DeviceId = data.deviceId
                };

                PlayFabClientAPI.LinkIOSDeviceID(request, OnLinkIOSDeviceIDSuccess, OnLinkAccountFail, new object[] { links, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// Sends both the Kongregate id and the auth ticket.
        /// </summary>
        private static void LinkKongregate(KongregateLinkData data, List<LinkData> links, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                LinkKongregateAccountRequest request = new LinkKongregateAccountRequest
                {
                    KongregateId = data.kongregateID,
                    AuthTicket = data.authTicket
                };

                PlayFabClientAPI.LinkKongregate(request, OnLinkKongregateSuccess, OnLinkAccountFail, new object[] { links, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// Links with the Steam ticket only.
        /// </summary>
        private static void LinkSteamAccount(SteamLinkData data, List<LinkData> links, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                LinkSteamAccountRequest request = new LinkSteamAccountRequest
                {
                    SteamTicket = data.steamTicket
                };

                PlayFabClientAPI.LinkSteamAccount(request, OnLinkSteamAccountSuccess, OnLinkAccountFail, new object[] { links, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// Caches the new user name so the Name property can fall back to it, then records PlayFab
        /// as linked and continues at the next index.
        /// </summary>
        private static void OnAddUsernamePasswordSuccess(AddUsernamePasswordResult obj)
        {
            userName = obj.Username;

            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<LinkData> links = (List<LinkData>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.PlayFab);

                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// Each link success handler records its own AccountType in successAccounts and continues
        /// the chain at index + 1 with the same lists and callbacks.
        /// </summary>
        private static void OnLinkAndroidDeviceIDSuccess(LinkAndroidDeviceIDResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<LinkData> links = (List<LinkData>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.AndroidDeviceID);

                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnLinkCustomIDSuccess(LinkCustomIDResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<LinkData> links = (List<LinkData>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.Facebook);

                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// facebookInfo becomes an empty FacebookInfo, so HasValue turns true and OverrideFacebook
        /// will unlink first, while the Facebook name and id stay empty until the next SetUserData.
        /// </summary>
        private static void OnLinkFacebookAccountSuccess(LinkFacebookAccountResult obj)
        {
            facebookInfo = new FacebookInfo();
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<LinkData> links = (List<LinkData>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.Facebook);

                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnLinkGameCenterAccountSuccess(LinkGameCenterAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<LinkData> links = (List<LinkData>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.GameCenter);

                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnLinkGoogleAccountSuccess(LinkGoogleAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<LinkData> links = (List<LinkData>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.GoogleAccount);

                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnLinkIOSDeviceIDSuccess(LinkIOSDeviceIDResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<LinkData> links = (List<LinkData>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.IOSDeviceID);

                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnLinkKongregateSuccess(LinkKongregateAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<LinkData> links = (List<LinkData>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.Kongregate);

                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnLinkSteamAccountSuccess(LinkSteamAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<LinkData> links = (List<LinkData>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.Steam);

                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// Shared failure handler for every link request: the type at the current index goes into
        /// failAccounts and the chain continues, so one rejected provider does not stop the rest.
        /// PlayFab's error message is not kept.
        /// </summary>
        private static void OnLinkAccountFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<LinkData> links = (List<LinkData>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                // The type comes from the link list at the current index, not from the PlayFab
                // error.
                failAccounts.Add(links[index].Type);

                LinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        #endregion

        #region Link Facebook

        /// <summary>
        /// Links a Facebook token to the current account. When PlayFab reports that the Facebook
        /// account already belongs to another player, the flow reads that player's data and returns
        /// it through OnFail with ErrorType.AccountAlreadyLinked. The four-item array {OnSuccess,
        /// OnFail, facebookToken, playerPrefsToShow} starts the chain.
        /// </summary>
        public static void LinkFacebook(string facebookToken, List<string> playerPrefsToShow, EmptyResult OnSuccess, LinkFacebookError OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                if (!string.IsNullOrEmpty(facebookToken))
                {
                    LinkFacebookAccountRequest request = new LinkFacebookAccountRequest
                    {
                        AccessToken = facebookToken
                    };

                    PlayFabClientAPI.LinkFacebookAccount(request, OnFacebookLinkSuccess, OnFacebookLinkFail, new object[] { OnSuccess, OnFail, facebookToken, playerPrefsToShow });
                }
                else
                {
                    if (OnFail != null)
                    {
                        OnFail(ErrorType.InvalidParams, "Facebook token is epmty", null);
                    }
                }
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(error, string.Empty, null);
                }
            }
        }

        /// <summary>
        /// Sets facebookInfo to an empty value, which marks the link without the Facebook name or
        /// id.
        /// </summary>
        private static void OnFacebookLinkSuccess(LinkFacebookAccountResult obj)
        {
            facebookInfo = new FacebookInfo();

            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 4)
            {
                EmptyResult OnSuccess = (EmptyResult)arguments[0];
                if (OnSuccess != null) { OnSuccess(); }
            }
        }

        /// <summary>
        /// There are three outcomes by PlayFab error code. LinkedAccountAlreadyClaimed logs in as
        /// the Facebook account's owner to read its data. AccountAlreadyLinked unlinks the current
        /// account's Facebook link and retries with the same array. Any other code ends with
        /// ErrorType.PlayFab.
        /// </summary>
        private static void OnFacebookLinkFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 4)
            {
                if (obj.Error == PlayFabErrorCode.LinkedAccountAlreadyClaimed)
                {
                    string facebookToken = (string)arguments[2];

                    // This login sets no TitleId or InfoRequestParameters and bypasses
                    // SetUserData, so the cached id and names still describe the device's player.
                    LoginWithFacebookRequest request = new LoginWithFacebookRequest { AccessToken = facebookToken };
                    // The array shrinks to three items, {OnSuccess, OnFail, playerPrefsToShow},
                    // which is the shape the two login handlers test.
                    PlayFabClientAPI.LoginWithFacebook(request, OnFacebookLoginSuccess, OnFacebookLoginFail, new object[] { arguments[0], arguments[1], arguments[3] });
                }
                else
                {
                    if (obj.Error == PlayFabErrorCode.AccountAlreadyLinked)
                    {
                        UnlinkFacebookAccountRequest request = new UnlinkFacebookAccountRequest();
                        // The unchanged four-item array goes along so the retry after the unlink
                        // uses the same token and callbacks.
                        PlayFabClientAPI.UnlinkFacebookAccount(request, OnUnlinkFacebookAccountBeforeLinkSuccess, OnUnlinkFacebookAccountBeforeLinkFail, arguments);
                    }
                    else
                    {
                        LinkFacebookError OnFail = (LinkFacebookError)arguments[1];
                        if (OnFail != null) { OnFail(ErrorType.PlayFab, obj.ErrorMessage, null); }
                    }
                }
            }
        }

        /// <summary>
        /// Retries LinkFacebookAccount with the stored token and the same array, so the result
        /// lands in OnFacebookLinkSuccess or OnFacebookLinkFail just like the first attempt.
        /// </summary>
        private static void OnUnlinkFacebookAccountBeforeLinkSuccess(UnlinkFacebookAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 4)
            {
                string facebookToken = (string)arguments[2];

                LinkFacebookAccountRequest request = new LinkFacebookAccountRequest { AccessToken = facebookToken };
                PlayFabClientAPI.LinkFacebookAccount(request, OnFacebookLinkSuccess, OnFacebookLinkFail, arguments);
            }
        }

        /// <summary>
        /// The unlink failed, so the caller gets ErrorType.Other with a fixed message and the link
        /// is not retried.
        /// </summary>
        private static void OnUnlinkFacebookAccountBeforeLinkFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
         
            if (arguments != null && arguments.Length == 4)
            {
                LinkFacebookError OnFail = (LinkFacebookError)arguments[1];
                if (OnFail != null)
                {
                    OnFail(ErrorType.Other, "Unlink facebook fail", null);
                }
            }
        }

        /// <summary>
        /// Runs the GetUserData cloud script for the Facebook owner, passing its PlayFab id as User
        /// and the requested PlayerPrefs keys as Keys; a null key list becomes an empty one.
        /// customData nests the three-item login array as item 0 and the owner's PlayFab id as item
        /// 1.
        /// </summary>
        private static void OnFacebookLoginSuccess(LoginResult obj)
        {
            List<string> playerPrefsToShow = null;
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 3)
            {
                playerPrefsToShow = (List<string>)arguments[2];
            }
            if (playerPrefsToShow == null)
            {
                playerPrefsToShow = new List<string>();
            }
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("User", obj.PlayFabId);
            parameters.Add("Keys", playerPrefsToShow);
            ExecuteCloudScript("GetUserData", parameters, GetUserDataSuccess, GetUserDataFail, new object[] { obj.CustomData, obj.PlayFabId });
        }

        /// <summary>
        /// Reports ErrorType.Other with a fixed message through item 1 of the three-item login
        /// array.
        /// </summary>
        private static void OnFacebookLoginFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 3)
            {
                LinkFacebookError OnFail = (LinkFacebookError)arguments[1];
                if (OnFail != null) { OnFail(ErrorType.Other, "Login with facebook fail", null); }
            }
        }

        /// <summary>
        /// Parses the cloud script's string reply into FacebookUserData, gives it an empty data
        /// dictionary when none came back, then logs back into the device's account with the custom
        /// id saved in PlayerPrefs, carrying {OnFail, data}. With no saved id there is no account
        /// to return to, so loggedIn is cleared and OnFail gets ErrorType.LogOut.
        /// </summary>
        private static void GetUserDataSuccess(object value, object customData)
        {
            object[] arguments = (object[])customData;
            if (customData != null && arguments.Length == 2)
            {
                object[] unlinkArguments = (object[])arguments[0];
                if (unlinkArguments.Length == 3)
                {
                    LinkFacebookError OnFail = (LinkFacebookError)unlinkArguments[1];
                    {
                        // LitJson's JsonMapper parses this reply, so importers registered through
                        // Init apply; the poker path uses Unity's JsonUtility instead.
                        FacebookUserData data = JsonMapper.ToObject<FacebookUserData>((string)value);
                        if (data.data == null)
                        {
                            data.data = new Dictionary<string, string>();
                        }

                        string customId = PlayerPrefs.GetString(PlayFabHelper.prefixPlayerPref + AccountType.CustomID);
                        if (!string.IsNullOrEmpty(customId))
                        {
                            // Only CustomId is set on this request; no CreateAccount or
                            // InfoRequestParameters value is set.
                            LoginWithCustomIDRequest request = new LoginWithCustomIDRequest { CustomId = customId };
                            PlayFabClientAPI.LoginWithCustomID(request, OnLoginBackWithCustomIDSuccess, OnLoginBackWithCustomIDFail, new object[] { OnFail, data });
                        }
                        else
                        {
                            loggedIn = false;
                            if (OnFail != null)
                            {
                                OnFail(ErrorType.LogOut, "Custom id is epmty", null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The last login at this point was the Facebook owner's, so the flow ends with loggedIn
        /// cleared and ErrorType.LogOut instead of the cloud script's error.
        /// </summary>
        private static void GetUserDataFail(ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;
            if (customData != null && arguments.Length == 2)
            {
                object[] unlinkArguments = (object[])arguments[0];
                if (unlinkArguments != null && unlinkArguments.Length == 3)
                {
                    LinkFacebookError OnFail = (LinkFacebookError)unlinkArguments[1];

                    loggedIn = false;
                    if (OnFail != null)
                    {
                        OnFail(ErrorType.LogOut, "Get user data fail", null);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the ticket of the device's own account again and re-registers it through
        /// SetSessionTicket, passing {OnFail, data} on unchanged; the identity fields are not
        /// refreshed because SetUserData is not used.
        /// </summary>
        private static void OnLoginBackWithCustomIDSuccess(LoginResult obj)
        {
            sessionTicket = obj.SessionTicket;
            ExecuteCloudScript("SetSessionTicket", new Dictionary<string, object>(), 
                OnSetSessionTicketAfterLinkFacebookSuccess, OnSetSessionTicketAfterLinkFacebookFail, obj.CustomData);
        }

        /// <summary>
        /// Logging back in failed, so loggedIn is cleared and the caller gets ErrorType.LogOut.
        /// </summary>
        private static void OnLoginBackWithCustomIDFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 2)
            {
                LinkFacebookError OnFail = (LinkFacebookError)arguments[0];

                loggedIn = false;
                if (OnFail != null)
                {
                    OnFail(ErrorType.LogOut, "Get user data fail", null);
                }
            }
        }

        /// <summary>
        /// The claimed-account path ends through OnFail even when every step worked:
        /// ErrorType.AccountAlreadyLinked with an empty message and the other player's
        /// FacebookUserData as the third argument.
        /// </summary>
        private static void OnSetSessionTicketAfterLinkFacebookSuccess(object value, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length == 2)
            {
                LinkFacebookError OnFail = (LinkFacebookError)arguments[0];
                FacebookUserData userData = (FacebookUserData)arguments[1];

                if (OnFail != null)
                {
                    OnFail(ErrorType.AccountAlreadyLinked, string.Empty, userData);
                }
            }
        }

        /// <summary>
        /// Ticket re-registration failed after logging back in, so the caller gets ErrorType.LogOut
        /// and loggedIn is cleared.
        /// </summary>
        private static void OnSetSessionTicketAfterLinkFacebookFail(ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length == 2)
            {
                LinkFacebookError OnFail = (LinkFacebookError)arguments[0];

                if (OnFail != null)
                {
                    loggedIn = false;
                    OnFail(ErrorType.LogOut, "Set session ticket fail", null);
                }
            }
        }

        #endregion

        #region Override Facebook

        /// <summary>
        /// Moves a Facebook link from the player who owns it onto the current account, then runs
        /// the OverrideFacebook cloud script with the owner's PlayFabId and prefsToCopy as Keys.
        /// Sequence: unlink the current account's Facebook when facebookInfo has a value, log in as
        /// the Facebook owner, unlink Facebook there, log back in with the saved custom id,
        /// re-register the ticket, link Facebook here, then run the cloud script. The four-item
        /// array {facebookToken, prefsToCopy, OnSuccess, OnFail} travels through every step, for
        /// part of the way inside a LoginResult.
        /// </summary>
        public static void OverrideFacebook(string facebookToken, List<string> prefsToCopy, EmptyResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                object[] arguments = new object[] { facebookToken, prefsToCopy, OnSuccess, OnFail };

                // The cached facebookInfo, not a server query, decides whether the first unlink
                // happens; it reflects the last SetUserData, link or unlink done in this process.
                if (!FacebookInfo.HasValue)
                {
                    LoginWithFacebookRequest request = new LoginWithFacebookRequest { AccessToken = facebookToken };
                    PlayFabClientAPI.LoginWithFacebook(request, OnLoginWithFacebookForOverrideSuccess, OnLoginWithFacebookForOverrideFail, arguments);
                }
                else
                {
                    UnlinkFacebookAccountRequest request = new UnlinkFacebookAccountRequest();
                    PlayFabClientAPI.UnlinkFacebookAccount(request, OnUnlinkFacebookAccountBeforeOverrideSuccess, OnUnlinkFacebookAccountBeforeOverrideFail, arguments);
                }
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(error, string.Empty);
                }
            }
        }

        /// <summary>
        /// With the current account's Facebook link gone, the flow continues with the Facebook
        /// login using the same array.
        /// </summary>
        private static void OnUnlinkFacebookAccountBeforeOverrideSuccess(UnlinkFacebookAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 4)
            {
                string facebookToken = (string)arguments[0];

                LoginWithFacebookRequest request = new LoginWithFacebookRequest { AccessToken = facebookToken };
                PlayFabClientAPI.LoginWithFacebook(request, OnLoginWithFacebookForOverrideSuccess, OnLoginWithFacebookForOverrideFail, arguments);
            }
        }

        /// <summary>
        /// Reports ErrorType.Other through item 3, and the Facebook login is not attempted.
        /// </summary>
        private static void OnUnlinkFacebookAccountBeforeOverrideFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;

            if (arguments != null && arguments.Length == 4)
            {
                Error OnFail = (Error)arguments[3];
                if (OnFail != null)
                {
                    OnFail(ErrorType.Other, "Unlink facebook fail");
                }
            }
        }

        /// <summary>
        /// The whole LoginResult becomes the unlink's customData, so the later handlers can read
        /// both its CustomData, the four-item array, and its PlayFabId, the owner's id. The unlink
        /// runs right after the owner's login, so it removes the link from the owner's account.
        /// </summary>
        private static void OnLoginWithFacebookForOverrideSuccess(LoginResult obj)
        {
            UnlinkFacebookAccountRequest request = new UnlinkFacebookAccountRequest();
            PlayFabClientAPI.UnlinkFacebookAccount(request, OnUnlinkFacebookForOverrideSuccess, OnUnlinkFacebookForOverrideFail, obj);
        }

        private static void OnLoginWithFacebookForOverrideFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 4)
            {
                Error OnFail = (Error)arguments[3];
                if (OnFail != null)
                {
                    OnFail(ErrorType.Other, "Login with facebook fail - " + (!string.IsNullOrEmpty(obj.ErrorMessage) ? ", " + obj.ErrorMessage : string.Empty));
                }
            }
        }

        /// <summary>
        /// Logs back into the device's account with the custom id saved in PlayerPrefs, still
        /// passing the owner's LoginResult along. An empty saved id ends the flow with loggedIn
        /// cleared and ErrorType.LogOut.
        /// </summary>
        private static void OnUnlinkFacebookForOverrideSuccess(UnlinkFacebookAccountResult obj)
        {
            string customId = PlayerPrefs.GetString(PlayFabHelper.prefixPlayerPref + AccountType.CustomID);
            if (!string.IsNullOrEmpty(customId))
            {
                LoginWithCustomIDRequest request = new LoginWithCustomIDRequest { CustomId = customId };
                PlayFabClientAPI.LoginWithCustomID(request, OnLoginWithCustomIDForFacebookLinkSuccess, OnLoginWithCustomIDForFacebookLinkFail, obj.CustomData);
            }
            else
            {
                // On this branch customData is the owner's LoginResult, so the four-item array
                // sits one level down in its CustomData.
                LoginResult serverData = (LoginResult)obj.CustomData;
                object[] arguments = (object[])serverData.CustomData;
                if (arguments != null && arguments.Length == 4)
                {
                    Error OnFail = (Error)arguments[3];
                    if (OnFail != null)
                    {
                        loggedIn = false;
                        OnFail(ErrorType.LogOut, "Custom id is epmty");
                    }
                }
            }
        }

        /// <summary>
        /// Unlinking on the owner's account failed while the owner's login is the last one, so
        /// loggedIn is cleared and ErrorType.LogOut is reported.
        /// </summary>
        private static void OnUnlinkFacebookForOverrideFail(PlayFabError obj)
        {
            LoginResult tmpDataResult = (LoginResult)obj.CustomData;
            object[] tmpData = (object[])tmpDataResult.CustomData;
            if (tmpData != null && tmpData.Length == 4)
            {
                Error OnFail = (Error)tmpData[3];
                if (OnFail != null)
                {
                    loggedIn = false;
                    OnFail(ErrorType.LogOut, "Unlink with facebook fail");
                }
            }
        }

        /// <summary>
        /// Restores and re-registers the device account's ticket. The customData passed on is still
        /// the owner's LoginResult, not this login's result.
        /// </summary>
        private static void OnLoginWithCustomIDForFacebookLinkSuccess(LoginResult obj)
        {
            sessionTicket = obj.SessionTicket;
            ExecuteCloudScript("SetSessionTicket", new Dictionary<string, object>(), 
                OnSetSessionTicketAfterOverrideFacebookSuccess, OnSetSessionTicketAfterOverrideFacebookFail, obj.CustomData);
        }

        /// <summary>
        /// Logging back in failed, so the flow stops with loggedIn cleared and ErrorType.LogOut.
        /// </summary>
        private static void OnLoginWithCustomIDForFacebookLinkFail(PlayFabError obj)
        {
            LoginResult tmpDataResult = (LoginResult)obj.CustomData;
            object[] tmpData = (object[])tmpDataResult.CustomData;
            if (tmpData != null && tmpData.Length == 4)
            {
                Error OnFail = (Error)tmpData[3];
                if (OnFail != null)
                {
                    loggedIn = false;
                    OnFail(ErrorType.LogOut, "Login with custom id fail");
                }
            }
        }

        /// <summary>
        /// Links the Facebook token to the device's account now that the owner no longer holds it,
        /// passing {prefsToCopy, OnSuccess, OnFail, owner PlayFabId}, with the id read from the
        /// owner's LoginResult.
        /// </summary>
        private static void OnSetSessionTicketAfterOverrideFacebookSuccess(object value, object customData)
        {
            LoginResult tmpDataResult = (LoginResult)customData;
            object[] tmpData = (object[])tmpDataResult.CustomData;

            if (tmpData != null && tmpData.Length == 4)
            {
                string facebookToken = (string)tmpData[0];

                LinkFacebookAccountRequest request = new LinkFacebookAccountRequest { AccessToken = facebookToken };
                PlayFabClientAPI.LinkFacebookAccount(request, OnLinkFacebookAccountForOverrideSuccess, OnLinkFacebookAccountForOverrideFail, new object[] { tmpData[1], tmpData[2], tmpData[3], tmpDataResult.PlayFabId });
            }
        }

        /// <summary>
        /// Ticket registration failed after logging back in, so the flow ends with loggedIn cleared
        /// and ErrorType.LogOut.
        /// </summary>
        private static void OnSetSessionTicketAfterOverrideFacebookFail(ErrorType errorType, string msg, object customData)
        {
            LoginResult tmpDataResult = (LoginResult)customData;
            object[] tmpData = (object[])tmpDataResult.CustomData;
            if (tmpData != null && tmpData.Length == 4)
            {
                Error OnFail = (Error)tmpData[3];
                if (OnFail != null)
                {
                    loggedIn = false;
                    OnFail(ErrorType.LogOut, "Set session ticket fail");
                }
            }
        }

        /// <summary>
        /// Calls the OverrideFacebook cloud script with the former owner's id as PlayFabId and
        /// prefsToCopy as Keys; only OnSuccess, item 1, goes along as customData.
        /// </summary>
        private static void OnLinkFacebookAccountForOverrideSuccess(LinkFacebookAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 4)
            {
                List<string> prefsToCopy = (List<string>)arguments[0];
                // Item 3 is the former owner's PlayFab id, taken from the owner's login result.
                string playfabID = (string)arguments[3];

                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("PlayFabId", playfabID);
                parameters.Add("Keys", prefsToCopy);

                ExecuteCloudScript("OverrideFacebook", parameters, OnOverrideFacebookSuccess, OnOverrideFacebookFail, arguments[1]);
            }
        }

        /// <summary>
        /// Linking failed after the owner's link had been removed; the caller gets ErrorType.Other
        /// through item 2.
        /// </summary>
        private static void OnLinkFacebookAccountForOverrideFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 4)
            {
                Error OnFail = (Error)arguments[2];
                if (OnFail != null) { OnFail(ErrorType.Other, "Link facebook fail"); }
            }
        }

        /// <summary>
        /// Calls the caller's OnSuccess, which is the customData itself; the cloud script's return
        /// value is ignored.
        /// </summary>
        private static void OnOverrideFacebookSuccess(object value, object customData)
        {
            EmptyResult OnSuccess = (EmptyResult)customData;
            if (OnSuccess != null)
            {
                OnSuccess();
            }
        }

        private static void OnOverrideFacebookFail(ErrorType errorType, string msg, object customData)
        {
            EmptyResult OnSuccess = (EmptyResult)customData;
            if (OnSuccess != null)
            {
                OnSuccess();
            }
        }

        #endregion

        #region Link Facebook Poker

        /// <summary>
        /// Variant of LinkFacebook with no unlink-and-retry branch and no PlayerPrefs keys. A
        /// claimed Facebook account leads to GetPokerUserData for its owner, and any other error
        /// ends with ErrorType.PlayFab. The three-item array is {OnSuccess, OnFail, facebookToken},
        /// and success leaves facebookInfo unchanged.
        /// </summary>
        public static void LinkFacebookAccountForPoker(string facebookToken, EmptyResult OnSuccess, LinkFacebookPokerError OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                if (!string.IsNullOrEmpty(facebookToken))
                {
                    LinkFacebookAccountRequest request = new LinkFacebookAccountRequest
                    {
                        AccessToken = facebookToken
                    };

                    PlayFabClientAPI.LinkFacebookAccount(request, OnFacebookLinkPokerSuccess, OnFacebookLinkPokerFail, new object[] { OnSuccess, OnFail, facebookToken });
                }
                else
                {
                    if (OnFail != null)
                    {
                        OnFail(ErrorType.InvalidParams, "Facebook token is epmty", null);
                    }
                }
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(error, string.Empty, null);
                }
            }
        }

        private static void OnFacebookLinkPokerSuccess(LinkFacebookAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 3)
            {
                EmptyResult OnSuccess = (EmptyResult)arguments[0];
                if (OnSuccess != null) { OnSuccess(); }
            }
        }

        /// <summary>
        /// LinkedAccountAlreadyClaimed logs in as the Facebook owner carrying {OnSuccess, OnFail};
        /// every other code, AccountAlreadyLinked included, goes straight to OnFail.
        /// </summary>
        private static void OnFacebookLinkPokerFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 3)
            {
                if (obj.Error == PlayFabErrorCode.LinkedAccountAlreadyClaimed)
                {
                    string facebookToken = (string)arguments[2];
                    LoginWithFacebookRequest request = new LoginWithFacebookRequest { AccessToken = facebookToken };
                    PlayFabClientAPI.LoginWithFacebook(request, OnLoginWithFacebookForLinkSuccess, OnLoginWithFacebookForLinkFail, new object[] { arguments[0], arguments[1] });
                }
                else
                {
                    LinkFacebookPokerError OnFail = (LinkFacebookPokerError)arguments[1];
                    if (OnFail != null) { OnFail(ErrorType.PlayFab, obj.ErrorMessage, null); }
                }
            }
        }

        /// <summary>
        /// Calls GetPokerUserData with the owner's id as User; customData nests the two-item login
        /// array and the owner's id.
        /// </summary>
        private static void OnLoginWithFacebookForLinkSuccess(LoginResult obj)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("User", obj.PlayFabId);
            ExecuteCloudScript("GetPokerUserData", parameters, GetPokerUserDataSuccess, GetPokerUserDataFail, new object[] { obj.CustomData, obj.PlayFabId });
        }

        /// <summary>
        /// Reports ErrorType.Other with a fixed message through item 1.
        /// </summary>
        private static void OnLoginWithFacebookForLinkFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 2)
            {
                LinkFacebookPokerError OnFail = (LinkFacebookPokerError)arguments[1];
                if (OnFail != null) { OnFail(ErrorType.Other, "Login with facebook fail", null); } 
            }
        }

        /// <summary>
        /// Parses the reply with Unity's JsonUtility into FacebookUserPokerData, blanks avatarId,
        /// bestTrophie and facebookID, and sets playfabID to the owner's id. It then logs back in
        /// with the saved custom id carrying {OnFail, data}; an empty saved id ends with loggedIn
        /// cleared and ErrorType.LogOut.
        /// </summary>
        private static void GetPokerUserDataSuccess(object value, object customData)
        {
            object[] arguments = (object[])customData;
            if (customData != null && arguments.Length == 2)
            {
                object[] unlinkArguments = (object[])arguments[0];
                string playFabID = (string)arguments[1];
                if (unlinkArguments.Length == 2)
                {
                    LinkFacebookPokerError OnFail = (LinkFacebookPokerError)unlinkArguments[1];
                    {
                        FacebookUserPokerData data = JsonUtility.FromJson<FacebookUserPokerData>((string)value);
                        // The chained assignment sets all three fields to string.Empty.
                        data.avatarId = data.bestTrophie = data.facebookID = string.Empty;
                        data.playfabID = playFabID;

                        string customId = PlayerPrefs.GetString(PlayFabHelper.prefixPlayerPref + AccountType.CustomID);
                        if (!string.IsNullOrEmpty(customId))
                        {
                            LoginWithCustomIDRequest request = new LoginWithCustomIDRequest { CustomId = customId };
                            PlayFabClientAPI.LoginWithCustomID(request, OnLoginBackWithCustomIDToPokerSuccess, OnLoginBackWithCustomIDToPokerFail, new object[] { OnFail, data });
                        }
                        else
                        {
                            loggedIn = false;
                            if (OnFail != null)
                            {
                                OnFail(ErrorType.LogOut, "Custom id is epmty", null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cloud script failed while the owner's login is the last one, so loggedIn is cleared
        /// and ErrorType.LogOut is reported.
        /// </summary>
        private static void GetPokerUserDataFail(ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;
            if (customData != null && arguments.Length == 2)
            {
                object[] unlinkArguments = (object[])arguments[0];
                if (unlinkArguments != null && unlinkArguments.Length == 2)
                {
                    LinkFacebookPokerError OnFail = (LinkFacebookPokerError)unlinkArguments[1];

                    loggedIn = false;
                    if (OnFail != null)
                    {
                        OnFail(ErrorType.LogOut, "Get user data fail", null);
                    }
                }
            }
        }

        /// <summary>
        /// Same restore step as OnLoginBackWithCustomIDSuccess, for the poker link path.
        /// </summary>
        private static void OnLoginBackWithCustomIDToPokerSuccess(LoginResult obj)
        {
            sessionTicket = obj.SessionTicket;
            ExecuteCloudScript("SetSessionTicket", new Dictionary<string, object>(),
                OnSetSessionTicketAfterLinkFacebookForPokerSuccess, OnSetSessionTicketAfterLinkFacebookForPokerFail, obj.CustomData);
        }

        private static void OnLoginBackWithCustomIDToPokerFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 2)
            {
                LinkFacebookPokerError OnFail = (LinkFacebookPokerError)arguments[0];

                loggedIn = false;
                if (OnFail != null)
                {
                    OnFail(ErrorType.LogOut, "Get user data fail", null);
                }
            }
        }

        /// <summary>
        /// The poker link's claimed path also ends through OnFail, with
        /// ErrorType.AccountAlreadyLinked and the owner's FacebookUserPokerData.
        /// </summary>
        private static void OnSetSessionTicketAfterLinkFacebookForPokerSuccess(object value, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length == 2)
            {
                LinkFacebookPokerError OnFail = (LinkFacebookPokerError)arguments[0];
                FacebookUserPokerData userData = (FacebookUserPokerData)arguments[1];

                if (OnFail != null)
                {
                    OnFail(ErrorType.AccountAlreadyLinked, string.Empty, userData);
                }
            }
        }

        private static void OnSetSessionTicketAfterLinkFacebookForPokerFail(ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length == 2)
            {
                LinkFacebookPokerError OnFail = (LinkFacebookPokerError)arguments[0];

                if (OnFail != null)
                {
                    loggedIn = false;
                    OnFail(ErrorType.LogOut, "Set session ticket fail", null);
                }
            }
        }

        #endregion

        #region Overrid Facebook Poker

        /// <summary>
        /// Poker variant of OverrideFacebook. It logs in as the Facebook owner straight away,
        /// without first unlinking the current account's Facebook, then unlinks it from the owner,
        /// logs back in with the saved custom id, re-registers the ticket, links Facebook here and
        /// runs OverrideFacebook with only the owner's PlayFabId. The three-item array
        /// {facebookToken, OnSuccess, OnFail} travels inside the owner's LoginResult, and the token
        /// is not checked for empty.
        /// </summary>
        public static void OverrideFacebookAccountInPoker(string facebookToken, EmptyResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                LoginWithFacebookRequest request = new LoginWithFacebookRequest { AccessToken = facebookToken };
                PlayFabClientAPI.LoginWithFacebook(request, OnLoginWithFacebookForOverrideInPokerSuccess, OnLoginWithFacebookForOverrideInPokerFail, new object[] { facebookToken, OnSuccess, OnFail });
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(error, string.Empty);
                }
            }
        }

        /// <summary>
        /// Passes the LoginResult itself to the unlink, so later steps can reach the owner's
        /// PlayFabId and the three-item array.
        /// </summary>
        private static void OnLoginWithFacebookForOverrideInPokerSuccess(LoginResult obj)
        {
            UnlinkFacebookAccountRequest request = new UnlinkFacebookAccountRequest();
            PlayFabClientAPI.UnlinkFacebookAccount(request, OnUnlinkFacebookFromPokerSuccess, OnUnlinkFacebookFromPokerFail, obj);
        }

        /// <summary>
        /// Reports ErrorType.Other through item 2.
        /// </summary>
        private static void OnLoginWithFacebookForOverrideInPokerFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 3)
            {
                Error OnFail = (Error)arguments[2];
                if (OnFail != null)
                {
                    OnFail(ErrorType.Other, "Login with facebook fail - " + (!string.IsNullOrEmpty(obj.ErrorMessage) ? ", " + obj.ErrorMessage : string.Empty));
                }
            }
        }

        /// <summary>
        /// Logs back into the device's account with the saved custom id. An empty id ends with
        /// loggedIn cleared and ErrorType.LogOut, read from the array inside the owner's
        /// LoginResult.
        /// </summary>
        private static void OnUnlinkFacebookFromPokerSuccess(UnlinkFacebookAccountResult obj)
        {
            string customId = PlayerPrefs.GetString(PlayFabHelper.prefixPlayerPref + AccountType.CustomID);
            if (!string.IsNullOrEmpty(customId))
            {
                LoginWithCustomIDRequest request = new LoginWithCustomIDRequest { CustomId = customId };
                PlayFabClientAPI.LoginWithCustomID(request, OnLoginWithCustomIDForFacebookLinkToPokerSuccess, OnLoginWithCustomIDForFacebookLinkToPokerFail, obj.CustomData);
            }
            else
            {
                LoginResult serverData = (LoginResult)obj.CustomData;
                object[] arguments = (object[])serverData.CustomData;
                if (arguments != null && arguments.Length == 3)
                {
                    Error OnFail = (Error)arguments[2];
                    if (OnFail != null)
                    {
                        loggedIn = false;
                        OnFail(ErrorType.LogOut, "Custom id is epmty");
                    }
                }
            }
        }

        /// <summary>
        /// Unlinking from the owner failed, so the flow ends with loggedIn cleared and
        /// ErrorType.LogOut.
        /// </summary>
        private static void OnUnlinkFacebookFromPokerFail(PlayFabError obj)
        {
            LoginResult tmpDataResult = (LoginResult)obj.CustomData;
            object[] tmpData = (object[])tmpDataResult.CustomData;
            if (tmpData != null && tmpData.Length == 3)
            {
                Error OnFail = (Error)tmpData[2];
                if (OnFail != null)
                {
                    loggedIn = false;
                    OnFail(ErrorType.LogOut, "Unlink with facebook fail");
                }
            }
        }

        /// <summary>
        /// Restores and re-registers the device account's ticket, passing the owner's LoginResult
        /// on.
        /// </summary>
        private static void OnLoginWithCustomIDForFacebookLinkToPokerSuccess(LoginResult obj)
        {
            sessionTicket = obj.SessionTicket;
            ExecuteCloudScript("SetSessionTicket", new Dictionary<string, object>(), OnSetSessionTicketAfterOverrideFacebookInPokerSuccess, OnSetSessionTicketAfterOverrideFacebookInPokerFail, obj.CustomData);
        }

        private static void OnLoginWithCustomIDForFacebookLinkToPokerFail(PlayFabError obj)
        {
            LoginResult tmpDataResult = (LoginResult)obj.CustomData;
            object[] tmpData = (object[])tmpDataResult.CustomData;
            if (tmpData != null && tmpData.Length == 3)
            {
                Error OnFail = (Error)tmpData[2];
                if (OnFail != null)
                {
                    loggedIn = false;
                    OnFail(ErrorType.LogOut, "Login with custom id fail");
                }
            }
        }

        /// <summary>
        /// Links Facebook to the device's account with {OnSuccess, OnFail, owner PlayFabId}.
        /// </summary>
        private static void OnSetSessionTicketAfterOverrideFacebookInPokerSuccess(object value, object customData)
        {
            LoginResult tmpDataResult = (LoginResult)customData;
            object[] tmpData = (object[])tmpDataResult.CustomData;

            if (tmpData != null && tmpData.Length == 3)
            {
                string facebookToken = (string)tmpData[0];

                LinkFacebookAccountRequest request = new LinkFacebookAccountRequest { AccessToken = facebookToken };
                PlayFabClientAPI.LinkFacebookAccount(request, OnLinkFacebookAccountForOverrideInPokerSuccess, OnLinkFacebookAccountForOverrideInPokerFail, new object[] { tmpData[1], tmpData[2], tmpDataResult.PlayFabId });
            }
        }

        private static void OnSetSessionTicketAfterOverrideFacebookInPokerFail(ErrorType errorType, string msg, object customData)
        {
            LoginResult tmpDataResult = (LoginResult)customData;
            object[] tmpData = (object[])tmpDataResult.CustomData;
            if (tmpData != null && tmpData.Length == 3)
            {
                Error OnFail = (Error)tmpData[2];
                if (OnFail != null)
                {
                    loggedIn = false;
                    OnFail(ErrorType.LogOut, "Set session ticket fail");
                }
            }
        }

        /// <summary>
        /// Runs OverrideFacebook with PlayFabId only and no Keys entry, keeping OnSuccess as
        /// customData.
        /// </summary>
        private static void OnLinkFacebookAccountForOverrideInPokerSuccess(LinkFacebookAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 3)
            {

                string playfabID = (string)arguments[2];

                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("PlayFabId", playfabID);
                ExecuteCloudScript("OverrideFacebook", parameters, OnOverrideFacebookInPokerSuccess, OnOverrideFacebookInPokerFail, arguments[0]);
            }
        }

        /// <summary>
        /// Reports ErrorType.Other through item 1.
        /// </summary>
        private static void OnLinkFacebookAccountForOverrideInPokerFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 3)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null) { OnFail(ErrorType.Other, "Link facebook fail"); }
            }
        }

        private static void OnOverrideFacebookInPokerSuccess(object value, object customData)
        {
            EmptyResult OnSuccess = (EmptyResult)customData;
            if (OnSuccess != null)
            {
                OnSuccess();
            }
        }

        private static void OnOverrideFacebookInPokerFail(ErrorType errorType, string msg, object customData)
        {
            EmptyResult OnSuccess = (EmptyResult)customData;
            if (OnSuccess != null)
            {
                OnSuccess();
            }
        }

        #endregion

        #region Unlink

        /// <summary>
        /// Unlinks the given provider types one after another, with the same CheckAccess gate,
        /// shared success and fail lists and end rule as LinkAccounts. Unlink requests carry no
        /// credentials, so the list holds bare AccountType values.
        /// </summary>
        public static void UnlinkAccounts(List<AccountType> unlinks, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                if (unlinks != null)
                {
                    List<AccountType> successAccounts = new List<AccountType>();
                    List<AccountType> failAccounts = new List<AccountType>();

                    UnlinkAccount(unlinks, 0, successAccounts, failAccounts, OnSuccess, OnFail);
                }
                else
                {
                    if (OnFail != null) { OnFail(ErrorType.Other, "Login priority not set"); }
                }
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(error, string.Empty);
                }
            }
        }

        /// <summary>
        /// PlayFab, CustomID, EmailAddress, Twitch and other types without an Unlink method are
        /// skipped without entering either list. The end report is OnSuccess with both lists when
        /// at least one unlink worked, else OnFail with ErrorType.Other.
        /// </summary>
        private static void UnlinkAccount(List<AccountType> unlinks, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            if (index < unlinks.Count)
            {
                switch (unlinks[index])
                {
                    case AccountType.AndroidDeviceID:
                        UnlinkAndroidDeviceID(unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.Facebook:
                        UnlinkFacebookAccount(unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.GameCenter:
                        UnlinkGameCenterAccount(unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.GoogleAccount:
                        UnlinkGoogleAccount(unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.IOSDeviceID:
                        UnlinkIOSDeviceID(unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.Kongregate:
                        UnlinkKongregate(unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.Steam:
                        UnlinkSteamAccount(unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    case AccountType.Twitch:
                        UnlinkAccount(unlinks, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                    default:
                        UnlinkAccount(unlinks, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
                        break;
                }
            }
            else
            {
                if (successAccounts.Count > 0)
                {
                    if (OnSuccess != null) { OnSuccess(successAccounts, failAccounts); }
                }
                else
                {
                    if (OnFail != null)
                    {
                        OnFail(ErrorType.Other, "None account unlink succeeded");
                    }
                }
            }
        }

        /// <summary>
        /// Each Unlink method checks access again and skips its item unrecorded when that check
        /// fails; the six-item array has the link chain's shape, with AccountType entries in place
        /// of LinkData.
        /// </summary>
        private static void UnlinkAndroidDeviceID(List<AccountType> unlinks, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                UnlinkAndroidDeviceIDRequest request = new UnlinkAndroidDeviceIDRequest();

                PlayFabClientAPI.UnlinkAndroidDeviceID(request, OnUnlinkAndroidDeviceIDSuccess, OnUnlinkAccountFail, new object[] { unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                UnlinkAccount(unlinks, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// The request carries no data; the unlink applies to the account of the current session.
        /// </summary>
        private static void UnlinkFacebookAccount(List<AccountType> unlinks, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                UnlinkFacebookAccountRequest request = new UnlinkFacebookAccountRequest();

                PlayFabClientAPI.UnlinkFacebookAccount(request, OnUnlinkFacebookAccountSuccess, OnUnlinkAccountFail, new object[] { unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                UnlinkAccount(unlinks, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void UnlinkGameCenterAccount(List<AccountType> unlinks, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                UnlinkGameCenterAccountRequest request = new UnlinkGameCenterAccountRequest();

                PlayFabClientAPI.UnlinkGameCenterAccount(request, OnUnlinkGameCenterAccountSuccess, OnUnlinkAccountFail, new object[] { unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                UnlinkAccount(unlinks, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void UnlinkGoogleAccount(List<AccountType> unlinks, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                UnlinkGoogleAccountRequest request = new UnlinkGoogleAccountRequest();

                PlayFabClientAPI.UnlinkGoogleAccount(request, OnUnlinkGoogleAccountSuccess, OnUnlinkAccountFail, new object[] { unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                UnlinkAccount(unlinks, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void UnlinkIOSDeviceID(List<AccountType> unlinks, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                UnlinkIOSDeviceIDRequest request = new UnlinkIOSDeviceIDRequest();

                PlayFabClientAPI.UnlinkIOSDeviceID(request, OnUnlinkIOSDeviceIDSuccess, OnUnlinkAccountFail, new object[] { unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                UnlinkAccount(unlinks, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void UnlinkKongregate(List<AccountType> unlinks, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                UnlinkKongregateAccountRequest request = new UnlinkKongregateAccountRequest();

                PlayFabClientAPI.UnlinkKongregate(request, OnUnlinkKongregateSuccess, OnUnlinkAccountFail, new object[] { unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                UnlinkAccount(unlinks, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void UnlinkSteamAccount(List<AccountType> unlinks, int index, List<AccountType> successAccounts, List<AccountType> failAccounts, AccountTypeListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                UnlinkSteamAccountRequest request = new UnlinkSteamAccountRequest();

                PlayFabClientAPI.UnlinkSteamAccount(request, OnUnlinkSteamAccountSuccess, OnUnlinkAccountFail, new object[] { unlinks, index, successAccounts, failAccounts, OnSuccess, OnFail });
            }
            else
            {
                UnlinkAccount(unlinks, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnUnlinkAndroidDeviceIDSuccess(UnlinkAndroidDeviceIDResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<AccountType> links = (List<AccountType>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.AndroidDeviceID);

                UnlinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// Clears facebookInfo before unpacking, so a later OverrideFacebook skips its own unlink
        /// step.
        /// </summary>
        private static void OnUnlinkFacebookAccountSuccess(UnlinkFacebookAccountResult obj)
        {
            facebookInfo = null;
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<AccountType> links = (List<AccountType>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.Facebook);

                UnlinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnUnlinkGameCenterAccountSuccess(UnlinkGameCenterAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<AccountType> links = (List<AccountType>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.GameCenter);

                UnlinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnUnlinkGoogleAccountSuccess(UnlinkGoogleAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<AccountType> links = (List<AccountType>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.GoogleAccount);

                UnlinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnUnlinkIOSDeviceIDSuccess(UnlinkIOSDeviceIDResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<AccountType> links = (List<AccountType>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.IOSDeviceID);

                UnlinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnUnlinkKongregateSuccess(UnlinkKongregateAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<AccountType> links = (List<AccountType>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.Kongregate);

                UnlinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        private static void OnUnlinkSteamAccountSuccess(UnlinkSteamAccountResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<AccountType> links = (List<AccountType>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                successAccounts.Add(AccountType.Steam);

                UnlinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        /// <summary>
        /// Adds the type at the current index to failAccounts and continues, mirroring
        /// OnLinkAccountFail.
        /// </summary>
        private static void OnUnlinkAccountFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 6)
            {
                List<AccountType> links = (List<AccountType>)arguments[0];
                int index = (int)arguments[1];
                List<AccountType> successAccounts = (List<AccountType>)arguments[2];
                List<AccountType> failAccounts = (List<AccountType>)arguments[3];
                AccountTypeListResult OnSuccess = (AccountTypeListResult)arguments[4];
                Error OnFail = (Error)arguments[5];
                failAccounts.Add(links[index]);

                UnlinkAccount(links, index + 1, successAccounts, failAccounts, OnSuccess, OnFail);
            }
        }

        #endregion

        #region Session ticket

        /// <summary>
        /// Runs the CheckSessionTicket cloud script after the CheckAccess gate. On failure the
        /// helper's errorType and msg pass through unchanged, unlike the login handlers, which
        /// substitute fixed messages.
        /// </summary>
        public static void CheckSessionTicket(EmptyResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                ExecuteCloudScript("CheckSessionTicket", new Dictionary<string, object>(), OnCheckSessionTicketSuccess, OnCheckSessionTicketFail, new object[] { OnSuccess, OnFail });
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(error, string.Empty);
                }
            }
        }

        /// <summary>
        /// Calls OnSuccess from item 0; the cloud script's return value is ignored.
        /// </summary>
        private static void OnCheckSessionTicketSuccess(object value, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length == 2)
            {
                EmptyResult OnSuccess = (EmptyResult)arguments[0];
                if (OnSuccess != null)
                {
                    OnSuccess();
                }
            }
        }

        private static void OnCheckSessionTicketFail(ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    OnFail(errorType, msg);
                }
            }
        }

        /// <summary>
        /// Re-registers the current session through the SetSessionTicket cloud script without a new
        /// login; the sessionTicket field is not touched.
        /// </summary>
        public static void SetSessionTicket(EmptyResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                ExecuteCloudScript("SetSessionTicket", new Dictionary<string, object>(), OnSetSessionTicketSuccess, OnSetSessionTicketFail, new object[] { OnSuccess, OnFail });
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(error, string.Empty);
                }
            }
        }

        private static void OnSetSessionTicketSuccess(object value, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length == 2)
            {
                EmptyResult OnSuccess = (EmptyResult)arguments[0];
                if (OnSuccess != null)
                {
                    OnSuccess();
                }
            }
        }

        /// <summary>
        /// Passes the cloud script's errorType and msg to item 1 unchanged.
        /// </summary>
        private static void OnSetSessionTicketFail(ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    OnFail(errorType, msg);
                }
            }
        }

        #endregion

        #region User

        /// <summary>
        /// Checks the session with PlayFabHelper.CheckSessionTicket before asking PlayFab for
        /// account info; the two-item array {OnSuccess, OnFail} goes through the helper and then
        /// serves directly as the request's CustomData.
        /// </summary>
        public static void GetAccountInfo(UserDataResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                PlayFabHelper.CheckSessionTicket(GetAccountInfoSessionSuccess, GetAccountInfoSessionFail, new object[] { OnSuccess, OnFail });
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(error, string.Empty);
                }
            }
        }

        /// <summary>
        /// Forwards customData unchanged as the GetAccountInfo CustomData, which is why
        /// OnGetAccountInfoSuccess can unpack the same two items.
        /// </summary>
        private static void GetAccountInfoSessionSuccess(object customData)
        {
            GetAccountInfoRequest request = new GetAccountInfoRequest();
            PlayFabClientAPI.GetAccountInfo(request, OnGetAccountInfoSuccess, OnGetAccountInfoFail, customData);
        }

        /// <summary>
        /// The session check failed, and its errorType and msg reach item 1 unchanged.
        /// </summary>
        private static void GetAccountInfoSessionFail(ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    OnFail(errorType, msg);
                }
            }
        }

        /// <summary>
        /// Builds a UserData holding the title display name and one AccountInfo entry per linked
        /// identity, in a fixed order: Android device, custom id, Facebook, Game Center, Google,
        /// iOS device, Kongregate, PlayFab user name, email, Steam. For example, an account with a
        /// custom id and a Facebook link gives a two-entry list. Unlike SetUserData, none of the
        /// cached fields are updated, and nothing is built when OnSuccess is null.
        /// </summary>
        private static void OnGetAccountInfoSuccess(GetAccountInfoResult obj)
        {
            object[] arguments = (object[])obj.CustomData;

            if (arguments != null && arguments.Length == 2)
            {
                UserDataResult OnSuccess = (UserDataResult)arguments[0];
                if (OnSuccess != null)
                {
                    UserData data = new UserData();
                    data.displayName = obj.AccountInfo.TitleInfo.DisplayName;
                    data.accountInfoList = new List<AccountInfo>();

                    if (obj.AccountInfo.AndroidDeviceInfo != null)
                    {
                        data.accountInfoList.Add(new AndroidDeviceInfo
                        {
                            deviceID = obj.AccountInfo.AndroidDeviceInfo.AndroidDeviceId
                        });
                    }
                    if (obj.AccountInfo.CustomIdInfo != null)
                    {
                        data.accountInfoList.Add(new CustomIdInfo
                        {
                            customID = obj.AccountInfo.CustomIdInfo.CustomId
                        });
                    }
                    if (obj.AccountInfo.FacebookInfo != null)
                    {
                        data.accountInfoList.Add(new FacebookInfo
                        {
                            facebookID = obj.AccountInfo.FacebookInfo.FacebookId,
                            facebookFullName = obj.AccountInfo.FacebookInfo.FullName
                        });
                    }

                    if (obj.AccountInfo.GameCenterInfo != null)
                    {
                        data.accountInfoList.Add(new GameCenterInfo
                        {
                            gameCenterID = obj.AccountInfo.GameCenterInfo.GameCenterId
                        });
                    }

                    if (obj.AccountInfo.GoogleInfo != null)
                    {
                        data.accountInfoList.Add(new GoogleInfo
                        {
                            googleID = obj.AccountInfo.GoogleInfo.GoogleId,
                            mail = obj.AccountInfo.GoogleInfo.GoogleEmail
                        });
                    }

                    if (obj.AccountInfo.IosDeviceInfo != null)
                    {
                        data.accountInfoList.Add(new IosDeviceInfo
                        {
                            iosDeviceInfoID = obj.AccountInfo.IosDeviceInfo.IosDeviceId
                        });
                    }

                    if (obj.AccountInfo.KongregateInfo != null)
                    {
                        data.accountInfoList.Add(new KongregateInfo
                        {
                            iosDeviceInfoID = obj.AccountInfo.KongregateInfo.KongregateId,
                            name = obj.AccountInfo.KongregateInfo.KongregateName
                        });
                    }

                    // Unlike the other entries, the PlayFab entry depends on a non-empty Username
                    // rather than on an info object being present.
                    if (!string.IsNullOrEmpty(obj.AccountInfo.Username))
                    {
                        data.accountInfoList.Add(new PlayfabInfo
                        {
                            username = obj.AccountInfo.Username
                        });
                    }

                    // The email entry needs both PrivateInfo and a non-null Email.
                    if (obj.AccountInfo.PrivateInfo != null && obj.AccountInfo.PrivateInfo.Email != null)
                    {
                        data.accountInfoList.Add(new EmailInfo
                        {
                            email = obj.AccountInfo.PrivateInfo.Email
                        });
                    }

                    if (obj.AccountInfo.SteamInfo != null)
                    {
                        data.accountInfoList.Add(new SteamInfo
                        {
                            steamId = obj.AccountInfo.SteamInfo.SteamId
                        });
                    }

                    OnSuccess(data);
                }
            }
        }

        /// <summary>
        /// Reports ErrorType.PlayFab with PlayFab's message through item 1.
        /// </summary>
        private static void OnGetAccountInfoFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;

            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, obj.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Rejects a null or empty name with ErrorType.InvalidParams before any request, then
        /// checks the session and updates the title display name. The three-item array {newName,
        /// OnSuccess, OnFail} is reduced to {OnSuccess, OnFail} for the update request.
        /// </summary>
        public static void SetDisplayName(string newName, EmptyResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                if (!string.IsNullOrEmpty(newName))
                {
                    PlayFabHelper.CheckSessionTicket(OnSetDisplayNameSessionSuccess, SetDisplayNameSessionFail, new object[] { newName, OnSuccess, OnFail });
                }
                else
                {
                    if (OnFail != null) { OnFail(ErrorType.InvalidParams, string.Empty); }
                }
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(error, string.Empty);
                }
            }
        }

        /// <summary>
        /// Starts the display-name update once the session check has passed, keeping only the two
        /// callbacks for the next step.
        /// </summary>
        private static void OnSetDisplayNameSessionSuccess(object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length == 3)
            {
                string newName = (string)arguments[0];
                UpdateUserTitleDisplayNameRequest request = new UpdateUserTitleDisplayNameRequest();
                request.DisplayName = newName;
                PlayFabClientAPI.UpdateUserTitleDisplayName(request, OnUpdateUserTitleDisplayNameSuccess, OnUpdateUserTitleDisplayNameFail, new object[] { arguments[1], arguments[2] });
            }
        }

        private static void SetDisplayNameSessionFail(ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;
            if (arguments != null && arguments.Length == 3)
            {
                Error OnFail = (Error)arguments[2];
                if (OnFail != null)
                {
                    OnFail(errorType, msg);
                }
            }
        }

        /// <summary>
        /// Caches the name PlayFab returned, so the Name property prefers it from then on.
        /// </summary>
        private static void OnUpdateUserTitleDisplayNameSuccess(UpdateUserTitleDisplayNameResult obj)
        {
            displayName = obj.DisplayName;

            object[] arguments = (object[])obj.CustomData;

            if (arguments != null && arguments.Length == 2)
            {
                EmptyResult OnSuccess = (EmptyResult)arguments[0];

                if (OnSuccess != null)
                {
                    OnSuccess();
                }
            }
        }

        /// <summary>
        /// NameNotAvailable maps to its own ErrorType with an empty message; any other error passes
        /// PlayFab's message as ErrorType.PlayFab.
        /// </summary>
        private static void OnUpdateUserTitleDisplayNameFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;

            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    if (obj.Error == PlayFabErrorCode.NameNotAvailable)
                    {
                        OnFail(ErrorType.NameNotAvailable, string.Empty);
                    }
                    else
                    {
                        OnFail(ErrorType.PlayFab, obj.ErrorMessage);
                    }
                }
            }
        }

        #endregion

        #region Frieds

        /// <summary>
        /// Fetches the player's Facebook friends through the GetFacebookFriends cloud script, then
        /// fills in per-user data still absent through repeated GetFacebookFriendsUserData calls
        /// before reporting the completed userList.
        /// </summary>
        public static void GetFacebookFriends(FacebookUserPOkerDataListResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                ExecuteCloudScript("GetFacebookFriends", new Dictionary<string, object>(), GetFacebookFriendsSuccess, GetFacebookFriendsFail, new object[] { OnSuccess, OnFail });
            }
            else
            {
                if (OnFail != null)
                {
                    OnFail(error, string.Empty);
                }
            }
        }

        /// <summary>
        /// The reply is JSON with userList and userWithoutDataList, and each userList entry gets
        /// its null strings replaced by empty ones. If userWithoutDataList has entries, those users
        /// are sent back as Users and the merge continues in GetFacebookFriendsUserPokerDataSuccess
        /// with {list, OnSuccess, OnFail}; otherwise userList goes straight to OnSuccess.
        /// </summary>
        private static void GetFacebookFriendsSuccess(object value, object customData)
        {
            object[] arguments = (object[])customData;
            if (customData != null && arguments.Length == 2)
            {
                FacebookUserPOkerDataListResult OnSuccess = (FacebookUserPOkerDataListResult)arguments[0];

                // value.ToString() is parsed with Unity's JsonUtility, so the reply's member names
                // must match the fields of FacebookUserPokerDataList.
                FacebookUserPokerDataList currentFacebookUserDataList = JsonUtility.FromJson<FacebookUserPokerDataList>(value.ToString());
                for (int i = 0; i < currentFacebookUserDataList.userList.Count; i++)
                {
                    // The normalised entry is written back at the same index.
                    currentFacebookUserDataList.userList[i] = CheckFacebookUserPokerData(currentFacebookUserDataList.userList[i]);
                }

                if (currentFacebookUserDataList.userWithoutDataList.Count > 0)
                {
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    parameters.Add("Users", currentFacebookUserDataList.userWithoutDataList);

                    ExecuteCloudScript("GetFacebookFriendsUserData", parameters, GetFacebookFriendsUserPokerDataSuccess, GetFacebookFriendsUserDataFail, new object[] { currentFacebookUserDataList, arguments[0], arguments[1] });
                }
                else
                {
                    if (OnSuccess != null)
                    {
                        OnSuccess(currentFacebookUserDataList.userList);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces null soft, avatarId and bestTrophie with string.Empty and returns the result;
        /// every other field is left as it is.
        /// </summary>
        private static FacebookUserPokerData CheckFacebookUserPokerData(FacebookUserPokerData userData)
        {
            if (userData.soft == null)
            {
                userData.soft = string.Empty;
            }
            if (userData.avatarId == null)
            {
                userData.avatarId = string.Empty;
            }
            if (userData.bestTrophie == null)
            {
                userData.bestTrophie = string.Empty;
            }

            return userData;
        }

        private static void GetFacebookFriendsFail(ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;
            if (customData != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    OnFail(errorType, msg);
                }
            }
        }

        /// <summary>
        /// Merges one extra batch: for each returned user, the accumulated entry with the same
        /// playfabID takes its avatarId, bestTrophie, lv and soft, and returned users not already
        /// in the list are dropped. For example, if the list holds A and B and the reply has B and
        /// C, only B changes. userWithoutDataList is then replaced by the reply's list, and the
        /// cloud script runs again until that list comes back empty.
        /// </summary>
        private static void GetFacebookFriendsUserPokerDataSuccess(object value, object customData)
        {
            object[] arguments = (object[])customData;
            if (customData != null && arguments.Length == 3)
            {
                FacebookUserPokerDataList currentFacebookUserDataList = (FacebookUserPokerDataList)arguments[0];
                FacebookUserPOkerDataListResult OnSuccess = (FacebookUserPOkerDataListResult)arguments[1];

                FacebookUserPokerDataList currentFacebookUserDataList2 = JsonUtility.FromJson<FacebookUserPokerDataList>(value.ToString());
                for (int index = 0; index < currentFacebookUserDataList2.userList.Count; index++)
                {
                    currentFacebookUserDataList2.userList[index] = CheckFacebookUserPokerData(currentFacebookUserDataList2.userList[index]);

                    // The lambda captures index, but FindIndex runs at once within the same
                    // iteration, so each search uses the current user's playfabID.
                    int find = currentFacebookUserDataList.userList.FindIndex(x => x.playfabID == currentFacebookUserDataList2.userList[index].playfabID);
                    if (find >= 0)
                    {
                        FacebookUserPokerData usrData = currentFacebookUserDataList.userList[find];
                        usrData.avatarId = currentFacebookUserDataList2.userList[index].avatarId;
                        usrData.bestTrophie = currentFacebookUserDataList2.userList[index].bestTrophie;
                        usrData.lv = currentFacebookUserDataList2.userList[index].lv;
                        usrData.soft = currentFacebookUserDataList2.userList[index].soft;
                        // The modified entry is stored back at the position FindIndex returned.
                        currentFacebookUserDataList.userList[find] = usrData;
                    }
                }

                currentFacebookUserDataList.userWithoutDataList = currentFacebookUserDataList2.userWithoutDataList;
                if (currentFacebookUserDataList.userWithoutDataList.Count > 0)
                {
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    parameters.Add("Users", currentFacebookUserDataList.userWithoutDataList);

                    ExecuteCloudScript("GetFacebookFriendsUserData", parameters, GetFacebookFriendsUserPokerDataSuccess, GetFacebookFriendsUserDataFail, new object[] { currentFacebookUserDataList, arguments[1], arguments[2] });
                }
                else
                {
                    if (OnSuccess != null)
                    {
                        OnSuccess(currentFacebookUserDataList.userList);
                    }
                }
            }
        }

        /// <summary>
        /// Passes errorType on unchanged and prefixes the message with a fixed label naming this
        /// step.
        /// </summary>
        private static void GetFacebookFriendsUserDataFail(ErrorType errorType, string msg, object customData)
        {
            object[] arguments = (object[])customData;
            if (customData != null && arguments.Length == 3)
            {
                Error OnFail = (Error)arguments[2];
                if (OnFail != null)
                {
                    OnFail(errorType, "GetFacebookFriendsUserDataFail fail: " + msg);
                }
            }
        }

        #endregion

        #region Get Time

        /// <summary>
        /// Returns PlayFab's server time through DateTimeResult after the CheckAccess gate, with
        /// {OnSuccess, OnFail} as CustomData.
        /// </summary>
        public static void GetTime(DateTimeResult OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                GetTimeRequest request = new GetTimeRequest();
                PlayFabClientAPI.GetTime(request, OnGetTimeSuccess, OnGetTimeFail, new object[] { OnSuccess, OnFail });
            }
            else
            {
                if (OnFail != null) { OnFail(error, string.Empty); }
            }
        }

        private static void OnGetTimeSuccess(GetTimeResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 2)
            {
                DateTimeResult OnSuccess = (DateTimeResult)arguments[0];
                if (OnSuccess != null)
                {
                    OnSuccess(obj.Time);
                }
            }
        }

        /// <summary>
        /// Reports ErrorType.PlayFab with PlayFab's message through item 1.
        /// </summary>
        private static void OnGetTimeFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, obj.ErrorMessage);
                }
            }
        }

        #endregion

        #region Items

        /// <summary>
        /// Hands PlayFab's GetUserInventoryResult to OnSuccess as is; nothing is cached here.
        /// </summary>
        public static void GetUserInventory(Action<GetUserInventoryResult> OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                GetUserInventoryRequest request = new GetUserInventoryRequest();
                PlayFabClientAPI.GetUserInventory(request, OnGetUserInventorySuccess, OnGetUserInventoryFail, new object[] { OnSuccess, OnFail });
            }
            else
            {
                if (OnFail != null) { OnFail(error, string.Empty); }
            }
        }

        private static void OnGetUserInventorySuccess(GetUserInventoryResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 2)
            {
                Action<GetUserInventoryResult> OnSuccess = (Action<GetUserInventoryResult>) arguments[0];
                if (OnSuccess != null)
                {
                    OnSuccess(obj);
                }
            }
        }

        private static void OnGetUserInventoryFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, obj.ErrorMessage);
                }
            }
        }

        #endregion

        #region Virtual Currency

        /// <summary>
        /// Adds amount of the given currency through the client API and hands back PlayFab's
        /// ModifyUserVirtualCurrencyResult. Inside this method, AddUserVirtualCurrencyRequest in
        /// the new expression names the PlayFab request type, not this method.
        /// </summary>
        public static void AddUserVirtualCurrencyRequest(string virtualCurrency, int amount, System.Action<ModifyUserVirtualCurrencyResult> OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                AddUserVirtualCurrencyRequest request = new AddUserVirtualCurrencyRequest { VirtualCurrency = virtualCurrency, Amount = amount };
                PlayFabClientAPI.AddUserVirtualCurrency(request, OnAddUserVirtualCurrencySuccess, OnAddUserVirtualCurrencyFail, new object[] { OnSuccess, OnFail });
            }
            else
            {
                if (OnFail != null) { OnFail(error, string.Empty); }
            }
        }

        private static void OnAddUserVirtualCurrencySuccess(ModifyUserVirtualCurrencyResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 2)
            {
                System.Action<ModifyUserVirtualCurrencyResult> OnSuccess = (System.Action<ModifyUserVirtualCurrencyResult>)arguments[0];
                if (OnSuccess != null)
                {
                    OnSuccess(obj);
                }
            }
        }

        private static void OnAddUserVirtualCurrencyFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, obj.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Same shape as the add call but for subtraction; amount is passed to PlayFab without any
        /// local range check.
        /// </summary>
        public static void SubtractUserVirtualCurrency(string virtualCurrency, int amount, System.Action<ModifyUserVirtualCurrencyResult> OnSuccess, Error OnFail)
        {
            ErrorType error = PlayFabHelper.CheckAccess();
            if (error == ErrorType.None)
            {
                SubtractUserVirtualCurrencyRequest request = new SubtractUserVirtualCurrencyRequest { VirtualCurrency = virtualCurrency, Amount = amount };
                PlayFabClientAPI.SubtractUserVirtualCurrency(request, OnSubtractUserVirtualCurrencySuccess, OnSubtractUserVirtualCurrencyFail, new object[] { OnSuccess, OnFail });
            }
            else
            {
                if (OnFail != null) { OnFail(error, string.Empty); }
            }
        }

        private static void OnSubtractUserVirtualCurrencySuccess(ModifyUserVirtualCurrencyResult obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 2)
            {
                System.Action<ModifyUserVirtualCurrencyResult> OnSuccess = (System.Action<ModifyUserVirtualCurrencyResult>)arguments[0];
                if (OnSuccess != null)
                {
                    OnSuccess(obj);
                }
            }
        }

        private static void OnSubtractUserVirtualCurrencyFail(PlayFabError obj)
        {
            object[] arguments = (object[])obj.CustomData;
            if (arguments != null && arguments.Length == 2)
            {
                Error OnFail = (Error)arguments[1];
                if (OnFail != null)
                {
                    OnFail(ErrorType.PlayFab, obj.ErrorMessage);
                }
            }
        }

        #endregion

        #endregion

        #region Private Fields

        /// <summary>
        /// Declared after its uses, which is fine: static field initializers run before any static
        /// member of the class is used.
        /// </summary>
        private static FacebookInfo? facebookInfo = null;

        /// <summary>
        /// Sent with every login that ends in SetUserData so the result carries account info and
        /// title data. Turning either flag off leaves the matching cached fields null or the title
        /// data empty.
        /// </summary>
        private static GetPlayerCombinedInfoRequestParams infoRequestParameters = new GetPlayerCombinedInfoRequestParams { GetUserAccountInfo = true, GetTitleData = true };

        /// <summary>
        /// Each SetUserData with a payload replaces this dictionary rather than merging into it.
        /// </summary>
        private static Dictionary<string, string> titleData = new Dictionary<string, string>();

        /// <summary>
        /// Set only by Init.
        /// </summary>
        private static bool initialized = false;

        /// <summary>
        /// Set true by the success handlers that run after SetSessionTicket. It is cleared by their
        /// failures, by LogOut, and by the Facebook flows when they cannot end on the device's own
        /// account.
        /// </summary>
        private static bool loggedIn = false;
        #endregion
    }
}
