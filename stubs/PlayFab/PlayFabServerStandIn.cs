// Stand-in for the PlayFab server itself (not an SDK type): a small in-memory server that the
// PlayFabClientAPI stand-in talks to. Accounts are found by their linked ids (custom id, device ids,
// Facebook token, Google auth code ...); the one of the last login is the session's account. Title
// data, display names, links and virtual currency are stored and answered as set; so are the cloud
// scripts that keep only the caller's own session ticket and player prefs. Other cloud scripts and
// receipt validation, which only the real server's own scripts could answer, fail with an error.
// Its clock runs with the game's simulated real time (UnityEngine.Time.realtimeSinceStartup) and is saved
// with its state: the next start goes on from the saved time plus the wall-clock time since, never back.
// Reset/Load/Save/SetTitleData/GetAccount are stand-in-only hooks for the host and tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using PlayFab.ClientModels;
using PlayFab.Json;

namespace PlayFab
{
    public static class PlayFabServerStandIn
    {
        public class Account
        {
            public string PlayFabId { get; set; }
            public Dictionary<string, string> Links { get; set; } = new Dictionary<string, string>();
            public string Username { get; set; }
            public string Email { get; set; }
            public string Password { get; set; }
            public string DisplayName { get; set; }
            public Dictionary<string, int> VirtualCurrency { get; set; } = new Dictionary<string, int>();
            /// <summary>The player prefs the cloud scripts store, by pref key.</summary>
            public Dictionary<string, string> UserData { get; set; } = new Dictionary<string, string>();
            /// <summary>The ticket last stored by "SetSessionTicket"; a session holding another is stale.</summary>
            public string SessionTicket { get; set; }
            /// <summary>The device that last sent the prefs, as "UpdateUserData" got it.</summary>
            public Dictionary<string, string> Revision { get; set; }
        }

        private class State
        {
            public List<Account> Accounts { get; set; } = new List<Account>();
            public Dictionary<string, string> TitleData { get; set; } = new Dictionary<string, string>();
            /// <summary>The server's time when the state was saved, and the wall clock's then.</summary>
            public DateTime Clock { get; set; }
            public DateTime SavedAt { get; set; }
        }

        internal class ServerError : Exception
        {
            public readonly PlayFabErrorCode Code;

            public ServerError(PlayFabErrorCode code, string message) : base(message) { Code = code; }
        }

        private static State state = new State();
        private static Account session;
        private static int tickets;
        /// <summary>The server's time when the game's clock read 0.</summary>
        private static DateTime start = DateTime.UtcNow;

        public static void Reset()
        {
            state = new State();
            session = null;
            start = DateTime.UtcNow;
        }

        /// <summary>Loads the whole server state saved by Save; a missing file leaves a fresh server.</summary>
        public static void Load(string path)
        {
            Reset();
            if (File.Exists(path))
            {
                state = StandInJson.Deserialize<State>(File.ReadAllText(path));
                start = state.Clock + TimeSpan.FromTicks(Math.Max(0, (DateTime.UtcNow - state.SavedAt).Ticks));
            }
        }

        public static void Save(string path)
        {
            state.Clock = Now();
            state.SavedAt = DateTime.UtcNow;
            File.WriteAllText(path, StandInJson.Serialize(state));
        }

        public static void SetTitleData(string key, string value)
        {
            state.TitleData[key] = value;
        }

        /// <summary>The stored account with this PlayFab id, or null.</summary>
        public static Account GetAccount(string playFabId)
        {
            return state.Accounts.Find(a => a.PlayFabId == playFabId);
        }

        internal static Account Find(string kind, string id)
        {
            return state.Accounts.Find(a => a.Links.TryGetValue(kind, out string v) && v == id);
        }

        internal static LoginResult Login(string kind, string id, bool? createAccount, GetPlayerCombinedInfoRequestParams info)
        {
            Check(!string.IsNullOrEmpty(id), PlayFabErrorCode.InvalidParams, "Missing " + kind);
            Account account = Find(kind, id);
            bool created = account == null;
            if (created)
            {
                Check(createAccount == true, PlayFabErrorCode.AccountNotFound, "User not found");
                account = new Account { PlayFabId = (state.Accounts.Count + 1).ToString("X16") };
                account.Links[kind] = id;
                state.Accounts.Add(account);
            }
            return Open(account, created, info);
        }

