// Stand-in for the Facebook SDK's Facebook.Unity.FB: Init calls back on a later frame; a login
// succeeds on a later frame for one local player whose user id and token come from
// SystemInfo.deviceUniqueIdentifier, unless a test has set StandInFacebook.NextLoginCancelled; a graph
// query (API) answers on a later frame with that player's id and name ("Facebook <device id>"), whatever it
// asks; an app request is kept in StandInFacebook.Requests (title and message), sends nothing and answers
// cancelled (no friend can be picked here). As the SDK keeps its token on the phone, the host saves the login in the
// save folder (StandInFacebook.Save) and loads it at the next start (Load), and Init restores it; LogOut forgets it.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            EngineHost.Post(() =>
            {
                if (StandInFacebook.KeptUserId != null) AccessToken.CurrentAccessToken = TokenOf(StandInFacebook.KeptUserId);
                IsInitialized = true;
                onInitComplete?.Invoke();
            });
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            EngineHost.Post(() =>
            {
                StandInResult result = new StandInResult();
                if (StandInFacebook.NextLoginCancelled)
                {
                    StandInFacebook.NextLoginCancelled = false;
                    result.Cancelled = true;
                    result.RawResult = "{\"cancelled\":true}";
                }
                else
                {
                    AccessToken.CurrentAccessToken = TokenOf("fb" + SystemInfo.deviceUniqueIdentifier);
                    result.AccessToken = AccessToken.CurrentAccessToken;
                    result.RawResult = "{\"user_id\":\"" + AccessToken.CurrentAccessToken.UserId + "\"}";
                }
                callback?.Invoke(result);
            });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            StandInFacebook.KeptUserId = null;
        }

        static AccessToken TokenOf(string userId)
        {
            return new AccessToken { UserId = userId, TokenString = "token-" + userId };
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            string id = SystemInfo.deviceUniqueIdentifier;
            EngineHost.Post(() => callback?.Invoke(new StandInResult { ResultDictionary = new Dictionary<string, object> { { "id", "fb" + id }, { "name", "Facebook " + id } } }));
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            StandInFacebook.Requests.Add((title, message));
            EngineHost.Post(() => callback?.Invoke(new StandInResult { Cancelled = true, RawResult = "{\"cancelled\":true}" }));
        }
    }

    /// <summary>Stand-in only: a switch a test sets so that the next login answers cancelled, the app requests made,
    /// and the login kept on the phone across starts.</summary>
    public static class StandInFacebook
    {
        public static bool NextLoginCancelled;

        internal static string KeptUserId;

        /// <summary>Loads the login kept by Save; a missing file is a phone that is logged out.</summary>
        public static void Load(string path)
        {
            KeptUserId = File.Exists(path) ? File.ReadAllText(path) : null;
            AccessToken.CurrentAccessToken = null;
        }

        public static void Save(string path)
        {
            if (AccessToken.CurrentAccessToken != null) File.WriteAllText(path, AccessToken.CurrentAccessToken.UserId);
            else if (KeptUserId == null) File.Delete(path);
        }

        public static readonly List<(string title, string message)> Requests = new List<(string title, string message)>();
    }
}
