using UnityEngine;
using System.Collections.Generic;
using PlayFab;
// Do not remove
using PlayFab.Json;
using System;
using PlayFab.ClientModels;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public static class PlayerPrefsManager
    {
        public static float updatePeriod = 3f;
        public static float requestTimeout = 3f;
        static readonly string keysPrefName = PlayFabHelper.prefixPlayerPref + "Keys";
        static readonly string lastUserPrefName = PlayFabHelper.prefixPlayerPref + "LastUser";
        static readonly string purchasesToClaimPrefName = PlayFabHelper.prefixPlayerPref + "PurchasesToClaim";
        static readonly string loadPrefsOnStartPrefName = PlayFabHelper.prefixPlayerPref + "LoadPrefsOnStart";

        static List<string> keys = new List<string>();

        static List<string> keysToSend = new List<string>();
        static List<string> keysToRemove = new List<string>();

        static List<string> purchasesToClaim = new List<string>();
        static List<string> purchasesWaitingForAnwser = new List<string>();

        static bool canStartCoroutine = true;
        static Coroutine sendCoroutine = null;

        static bool canSend = true;
        static bool initialized = false;
        static bool sendAnswered = false;

        public static bool LoadPrefsOnStart
        {
            get => PlayerPrefs.GetInt(loadPrefsOnStartPrefName, 0) > 0;
            set => PlayerPrefs.SetInt(loadPrefsOnStartPrefName, value ? 1 : 0);
        }
        public static bool PrefsToSend => keysToSend.Count > 0 || keysToRemove.Count > 0 || purchasesToClaim.Count > 0;

        [System.Diagnostics.Conditional("DEBUG_LOGS")]
        static void Log(string text)
        {
#if DEBUG_LOGS
            Debug.Log("PlayerPrefsManager: " + text);
#endif
        }
        static void ExecuteCloudScript(string functionName, Dictionary<string, object> parameters, CloudScriptResult OnSuccess, CustomDataError OnFail, object customData)
        {
            PlayFabHelper.ExecuteCloudScript(functionName, parameters, OnSuccess, OnFail, customData, ScriptType.PlayerPrefsManager);
        }

        /// <summary>
        /// Initialize PlayerPrefs manager.
        /// If you pass "LoadPrefsStart" in true, 42 will try load player prefs from server on start.
        /// Otherwise 42 will send it's local player prefs to server and  call callback OnSuccess.
        /// OnDifferentDevice and OnFail are returned only if  "LoadPrefsStart" false.
        /// </summary>
        /// <param name="OnSuccess"></param>
        /// <param name="OnDifferentDevice">For example you can use it to ask is player want to load prefs from server</param>
        /// <param name="OnFail"></param>
        public static void Init(EmptyResult OnSuccess, PlayerPrefsDataResult OnDifferentDevice, Error OnFail)
        {
            if (initialized)
                return;

            // Loading keys from PlayerPrefs
            keys = MIVEFEN.LitJson.JsonMapper.ToObject<List<string>>(PlayerPrefs.GetString(keysPrefName));
            if (keys == null)
                keys = new List<string>();

            // Loading the purchasesToClaim from PlayerPrefs
            purchasesToClaim = MIVEFEN.LitJson.JsonMapper.ToObject<List<string>>(PlayerPrefs.GetString(purchasesToClaimPrefName));
            if (purchasesToClaim == null)
                purchasesToClaim = new List<string>();

            if ((PlayFabHelper.PlayFabController.onApplicationPause == null))
                PlayFabHelper.PlayFabController.onApplicationPause += OnApplicationPause;

            if ((PlayFabHelper.PlayFabController.onApplicationQuit == null))
                PlayFabHelper.PlayFabController.onApplicationQuit += OnApplicationQuit;

            initialized = true;

            // PlayerPrefs from server
            if (LoadPrefsOnStart)
                GetPrefsFromServer(OnSuccess, OnFail);
            else
                PlayerPrefsSynchronization(OnSuccess, OnDifferentDevice, OnFail, false);
        }

        /// <summary>
        /// Get prefs from server and overwrite local player prefs.
        /// </summary>
        /// <param name="OnSuccess"></param>
        /// <param name="OnFail"></param>
        public static void GetPrefsFromServer(EmptyResult OnSuccess, Error OnFail)
        {
            PlayerPrefsSynchronization(OnSuccess, null, OnFail, true);
        }

        /// <summary>
        /// If new data wasn't sent to the server yet. The data save locally and send by PlayerPrefsUpdateMaster.send() command.
        /// 42 automatically send on game start, game changes during game, change player, etc.
        /// Be sure you know what you are doing.
        /// </summary>
        public static void DisableSend()
        {
            if (sendCoroutine != null)
            {
                PlayFabHelper.PlayFabController.StopCoroutine(sendCoroutine);
                sendCoroutine = null;
                canStartCoroutine = true;
            }
            canSend = false;
            Log("Send disabled");
        }

        /// <summary>
        /// Allow 42 to send record requests
        /// </summary>
        public static void EnableSend()
        {
            canSend = true;
            Log("Send enabled");
            if (sendCoroutine == null)
                StartSendCourutine();
        }

        /// <summary>
        /// This function compares servers PlayerPrefs with local prefs.
        /// It sends local prefs on server if thay are different or there are no such prefs on server.
        /// </summary>
        /// <param name="serverData"></param>
        public static void SendLocalPrefsToServer(Dictionary<string, string> serverData)
        {
            Log("Sending pref to server: " + MIVEFEN.LitJson.JsonMapper.ToJson(serverData));
            foreach (var kvp in serverData)
            {
                if (PlayerPrefs.HasKey(PlayFabHelper.prefixPlayerPref + kvp.Key))
                {
                    if (kvp.Value != PlayerPrefs.GetString(PlayFabHelper.prefixPlayerPref + kvp.Key) && !keysToSend.Contains(kvp.Key))
                        keysToSend.Add(kvp.Key);
                }
                else
                {
                    keysToRemove.Add(kvp.Key);
                }
            }

            for (int i = 0; i < keys.Count; i++)
                if (!serverData.ContainsKey(keys[i]) && !keysToSend.Contains(keys[i]))
                    keysToSend.Add(keys[i]);

            Log("KeysToRemove: " + string.Join(", ", new List<string>(keysToRemove).ToArray()));
            Log("KeysToSend: " + string.Join(", ", new List<string>(keysToSend).ToArray()));

            if (keysToSend.Count > 0 || keysToRemove.Count > 0)
                StartSendCourutine();
        }

        /// <summary>
        /// Set Local player prefs by information downloaded.
        /// </summary>
        /// <param name="data"></param>
        public static void SetLocalPrefs(Dictionary<string, string> data)
        {
            Log("Setting player prefs: " + MIVEFEN.LitJson.JsonMapper.ToJson(data));
            var newKeys = new List<string>();
            foreach (var kvp in data)
            {
                PlayerPrefs.SetString(PlayFabHelper.prefixPlayerPref + kvp.Key, kvp.Value);
                newKeys.Add(kvp.Key);
            }

            for (int i = 0; i < keys.Count; i++)
            {
                if (!newKeys.Contains(keys[i]))
                    PlayerPrefs.DeleteKey(PlayFabHelper.prefixPlayerPref + keys[i]);
            }
            keys = newKeys;
            SaveKeys();

            purchasesToClaim.Clear();
            SavePurchasesToClaim();
        }
        /// <summary>
        /// Set player pref parameter. It does not send it  to server immediately.
        /// New data  will send with any pref change in  PlayerPrefsManager.UpdatePeriod seconds.
        /// Set "saveKeys" true if you bear responsibility for it.(6 seconds for example) 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="saveKey">
        /// </param>
        public static void Set(string key, string value, bool saveKey = false)
        {
            if (keysToRemove.Contains(key))
                keysToRemove.Remove(key);
            PlayerPrefs.SetString(PlayFabHelper.prefixPlayerPref + key, value);
            if (!keys.Contains(key))
                keys.Add(key);
            if (saveKey)
                SaveKeys();
            if (!keysToSend.Contains(key))
                keysToSend.Add(key);
            StartSendCourutine();
        }

        /// <summary>
        /// Returns player pref by name
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static string Get(string key, string defaultValue = "")
        {
            return PlayerPrefs.GetString(PlayFabHelper.prefixPlayerPref + key, defaultValue);
        }

        /// <summary>
        /// Delete player pref with key name
        /// </summary>
        /// <param name="key"></param>
        public static void Delete(string key)
        {
            if (keysToSend.Contains(key))
                keysToSend.Remove(key);
            PlayerPrefs.DeleteKey(PlayFabHelper.prefixPlayerPref + key);

            if (!keysToRemove.Contains(key))
                keysToRemove.Add(key);
            if (keys.Contains(key))
                keys.Remove(key);
            SaveKeys();
            StartSendCourutine();
        }

        /// <summary>
        /// Save all keys to PlayerPrefs
        /// </summary>
        public static void SaveKeys()
        {
            PlayerPrefs.SetString(keysPrefName, MIVEFEN.LitJson.JsonMapper.ToJson(keys));
        }

        static void SavePurchasesToClaim()
        {
            PlayerPrefs.SetString(purchasesToClaimPrefName, MIVEFEN.LitJson.JsonMapper.ToJson(purchasesToClaim));
        }

        /// <summary>
        /// Send local player prefs to Server. Download information about player prefs from server.
        /// Call cloud script "SynchronizedPlayerPrefs".
        /// </summary>
        /// <param name="prefsFromServer">true, if call to get prefs from server</param>
        static void PlayerPrefsSynchronization(EmptyResult OnSuccess, PlayerPrefsDataResult OnPrefsConflict, Error OnFail, bool prefsFromServer = false)
        {
            var errorType = PlayFabHelper.CheckAccess();
            if (errorType == ErrorType.None)
            {
                ExecuteCloudScript("GetAllPlayerPrefs", new Dictionary<string, object>(), GetAllPlayerPrefsSuccess, GetAllPlayerPrefsFail, new object[] { OnSuccess, OnPrefsConflict, OnFail, prefsFromServer });
            }
            else
            {
                if (OnFail != null)
                    OnFail(errorType, string.Empty);
            }
        }

        public static void ClaimPurchase(string purchaseID)
        {
            purchasesToClaim.Add(purchaseID);
            SavePurchasesToClaim();
        }

        static void GetAllPlayerPrefsSuccess(object value, object customData)
        {
            object[] data = (object[])customData;
            EmptyResult onSuccess = (EmptyResult)data[0];
            PlayerPrefsDataResult onPrefsConflict = (PlayerPrefsDataResult)data[1];
            bool prefsFromServer = (bool)data[3];

            var lastUser = PlayerPrefs.GetString(lastUserPrefName);
            string jsonString = (string)value;
            Log("Prefs from server: " + jsonString);
            PlayerPrefsData prefs = MIVEFEN.LitJson.JsonMapper.ToObject<PlayerPrefsData>(jsonString);

            if ((string.IsNullOrEmpty(lastUser) || lastUser == PlayFabAuthentication.PlayFabId))
            {
                if (!prefsFromServer)
                {
                    if (string.IsNullOrEmpty(prefs.revisionData.deviceId) || SystemInfo.deviceUniqueIdentifier == prefs.revisionData.deviceId)
                    {
                        SendLocalPrefsToServer(prefs.playerPrefs);
                        if (onSuccess != null)
                            onSuccess();
                    }
                    else
                    {
                        if (onPrefsConflict != null)
                            onPrefsConflict(prefs);
                    }
                }
                else
                {
                    SetLocalPrefs(prefs.playerPrefs);
                    if (onSuccess != null)
                        onSuccess();
                }
            }
            else
            {
                SetLocalPrefs(prefs.playerPrefs);
                if (onSuccess != null)
                    onSuccess();
            }

            PlayerPrefs.SetString(lastUserPrefName, PlayFabAuthentication.PlayFabId);
        }
        static void GetAllPlayerPrefsFail(ErrorType errorType, string msg, object customData)
        {
            Log("Error sending player prefs: " + errorType.ToString() + "  ==  " + msg);
            object[] data = (object[])customData;
            if (data.Length == 4)
            {
                Error onFail = (Error)data[2];
                if (onFail != null)
                    onFail(errorType, msg);
            }
            if (string.IsNullOrEmpty(PlayerPrefs.GetString(lastUserPrefName)))
                PlayerPrefs.SetString(lastUserPrefName, PlayFabAuthentication.PlayFabId);
        }

        static void StartSendCourutine()
        {
            if (canStartCoroutine && canSend)
            {
                sendCoroutine = PlayFabHelper.PlayFabController.StartCoroutine(SendAfterDelay());
            }
        }

        static System.Collections.IEnumerator SendAfterDelay()
        {
            canStartCoroutine = false;
            yield return new WaitForSeconds(updatePeriod);

            Dictionary<string, string> playerPrefsToSend = new Dictionary<string, string>();
            if (keysToSend.Count > 0)
                for (int i = 0; i < keysToSend.Count; i++)
                    playerPrefsToSend.Add(keysToSend[i], Get(keysToSend[i]));

            var removedKeys = new List<string>();
            for (int i = 0; i < keysToRemove.Count; i++)
                removedKeys.Add(keysToRemove[i]);

            sendAnswered = false;
            Send();
            yield return new WaitForSeconds(requestTimeout);

            canStartCoroutine = true;

            // Only a send still unanswered after requestTimeout is queued again; an answered one is settled
            // (SendSuccess queues again the values changed since).
            if (sendAnswered)
            {
                playerPrefsToSend.Clear();
                removedKeys.Clear();
            }

            foreach (var kvp in playerPrefsToSend)
                if (!keysToSend.Contains(kvp.Key))
                    keysToSend.Insert(0, kvp.Key);

            for (int i = removedKeys.Count - 1; i >= 0; i--)
                if (!PlayerPrefs.HasKey(PlayFabHelper.prefixPlayerPref + removedKeys[i]) && !keysToRemove.Contains(removedKeys[i]))
                    keysToRemove.Insert(0, removedKeys[i]);

            if (keysToRemove.Count > 0 || keysToSend.Count > 0)
                StartSendCourutine();
        }

        /// <summary>
        /// Send data to server
        /// "removedKeys" - list of keys that removed from player prefs. Server delete it too.
        /// "prefsToSend" - player pref key and an appropriate value that should be sent.
        /// "claimPurchases" - purchaseID of alreadey purchased Apple goods. Server will check transaction and send appropriate purchasedGoods.
        /// </summary>
        /// <param name="playerPrefsToSend"></param>
        /// <param name="removedKeys"></param>
        public static void Send(BoolResult SendResult = null)
        {
            if (!canSend)
            {
                Log("Send is disabled");
                if (SendResult != null)
                    SendResult(false);
                return;
            }

            var prefsToSend = new Dictionary<string, string>();
            var removedKeys = new List<string>();

            for (int i = 0; i < keysToSend.Count && i < 10; i++)
                prefsToSend.Add(keysToSend[i], Get(keysToSend[i]));
            if (keysToSend.Count > 10)
            {
                keysToSend.RemoveRange(0, 10);
            }
            else
            {
                var rmCount = Mathf.Min(10 - keysToSend.Count, keysToRemove.Count);
                removedKeys.AddRange(keysToRemove.GetRange(0, rmCount));
                if (keysToRemove.Count > rmCount)
                    keysToRemove.RemoveRange(0, rmCount);
                else
                    keysToRemove.Clear();
                keysToSend.Clear();
            }

            var claimPurchases = new List<string>(purchasesToClaim);
            for (int i = 0; i < purchasesWaitingForAnwser.Count; i++)
                claimPurchases.Remove(purchasesWaitingForAnwser[i]);
            purchasesWaitingForAnwser.AddRange(claimPurchases);

            var parameters = new Dictionary<string, object>();
            parameters.Add("PlayerPrefsToSend", prefsToSend);
            parameters.Add("KeysToRemove", removedKeys);
            parameters.Add("PurchasesToClaim", claimPurchases);
            parameters.Add("Revision", new RevisionData() { deviceId = SystemInfo.deviceUniqueIdentifier, deviceModel = SystemInfo.deviceModel });
            var errorType = PlayFabHelper.CheckAccess();
            if (errorType == ErrorType.None)
            {
                Log("Send data to server: " + MIVEFEN.LitJson.JsonMapper.ToJson(prefsToSend));
                ExecuteCloudScript("UpdateUserData", parameters, SendSuccess, SendFail, new object[] { prefsToSend, removedKeys, claimPurchases, SendResult });
            }
            else
            {
                SendFail(errorType, string.Empty, new object[] { prefsToSend, removedKeys, claimPurchases, SendResult });
            }
        }

        static void SendSuccess(object value, object customData)
        {
            object[] data = (object[])customData;
            if (data != null)
                if (data.Length == 4)
                {
                    var sendData = (Dictionary<string, string>)data[0];
                    var removedKeys = (List<string>)data[1];
                    var purchaseIDs = (List<string>)data[2];
                    var SendResult = (BoolResult)data[3];

                    Log("Player Pref was send: " + MIVEFEN.LitJson.JsonMapper.ToJson(sendData));
                    sendAnswered = true;

                    foreach (var item in sendData)
                        if (item.Value != Get(item.Key))
                            if (!keysToSend.Contains(item.Key))
                                keysToSend.Insert(0, item.Key);

                    for (int i = removedKeys.Count - 1; i >= 0; i--)
                        if (!PlayerPrefs.HasKey(PlayFabHelper.prefixPlayerPref + removedKeys[i]) && !keysToRemove.Contains(removedKeys[i]))
                            keysToRemove.Insert(0, removedKeys[i]);

                    for (int i = 0; i < purchaseIDs.Count; i++)
                    {
                        purchasesWaitingForAnwser.Remove(purchaseIDs[i]);
                        purchasesToClaim.Remove(purchaseIDs[i]);
                    }
                    SavePurchasesToClaim();

                    if ((sendCoroutine == null))
                    {
                        canStartCoroutine = true;
                        if (keysToRemove.Count > 0 || keysToSend.Count > 0)
                            StartSendCourutine();
                    }
                    
                    if (SendResult != null)
                        SendResult(true);
                }
        }
        static void SendFail(ErrorType errorType, string msg, object customData)
        {
            object[] data = (object[])customData;
            if (data != null)
                if (data.Length == 4)
                {
                    var sendData = (Dictionary<string, string>)data[0];
                    var removedKeys = (List<string>)data[1];
                    var purchaseIDs = (List<string>)data[2];
                    var SendResult = (BoolResult)data[3];

                    Log("Error sending player prefs: " + errorType.ToString() + "  ==  " + msg);

                    foreach (var item in sendData)
                        if (!keysToSend.Contains(item.Key))
                            keysToSend.Add(item.Key);
                    for (int i = 0; i < removedKeys.Count; i++)
                        if (!keysToRemove.Contains(removedKeys[i]))
                            keysToRemove.Add(removedKeys[i]);
                    for (int i = 0; i < purchaseIDs.Count; i++)
                        purchasesWaitingForAnwser.Remove(purchaseIDs[i]);

                    if (sendCoroutine != null)
                    {
                        PlayFabHelper.PlayFabController.StopCoroutine(sendCoroutine);
                        sendCoroutine = null;
                    }
                    if (SendResult != null)
                        SendResult(false);
                }

            if (sendCoroutine == null)
            {
                canStartCoroutine = true;
                if (errorType != ErrorType.WrongSessionTicket)
                    StartSendCourutine();
            }
        }

        static void OnApplicationQuit()
        {
            //Save all PlayerPrefs to disk
            PlayerPrefsController.SaveAll();
            if (keysToSend.Count > 0 || keysToRemove.Count > 0)
                Send();
        }
        static void OnApplicationPause(bool pause)
        {
            //Save all PlayerPrefs to disk
            if (pause)
                PlayerPrefsController.SaveAll();
            if (pause)
            {
                if (keysToSend.Count > 0 || keysToRemove.Count > 0)
                {
                    if (sendCoroutine != null)
                    {
                        PlayFabHelper.PlayFabController.StopCoroutine(sendCoroutine);
                        sendCoroutine = null;
                    }
                    Send();
                }
            }
        }
    }
}