        internal static LoginResult Login(Predicate<Account> match, GetPlayerCombinedInfoRequestParams info)
        {
            Account account = state.Accounts.Find(match);
            Check(account != null, PlayFabErrorCode.InvalidUsernameOrPassword, "Invalid username or password");
            return Open(account, false, info);
        }

        private static LoginResult Open(Account account, bool created, GetPlayerCombinedInfoRequestParams info)
        {
            session = account;
            return new LoginResult
            {
                PlayFabId = account.PlayFabId,
                SessionTicket = account.PlayFabId + "-" + (++tickets),
                NewlyCreated = created,
                InfoResultPayload = info == null ? null : new GetPlayerCombinedInfoResultPayload
                {
                    AccountInfo = info.GetUserAccountInfo ? AccountInfo(account) : null,
                    TitleData = info.GetTitleData ? new Dictionary<string, string>(state.TitleData) : null
                }
            };
        }

        internal static Account Session()
        {
            Check(session != null, PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
            return session;
        }

        internal static void Link(string kind, string id)
        {
            Account account = Session();
            Check(!string.IsNullOrEmpty(id), PlayFabErrorCode.InvalidParams, "Missing " + kind);
            Account owner = Find(kind, id);
            Check(owner == null || owner == account, PlayFabErrorCode.LinkedAccountAlreadyClaimed, "Another user is already linked to this " + kind);
            Check(!account.Links.TryGetValue(kind, out string linked) || linked == id, PlayFabErrorCode.AccountAlreadyLinked, "This user is already linked to another " + kind);
            account.Links[kind] = id;
        }

        internal static void Unlink(string kind)
        {
            Check(Session().Links.Remove(kind), PlayFabErrorCode.AccountNotLinked, "No " + kind + " is linked to this user");
        }

        internal static string AddUsernamePassword(AddUsernamePasswordRequest request)
        {
            Account account = Session();
            Check(!string.IsNullOrEmpty(request.Username) && !string.IsNullOrEmpty(request.Email) && !string.IsNullOrEmpty(request.Password), PlayFabErrorCode.InvalidParams, "Missing username, email or password");
            Check(!state.Accounts.Exists(a => a.Username == request.Username), PlayFabErrorCode.UsernameNotAvailable, "Username not available");
            Check(!state.Accounts.Exists(a => a.Email == request.Email), PlayFabErrorCode.EmailAddressNotAvailable, "Email address not available");
            account.Username = request.Username;
            account.Email = request.Email;
            account.Password = request.Password;
            return account.Username;
        }

        /// <summary>No mail is sent: the stand-in only answers whether an account has this address.</summary>
        internal static void SendAccountRecoveryEmail(string email)
        {
            Check(!string.IsNullOrEmpty(email) && state.Accounts.Exists(a => a.Email == email), PlayFabErrorCode.AccountNotFound, "User not found");
        }

        internal static string UpdateDisplayName(string name)
        {
            Account account = Session();
            Check(!state.Accounts.Exists(a => a != account && a.DisplayName == name), PlayFabErrorCode.NameNotAvailable, "Name not available");
            account.DisplayName = name;
            return name;
        }

        internal static UserAccountInfo AccountInfo(Account account)
        {
            Dictionary<string, string> l = account.Links;
            return new UserAccountInfo
            {
                PlayFabId = account.PlayFabId,
                Username = account.Username,
                PrivateInfo = new UserPrivateAccountInfo { Email = account.Email },
                TitleInfo = new UserTitleInfo { DisplayName = account.DisplayName },
                CustomIdInfo = l.ContainsKey("CustomId") ? new UserCustomIdInfo { CustomId = l["CustomId"] } : null,
                AndroidDeviceInfo = l.ContainsKey("AndroidDevice") ? new UserAndroidDeviceInfo { AndroidDeviceId = l["AndroidDevice"] } : null,
                IosDeviceInfo = l.ContainsKey("IosDevice") ? new UserIosDeviceInfo { IosDeviceId = l["IosDevice"] } : null,
                FacebookInfo = l.ContainsKey("Facebook") ? new UserFacebookInfo { FacebookId = l["Facebook"] } : null,
                GameCenterInfo = l.ContainsKey("GameCenter") ? new UserGameCenterInfo { GameCenterId = l["GameCenter"] } : null,
                GoogleInfo = l.ContainsKey("Google") ? new UserGoogleInfo { GoogleId = l["Google"] } : null,
                KongregateInfo = l.ContainsKey("Kongregate") ? new UserKongregateInfo { KongregateId = l["Kongregate"] } : null,
                SteamInfo = l.ContainsKey("Steam") ? new UserSteamInfo { SteamId = l["Steam"] } : null
            };
        }

        internal static DateTime Time()
        {
            Session();
            return Now();
        }

        private static DateTime Now()
        {
            return start.AddSeconds(UnityEngine.Time.realtimeSinceStartup);
        }

        internal static Dictionary<string, string> TitleData(List<string> keys)
        {
            Session();
            Dictionary<string, string> data = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> item in state.TitleData)
            {
                if (keys == null || keys.Count == 0 || keys.Contains(item.Key))
                {
                    data.Add(item.Key, item.Value);
                }
            }
            return data;
        }

