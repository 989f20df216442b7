using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    /// <summary>
    /// Shared core of the plug-in: tells whether a call may go out, runs the cloud scripts at their
    /// revisions and turns their errors into ErrorType, and owns the object that runs the plug-in's
    /// coroutines.
    /// </summary>
    internal static class PlayFabHelper
    {
        /// <summary>
        /// Starts every PlayerPrefs key the plug-in writes.
        /// </summary>
        public static readonly string prefixPlayerPref = "PlayFabPlugin_";

        /// <summary>
        /// Cloud script revision for each script, from the title data; a script missing here runs
        /// the live revision.
        /// </summary>
        public static Dictionary<ScriptType, int> cloudScriptVersions = new Dictionary<ScriptType, int>();

        /// <summary>
        /// Turned off while the server rejects the client's token; CheckAccess then answers
        /// InvalidToken.
        /// </summary>
        public static bool SendEnable { get; set; } = true;

        public static event Action InvalidToken;
        public static event Action WrongSessionTicket;

        private static PlayFabController playFabController;

        public static bool InternetReachability
        {
            get
            {
                if (PlayFabPluginSettings.CheckInternetConnection != null)
                {
                    return PlayFabPluginSettings.CheckInternetConnection();
                }
                return Application.internetReachability != NetworkReachability.NotReachable;
            }
        }

        /// <summary>
        /// Made on first use, on its own object that survives scene loads.
        /// </summary>
        public static PlayFabController PlayFabController
        {
            get
            {
                if (playFabController == null)
                {
                    playFabController = new GameObject("PlayFabController").AddComponent<PlayFabController>();
                }
                return playFabController;
            }
        }

        /// <summary>
        /// None when a call may go out, otherwise the first reason why not.
        /// </summary>
        public static ErrorType CheckAccess()
        {
            if (!InternetReachability)
            {
                return ErrorType.InternetNotReachable;
            }
            if (!PlayFabAuthentication.Initialized)
            {
                return ErrorType.PluginNotInitialized;
            }
            if (!PlayFabAuthentication.LoggedIn || string.IsNullOrEmpty(PlayFabAuthentication.SessionTicket))
            {
                return ErrorType.UserNotLoggedIn;
            }
            if (!SendEnable)
            {
                return ErrorType.InvalidToken;
            }
            return ErrorType.None;
        }

        /// <summary>
        /// Asks the server whether this device still holds the account's current session ticket.
        /// </summary>
        public static void CheckSessionTicket(CustomDataResult onSuccess, CustomDataError onFail, object customData)
        {
            ExecuteCloudScript("CheckSessionTicket", new Dictionary<string, object>(), (value, data) => onSuccess(data), onFail, customData, ScriptType.PlayFabAuthentication);
        }

        /// <summary>
        /// Runs a cloud script function with the caller's parameters plus the session ticket. A
        /// script error whose message names an ErrorType is reported as that type, other script
        /// errors as ServerScript; a PlayFab error whose code names an ErrorType as that type,
        /// others as PlayFab.
        /// </summary>
        public static void ExecuteCloudScript(string functionName, Dictionary<string, object> parameters, CloudScriptResult onSuccess, CustomDataError onFail, object customData, ScriptType scriptType)
        {
            Dictionary<string, object> functionParameter = new Dictionary<string, object>(parameters);
            functionParameter["sessionTicket"] = PlayFabAuthentication.SessionTicket;
            ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest
            {
                FunctionName = functionName,
                FunctionParameter = functionParameter
            };
            int revision;
            if (cloudScriptVersions.TryGetValue(scriptType, out revision))
            {
                request.RevisionSelection = CloudScriptRevisionOption.Specific;
                request.SpecificRevision = revision;
            }
            PlayFabClientAPI.ExecuteCloudScript(request, result =>
            {
                if (result.Error != null)
                {
                    Fail(ToErrorType(result.Error.Message, ErrorType.ServerScript), result.Error.Message, onFail, customData);
                }
                else if (onSuccess != null)
                {
                    onSuccess(result.FunctionResult, customData);
                }
            }, error => Fail(ToErrorType(error), error.ErrorMessage, onFail, customData));
        }

        public static ErrorType ToErrorType(PlayFabError error)
        {
            return ToErrorType(error.Error.ToString(), ErrorType.PlayFab);
        }

        private static ErrorType ToErrorType(string name, ErrorType otherwise)
        {
            return Enum.IsDefined(typeof(ErrorType), name ?? string.Empty) ? (ErrorType)Enum.Parse(typeof(ErrorType), name) : otherwise;
        }

        private static void Fail(ErrorType errorType, string msg, CustomDataError onFail, object customData)
        {
            if (errorType == ErrorType.WrongSessionTicket && WrongSessionTicket != null)
            {
                WrongSessionTicket();
            }
            if (errorType == ErrorType.InvalidToken && InvalidToken != null)
            {
                InvalidToken();
            }
            if (onFail != null)
            {
                onFail(errorType, msg, customData);
            }
        }
    }
}
