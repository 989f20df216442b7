/*
 * Exposes tournament operations as calls to server-side cloud script functions, with each static
 * method taking a success callback and a failure callback. Every public method first asks
 * PlayFabHelper.CheckAccess for permission. On any result other than ErrorType.None it reports
 * that result to OnFail with an empty message and sends nothing. Otherwise it packs its arguments
 * into a dictionary, names the server function, and hands both to ExecuteCloudScript along with a
 * two-element array holding the caller's callbacks. The matching private Success or Fail handler
 * later unpacks that array, converts the raw result where needed (JSON, float, bool or date), and
 * invokes the caller's callback.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using System;
using MIVEFEN.LitJson;
using UnityEngine.Purchasing;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public static class PlayFabTournament
    {
        static CloudScriptResult JoinTournamentCSResult;
        static CustomDataError JoinTournamentCSError;                                                                      
        static CloudScriptResult RemoveFromTournamentCSResult;
        static CustomDataError RemoveFromTournamentCSError;                                                                
        static CloudScriptResult SubmitTournamentValueCSResult;
        static CustomDataError SubmitTournamentValueCSError;                                                               
        static CloudScriptResult GetAllTournamentsConfigurationCSResult;
        static CustomDataError GetAllTournamentsConfigurationCSError;                                                      
        static CloudScriptResult GetTournamentConfigurationCSResult;
        static CustomDataError GetTournamentConfigurationCSError;                                                          
        static CloudScriptResult GetTournamentCSResult;
        static CustomDataError GetTournamentCSError;                                                                       
        static CloudScriptResult FinishTournamentCSResult;
        static CustomDataError FinishTournamentCSError;                                                                     
        static CloudScriptResult RewardToCollectCSResult;
        static CustomDataError RewardToCollectCSError;                                                                     
        static CloudScriptResult CollectRewardCSResult;
        static CustomDataError CollectRewardCSError;                                                                       
        static CloudScriptResult GetTimeToJoinEndlCSResult;
        static CustomDataError GetTimeToJoinEndCSError;
        static CloudScriptResult GetJoinEndDatelCSResult;
        static CustomDataError GetJoinEndDateCSError;
        static CloudScriptResult GetTimeToEndCSResult;
        static CustomDataError GetTimeToEndCSError;
        static CloudScriptResult GetEndDateCSResult;
        static CustomDataError GetEndDateCSError;
        static CloudScriptResult GetTimeToNextTournamentCSResult;
        static CustomDataError GetTimeToNextTournamentCSError;
        static CloudScriptResult GetNextTournamentDateCSResult;
        static CustomDataError GetNextTournamentDateCSError;

        /// <summary>
        /// The Conditional attribute removes every call to Log, including evaluation of its
        /// argument, from builds where the DEBUG_LOGS symbol is not defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG_LOGS")]
        static void Log(string text)
        {
        }

        /// <summary>
        /// All requests in this class go through this method, which forwards its arguments
        /// unchanged to PlayFabHelper.ExecuteCloudScript and tags each call with
        /// ScriptType.PlayFabTournament.
        /// </summary>
        static void ExecuteCloudScript(string functionName, Dictionary<string, object> parameters, CloudScriptResult OnSuccess, CustomDataError OnFail, object customData)
        {
            PlayFabHelper.ExecuteCloudScript(functionName, parameters, OnSuccess, OnFail, customData, ScriptType.PlayFabTournament);
        }

        #region Functions

        /// <summary>
        /// Calls the server function JoinTournament with the tournament ID and a float range value.
        /// The order of customData matters: every handler here reads the success callback from
        /// index 0 and the failure callback from index 1.
        /// </summary>
        public static void JoinTournament(string tournamentID, float rangeValue, EmptyResult OnSuccess, Error OnFail)
        {
            // The access check runs before any dictionary is built, so a rejected call makes no
            // request. OnFail receives the check's ErrorType with string.Empty as the message, and
            // a null OnFail makes the rejection silent.
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            // The dictionary keys are sent as the argument names, so their exact spelling is part
            // of the contract with the server function.
            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                        { "RangeValue", rangeValue },
                                                    };

            // Named arguments keep the success and fail handlers from being swapped, since both
            // are delegate parameters sitting next to each other.
            ExecuteCloudScript(functionName:  "JoinTournament",
                               parameters:    parameters,
                               OnSuccess:     JoinTournamentSuccess,
                               OnFail:        JoinTournamentFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// The returned value is ignored, because this call reports success with no payload. If
        /// customData is not a two-element object array (null, or an array of a different length),
        /// the handler returns without invoking anything.
        /// </summary>
        static void JoinTournamentSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                // The as cast yields null when slot 0 is null or is not an EmptyResult, and
                // ?.Invoke then skips the call instead of throwing.
                EmptyResult OnSuccess = data[0] as EmptyResult;

                OnSuccess?.Invoke();
            }
        }

        /// <summary>
        /// This handler mirrors the success handler: it reads slot 1 and passes the ErrorType and
        /// message it received straight to the caller.
        /// </summary>
        static void JoinTournamentFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// Calls RemoveFromTournament with the ID and a string-to-string event dictionary nested
        /// under EventData. A null eventData is still added as an entry with a null value, not left
        /// out.
        /// </summary>
        public static void RemoveFromTournament(string tournamentID, Dictionary<string, string> eventData, EmptyResult OnSuccess, Error OnFail)
        {
            // This is the same fail-fast access gate as JoinTournament: a non-None result goes to
            // OnFail with an empty message and no request is sent.
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                        { "EventData", eventData }
                                                    };

            ExecuteCloudScript(functionName:  "RemoveFromTournament", 
                               parameters:    parameters, 
                               OnSuccess:     RemoveFromTournamentSuccess, 
                               OnFail:        RemoveFromTournamentFail, 
                               customData:    new object[] { OnSuccess, OnFail });

        }

        /// <summary>
        /// Success again carries no payload, so only the EmptyResult in slot 0 is invoked and value
        /// is not read.
        /// </summary>
        static void RemoveFromTournamentSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                EmptyResult OnSuccess = data[0] as EmptyResult;

                OnSuccess?.Invoke();
            }
        }

        /// <summary>
        /// Passes the server-side error straight through and does not map it to any other
        /// ErrorType.
        /// </summary>
        static void RemoveFromTournamentFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }


        /// <summary>
        /// Sends the score-like value as a double, so the dictionary holds it at full double
        /// precision, unlike the float rangeValue of JoinTournament.
        /// </summary>
        public static void SubmitTournamentValue(string tournamentID, double value, EmptyResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                        { "Value", value },
                                                    };

            ExecuteCloudScript(functionName:  "SubmitTournamentValue",
                               parameters:    parameters,
                               OnSuccess:     SubmitTournamentValueSuccess,
                               OnFail:        SubmitTournamentValueFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// This handler works like JoinTournamentSuccess: value is ignored and the EmptyResult from
        /// slot 0 runs if it is present.
        /// </summary>
        static void SubmitTournamentValueSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                EmptyResult OnSuccess = data[0] as EmptyResult;

                OnSuccess?.Invoke();
            }
        }

        static void SubmitTournamentValueFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// Fetches configuration for all tournaments. The server function receives no arguments, so
        /// this method takes only the two callbacks.
        /// </summary>
        public static void GetAllTournamentsConfiguration(TournamentListResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            // An empty but non-null dictionary is passed so that ExecuteCloudScript gets the same
            // argument shape as every other call here.
            Dictionary<string, object> parameters = new Dictionary<string, object>{};

            ExecuteCloudScript(functionName:  "GetAllTournamentsConfiguration",
                               parameters:    parameters,
                               OnSuccess:     GetAllTournamentsConfigurationSuccess,
                               OnFail:        GetAllTournamentsConfigurationFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// The raw response is turned into text with ToString and deserialized with JsonMapper, so
        /// the value must render as a JSON array whose objects map onto Tournament members.
        /// Deserialization happens before the callback is looked up.
        /// </summary>
        static void GetAllTournamentsConfigurationSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                // For example, a response whose text is "[]" gives an empty List<Tournament>, and
                // that empty list is still delivered to OnSuccess rather than treated as an error.
                List<Tournament> tournaments    = JsonMapper.ToObject<List<Tournament>>(value.ToString());
                TournamentListResult OnSuccess  = data[0] as TournamentListResult;

                OnSuccess?.Invoke(tournaments);
            }
        }


        /// <summary>
        /// Failures skip the JSON step entirely and are forwarded as received.
        /// </summary>
        static void GetAllTournamentsConfigurationFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// This is the single-tournament counterpart of GetAllTournamentsConfiguration: it sends
        /// one TournamentID and expects one object back instead of a list.
        /// </summary>
        public static void GetTournamentConfiguration(string tournamentID, TournamentResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID }
                                                    };

            ExecuteCloudScript(functionName:  "GetTournamentConfiguration",
                               parameters:    parameters,
                               OnSuccess:     GetTournamentConfigurationSuccess,
                               OnFail:        GetTournamentConfigurationFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// Expects value to render as a single JSON object, not an array, which JsonMapper maps
        /// onto one Tournament before it is passed to the TournamentResult in slot 0.
        /// </summary>
        static void GetTournamentConfigurationSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Tournament tournament = JsonMapper.ToObject<Tournament>(value.ToString());
                TournamentResult OnSuccess = data[0] as TournamentResult;

                OnSuccess?.Invoke(tournament);
            }
        }

        static void GetTournamentConfigurationFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// Calls the server function GetTournament, whose reply is handled as a leaderboard, a list
        /// of per-user entries, rather than as tournament configuration.
        /// </summary>
        public static void GetTournament(string tournamentID, UserListResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                    };

            ExecuteCloudScript(functionName:  "GetTournament",
                               parameters:    parameters,
                               OnSuccess:     GetTournamentSuccess,
                               OnFail:        GetTournamentFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// Parses the reply as a JSON array of UserLeaderboardData. The list keeps the array's
        /// order, so any ranking order the server applies reaches the caller unchanged.
        /// </summary>
        static void GetTournamentSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if(data != null && data.Length == 2)
            {
                // For example, a two-element array in the response text gives a list of Count 2,
                // with element 0 taken from the first array entry.
                List<UserLeaderboardData> leaderboard   = JsonMapper.ToObject<List<UserLeaderboardData>>(value.ToString());
                UserListResult OnSuccess                = data[0] as UserListResult;

                OnSuccess?.Invoke(leaderboard);
            }
        }

        static void GetTournamentFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// Calls FinishTournament with only the ID. Like the other EmptyResult calls, the caller
        /// learns only whether it succeeded.
        /// </summary>
        public static void FinishTournament(string tournamentID, EmptyResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                    };

            ExecuteCloudScript(functionName:  "FinishTournament",
                               parameters:    parameters,
                               OnSuccess:     FinishTournamentSuccess,
                               OnFail:        FinishTournamentFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// The handler does not look at the returned value, so any payload the server sends for
        /// this call is dropped.
        /// </summary>
        static void FinishTournamentSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                EmptyResult OnSuccess = data[0] as EmptyResult;

                OnSuccess?.Invoke();
            }
        }

        static void FinishTournamentFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// Asks the server whether a reward is waiting for this tournament, and the answer comes
        /// back through a BoolResult.
        /// </summary>
        public static void RewardToCollect(string tournamentID, BoolResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                    };

            ExecuteCloudScript(functionName:  "RewardToCollect",
                               parameters:    parameters,
                               OnSuccess:     RewardToCollectSuccess,
                               OnFail:        RewardToCollectFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// Unlike the date and time handlers, this one reads value directly with no parsing step.
        /// </summary>
        static void RewardToCollectSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                BoolResult OnSuccess = data[0] as BoolResult;

                // The unboxing cast requires value to be a boxed bool. Any other runtime type,
                // including a string such as "true", throws InvalidCastException before the
                // callback runs.
                OnSuccess?.Invoke((bool)value);
            }
        }

        static void RewardToCollectFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// Calls CollectReward with the ID. A caller would normally check RewardToCollect first,
        /// although nothing in this class enforces that order.
        /// </summary>
        public static void CollectReward(string tournamentID, EmptyResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                    };

            ExecuteCloudScript(functionName:  "CollectReward",
                               parameters:    parameters,
                               OnSuccess:     CollectRewardSuccess,
                               OnFail:        CollectRewardFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// Success carries no payload: only the EmptyResult in slot 0 is invoked.
        /// </summary>
        static void CollectRewardSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                EmptyResult OnSuccess = data[0] as EmptyResult;

                OnSuccess?.Invoke();
            }
        }

        static void CollectRewardFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// Fetches a duration in seconds as a float. The server's reply is parsed from text in
        /// GetTimeToJoinEndSuccess.
        /// </summary>
        public static void GetTimeToJoinEnd(string tournamentID, FloatResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                    };

            ExecuteCloudScript(functionName:  "GetTimeToJoinEnd",
                               parameters:    parameters,
                               OnSuccess:     GetTimeToJoinEndSuccess,
                               OnFail:        GetTimeToJoinEndFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// The value is turned into a string and parsed, so a boxed number or a numeric string both
        /// work. For example, a value of 90 renders as "90" and reaches OnSuccess as 90f.
        /// </summary>
        static void GetTimeToJoinEndSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                // float.TryParse uses the current culture, the same one the number's ToString used.
                // When parsing fails, OnFail is invoked so the caller always gets a response.
                if (float.TryParse(value.ToString(), out float secs))
                {
                    FloatResult OnSuccess = data[0] as FloatResult;
                    OnSuccess?.Invoke(secs);
                }
                else
                {
                    Error OnFail = data[1] as Error;
                    // The failure message includes the raw value. For example, the text "soon"
                    // produces "Could not parse time value: soon" with ErrorType.ServerScript.
                    OnFail?.Invoke(ErrorType.ServerScript, "Could not parse time value: " + value);
                }
            }
        }

        static void GetTimeToJoinEndFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// Fetches the end of the join window as a DateTime. The server's text is parsed and
        /// converted to UTC in GetJoinEndDateSuccess.
        /// </summary>
        public static void GetJoinEndDate(string tournamentID, DateTimeResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                    };

            ExecuteCloudScript(functionName:  "GetJoinEndDate",
                               parameters:    parameters,
                               OnSuccess:     GetJoinEndDateSuccess,
                               OnFail:        GetJoinEndDateFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        static void GetJoinEndDateSuccess(object value, object customData)
        {
            // Parsing happens before customData is checked, so the text is parsed even when no
            // callback will receive the result.
            DateTime.TryParse(value.ToString(), out var date);
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                DateTimeResult OnSuccess = data[0] as DateTimeResult;

                // ToUniversalTime treats a Local or Unspecified DateTime as device-local time.
                // Text carrying a Z or an offset parses to Local, so it converts back to the same
                // UTC instant, while zone-less text is shifted by the device's UTC offset.
                OnSuccess?.Invoke(date.ToUniversalTime());
            }
        }

        static void GetJoinEndDateFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// This works the same way as GetTimeToJoinEnd but calls the server function GetTimeToEnd.
        /// The float result is again parsed from the reply's text.
        /// </summary>
        public static void GetTimeToEnd(string tournamentID, FloatResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                    };

            ExecuteCloudScript(functionName:  "GetTimeToEnd",
                               parameters:    parameters,
                               OnSuccess:     GetTimeToEndSuccess,
                               OnFail:        GetTimeToEndFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// Parse success and failure are handled exactly as in GetTimeToJoinEndSuccess. For
        /// example, "3600" gives 3600f, and non-numeric text is routed to OnFail with
        /// ErrorType.ServerScript.
        /// </summary>
        static void GetTimeToEndSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                if (float.TryParse(value.ToString(), out float secs))
                {
                    FloatResult OnSuccess = data[0] as FloatResult;
                    OnSuccess?.Invoke(secs);
                }
                else
                {
                    Error OnFail = data[1] as Error;
                    OnFail?.Invoke(ErrorType.ServerScript, "Could not parse time value: " + value);
                }
            }
        }

        /// <summary>
        /// Errors from the server call itself arrive here, while a parse failure in the success
        /// handler never passes through this method.
        /// </summary>
        static void GetTimeToEndFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// Fetches the tournament's end as a DateTime, with the same text parsing and UTC
        /// conversion as GetJoinEndDate.
        /// </summary>
        public static void GetEndDate(string tournamentID, DateTimeResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                    };

            ExecuteCloudScript(functionName:  "GetEndDate",
                               parameters:    parameters,
                               OnSuccess:     GetEndDateSuccess,
                               OnFail:        GetEndDateFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// The reply is parsed before the callbacks are unpacked, in the same order as
        /// GetJoinEndDateSuccess.
        /// </summary>
        static void GetEndDateSuccess(object value, object customData)
        {
            DateTime.TryParse(value.ToString(), out var date);
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                DateTimeResult OnSuccess = data[0] as DateTimeResult;

                // For example, the text "2000-01-01T00:00:00Z" parses to Local time and
                // ToUniversalTime returns midnight UTC whatever the device's zone is.
                OnSuccess?.Invoke(date.ToUniversalTime());
            }
        }

        static void GetEndDateFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// Seconds until the next tournament starts. A failed float parse is reported through
        /// OnFail.
        /// </summary>
        public static void GetTimeToNextTournament(string tournamentID, FloatResult OnSuccess, Error OnFail)
        {
            // The access check comes first here too, so a denied call never reaches the server and
            // the float parse never runs.
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                    };

            // The tournamentID is still sent, so the server can choose which next occurrence to
            // report.
            ExecuteCloudScript(functionName:  "GetTimeToNextTournament",
                               parameters:    parameters,
                               OnSuccess:     GetTimeToNextTournamentSuccess,
                               OnFail:        GetTimeToNextTournamentFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// This follows the same parse-then-route pattern as the other time handlers: a parsed
        /// float goes to slot 0, and a parse failure is sent to slot 1 as ErrorType.ServerScript.
        /// </summary>
        static void GetTimeToNextTournamentSuccess(object value, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                if (float.TryParse(value.ToString(), out float secs))
                {
                    FloatResult OnSuccess = data[0] as FloatResult;
                    OnSuccess?.Invoke(secs);
                }
                else
                {
                    Error OnFail = data[1] as Error;
                    OnFail?.Invoke(ErrorType.ServerScript, "Could not parse time value: " + value);
                }
            }
        }

        /// <summary>
        /// Forwards call-level failures unchanged, which keeps them separate from the parse error
        /// the success handler can raise.
        /// </summary>
        static void GetTimeToNextTournamentFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        /// <summary>
        /// Fetches the next tournament's start as a DateTime, handled the same way as GetEndDate.
        /// </summary>
        public static void GetNextTournamentDate(string tournamentID, DateTimeResult OnSuccess, Error OnFail)
        {
            ErrorType checkResult = PlayFabHelper.CheckAccess();
            if (checkResult != ErrorType.None)
            {
                OnFail?.Invoke(checkResult, string.Empty);
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                    {
                                                        { "TournamentID", tournamentID },
                                                    };

            ExecuteCloudScript(functionName:  "GetNextTournamentDate",
                               parameters:    parameters,
                               OnSuccess:     GetNextTournamentDateSuccess,
                               OnFail:        GetNextTournamentDateFail,
                               customData:    new object[] { OnSuccess, OnFail });
        }

        /// <summary>
        /// This is the same sequence as the other date handlers: parse the reply text, then check
        /// customData, then convert to UTC.
        /// </summary>
        static void GetNextTournamentDateSuccess(object value, object customData)
        {
            DateTime.TryParse(value.ToString(), out var date);
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                DateTimeResult OnSuccess = data[0] as DateTimeResult;

                // The callback always receives a value that has been through ToUniversalTime, so
                // callers can compare it directly with DateTime.UtcNow.
                OnSuccess?.Invoke(date.ToUniversalTime());
            }
        }

        /// <summary>
        /// This is the last fail handler and uses the same slot-1 lookup as the others: a malformed
        /// customData array means the error is dropped without notice.
        /// </summary>
        static void GetNextTournamentDateFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = customData as object[];

            if (data != null && data.Length == 2)
            {
                Error OnFail = data[1] as Error;

                OnFail?.Invoke(errorType, msg);
            }
        }

        #endregion
    }
}