        internal static int AddVirtualCurrency(string currency, int amount)
        {
            Account account = Session();
            Check(!string.IsNullOrEmpty(currency), PlayFabErrorCode.InvalidParams, "Missing virtual currency");
            account.VirtualCurrency.TryGetValue(currency, out int balance);
            account.VirtualCurrency[currency] = balance + amount;
            return balance + amount;
        }

        /// <summary>
        /// Runs the cloud scripts that only store and answer the caller's own data; any other fails
        /// as not found. Parameters are read as the JSON the SDK sends; a stale "sessionTicket"
        /// fails the script with the message "WrongSessionTicket", and data is answered as a JSON
        /// string, which the plug-in parses.
        /// </summary>
        internal static ExecuteCloudScriptResult ExecuteCloudScript(string name, object functionParameter)
        {
            Account account = Session();
            JsonNode parameters = JsonSerializer.SerializeToNode(functionParameter, new JsonSerializerOptions { IncludeFields = true });
            string ticket = (string)parameters?["sessionTicket"];
            ExecuteCloudScriptResult result = new ExecuteCloudScriptResult();
            switch (name)
            {
                case "SetSessionTicket":
                    account.SessionTicket = ticket;
                    return result;
                case "CheckSessionTicket":
                case "UpdateUserData":
                    if (ticket != account.SessionTicket)
                    {
                        result.Error = new ScriptExecutionError { Message = "WrongSessionTicket" };
                    }
                    else if (name == "UpdateUserData")
                    {
                        Check(parameters["PurchasesToClaim"].AsArray().Count == 0, PlayFabErrorCode.InvalidReceipt, "The stand-in server validates no purchase");
                        foreach (KeyValuePair<string, JsonNode> item in parameters["PlayerPrefsToSend"].AsObject())
                        {
                            account.UserData[item.Key] = (string)item.Value;
                        }
                        foreach (JsonNode key in parameters["KeysToRemove"].AsArray())
                        {
                            account.UserData.Remove((string)key);
                        }
                        account.Revision = parameters["Revision"].Deserialize<Dictionary<string, string>>();
                    }
                    return result;
                case "GetAllPlayerPrefs":
                    result.FunctionResult = JsonSerializer.Serialize(new Dictionary<string, object> { ["revisionData"] = account.Revision ?? new Dictionary<string, string>(), ["playerPrefs"] = account.UserData });
                    return result;
                case "GetUserData":
                    string user = (string)parameters["User"];
                    Check(user == account.PlayFabId, PlayFabErrorCode.CloudScriptNotFound, "The stand-in server answers GetUserData only for the caller's own account");
                    List<string> keys = parameters["Keys"].Deserialize<List<string>>();
                    Dictionary<string, string> data = new Dictionary<string, string>();
                    foreach (KeyValuePair<string, string> item in account.UserData)
                    {
                        if (keys.Count == 0 || keys.Contains(item.Key))
                        {
                            data.Add(item.Key, item.Value);
                        }
                    }
                    result.FunctionResult = JsonSerializer.Serialize(new Dictionary<string, object> { ["playfabID"] = user, ["data"] = data });
                    return result;
            }
            throw new ServerError(PlayFabErrorCode.CloudScriptNotFound, "The stand-in server runs no cloud script: " + name);
        }

        internal static void Check(bool condition, PlayFabErrorCode code, string message)
        {
            if (!condition)
            {
                throw new ServerError(code, message);
            }
        }
    }
}
