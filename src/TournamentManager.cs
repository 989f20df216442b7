/*
 * Keeps the player's tournament state in step with a PlayFab tournament service. Init clears the
 * cached indices and requests every tournament's configuration. The success handler then picks the
 * pending reward, the open tournament and the next one, sets the menu button, starts a countdown
 * that reloads when it runs out, and starts a loop that submits the local score every 3 seconds.
 * Scores arrive through SubmitTournamentValue and are mirrored in lastValue, which is saved to
 * player prefs and overrides the server value on the next load. Joining, finishing, collecting and
 * removal go to the server, and their success handlers call Init again. All fields are static, and
 * the single MonoBehaviour mainly hosts coroutines and the quit hook.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine.SceneManagement;
using System;
using System.Text;
using MIVEFEN.Localization;
using MIVEFEN.LitJson;

public class TournamentManager : MonoBehaviour
{
    public const string blueprintRewardText = "b";
    public const string premiumRewardText = "p";
    public const string collectRewardText = "c";
    public const string cashCaseRewardText = "cc";
    public const string nitroBurstRewardText = "nb";

    public const string oldBlueprintRewardText = "blueprint";
    public const string oldPremiumRewardText = "premium";
    public const string oldCollectRewardText = "collect";
    public const string oldCashCaseRewardText = "cash_case";
    public const string oldNitroBurstRewardText = "nitro_burst";

    private static TournamentManager instance = null;
    /// <summary>
    /// Creates a host object when none exists. AddComponent runs Awake, which stores the new
    /// component in instance, so later reads return it.
    /// </summary>
    private static TournamentManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("TournamentManager");
                return go.AddComponent<TournamentManager>();             
            }
            return instance;
        }
    }

    /// <summary>
    /// While this is false, Init returns at once and no configuration request is sent.
    /// </summary>
    public static readonly bool tournamentsEnabled = false;
    
    public static readonly string stageKey = "stage";
    public static readonly string softKey = "soft";
    public static readonly string cardKey = "card";

    /// <summary>
    /// Indices into tournaments, where -1 means none. The load handler fills them, and Init resets
    /// them before each reload.
    /// </summary>
    private static List<Tournament> tournaments = new List<Tournament>();
    private static int currentTournamentIndex = -1;
    private static int rewardToCollectIndex = -1;
    private static int nextTournamentIndex = -1;

    private static readonly string finishedTournamentKey = "FinishedTournament";
    [Serializable]
    private class FinishTournamentData
    {
        public int position;
        public Reward reward;
    }
    /// <summary>
    /// Position and reward of a tournament whose reward collection has started. It is saved under
    /// finishedTournamentKey until PlayerRewarded clears it, and while it is set it changes which
    /// popup and button state are chosen.
    /// </summary>
    private static FinishTournamentData finishedTournament = null;

    /// <summary>
    /// initializing is true from Init's request until a handler runs. It blocks overlapping Init
    /// calls and makes OpenTournamentPopup do nothing and GetButtonState report inactive.
    /// </summary>
    private static bool initializing = false;
    private static bool initialized = false;
    public static bool Initialized { get { return initialized; } }

    /// <summary>
    /// Each holds one pending callback. A newer request replaces an older callback, and each
    /// callback is called once and then cleared.
    /// </summary>
    private static BoolResult collectRewardResult = null;
    private static UserListResult tournamentResult = null;

    private static Coroutine waitForUpdateCoroutine = null;

    private static readonly string lastValueKey = "LastValue";
    /// <summary>
    /// Score last sent to or taken from the server, persisted as text under lastValueKey. SendValue
    /// submits only when the in-memory tournament value differs from it.
    /// </summary>
    private static double lastValue;

    /// <summary>
    /// justJoined makes TryInit run Init, and it makes the next load take the server score and open
    /// the popup. alreadyRemoved blocks further removals until the next successful join.
    /// </summary>
    private static bool justJoined = false;
    private static bool alreadyRemoved = false;

    #region RemoveFromTournament
    [Serializable]
    private class BanData
    {
        public BanType banType;
        public Dictionary<string, string> eventData;
        public string tournamentsName;
    }

    private static readonly string removeFromTournamentDataKey = "removeFromTournamentData";
    private static BanData removeFromTournamentData = null;
    /// <summary>
    /// Reads the saved JSON once and caches it. Setting a value writes it to player prefs, and
    /// setting null deletes the key, so a pending removal survives a restart until
    /// RemoveFromTournamentSuccess clears it.
    /// </summary>
    private static BanData RemoveFromTournamentData
    {
        get
        {
            if (removeFromTournamentData == null)
            {
                string removeFromTournamentJson = PlayerPrefsController.GetString(removeFromTournamentDataKey, string.Empty);
                if (!string.IsNullOrEmpty(removeFromTournamentJson))
                {
                    removeFromTournamentData = JsonMapper.ToObject<BanData>(removeFromTournamentJson); 
                }
                else return null;
            }
            return removeFromTournamentData;
        }
        set
        {
            removeFromTournamentData = value;
            if (value != null)
            {
                PlayerPrefsController.SetString(removeFromTournamentDataKey, JsonMapper.ToJson(removeFromTournamentData));
            }
            else
            {
                PlayerPrefsController.DeleteKey(removeFromTournamentDataKey);
            }
        }
    }
    #endregion

    #region AscendAfterJoin
    private static readonly string ascendAfterJoinKey = "ascendAfterJoin";
    /// <summary>
    /// Set false just before joining and true after a successful join and ascend reset. If a load
    /// finds a running tournament or a pending reward while this is false, it removes the player
    /// with NotAscended.
    /// </summary>
    private static bool AscendAfterJoin
    {
        get
        {
            return PlayerPrefsController.GetBool(ascendAfterJoinKey, false);
        }
        set
        {
            PlayerPrefsController.SetBool(ascendAfterJoinKey, value);
        }
    }
    #endregion

    private static bool RewardToCollect { get { return rewardToCollectIndex >= 0; } }
    private static bool AnyTournamentActive { get { return currentTournamentIndex >= 0; } }



    /// <summary>
    /// Seconds since the last configuration load. Server countdowns are relative to that moment, so
    /// remaining time is the countdown minus this: timeToEnd 3600 read 600 s after the load gives
    /// 3000. realtimeSinceStartup keeps counting while Time.timeScale is 0.
    /// </summary>
    private static float DeltaTime { get { return Time.realtimeSinceStartup - startTime; } }
    private static float startTime;

    private void Awake()
    {
        instance = this;
        // DontDestroyOnLoad keeps the host, and with it every running coroutine, alive across
        // scene changes.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Conditional drops every call to Log from compiled code unless DEBUG_LOGS is defined. The
    /// body is empty either way.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG_LOGS")]
    private static void Log(string text)
    {
    }

    private static bool TournamentActive(Tournament tournament)
    {
        // Active means it has a join deadline or an end date. OpenTournamentPopup and
        // SubmitTournamentValue treat an end date as a tournament in play and its absence as the
        // join window.
        return tournament.joinEndDate.HasValue || tournament.endDate.HasValue;
    }

    public static void TryInit()
    {
        // Loads only right after a join or when the player has exactly one ascend. Other callers
        // use Init directly.
        if (justJoined || PlayerDataController.AscendsCount == 1)
        {
            Init();
        }
    }

    public static void Init()
    {
        if (!tournamentsEnabled) return;
        // Skipped while a load is in flight. Otherwise the button and cached indices are reset
        // before the request, so until a handler runs the class reports no tournament.
        if (!initializing)
        {
            initializing = true;
            Instance.StopCoroutine("WaitForUpdate");
            Instance.StopCoroutine("SendTournamentValue");
            GUIController.instance.tournamentButton.SetState(TournamentButtonState.TournamentInactive);
            tournaments.Clear();
            currentTournamentIndex = -1;
            rewardToCollectIndex = -1;
            nextTournamentIndex = -1;
            PlayFabTournament.GetAllTournamentsConfiguration(GetAllTournamentsConfigurationSuccess, GetAllTournamentsConfigurationFail);
        }
    }

    private static void GetAllTournamentsConfigurationSuccess(List<Tournament> tournamentsData)
    {
        // Callback of the configuration request, also rerun by PlayerRewarded with the cached
        // list. It returns early, changing nothing, when no GUI controller exists.
        if (GUIController.instance == null) return;
        // The time reference is reset before any countdown, popup or notification math reads DeltaTime.
        startTime = Time.realtimeSinceStartup;
        tournaments = tournamentsData;
        // Banned entries are skipped. When several entries qualify, the last matching index wins
        // for both the reward and the active tournament.
        for (int i = 0; i < tournamentsData.Count; i++)
        {
            if (!tournamentsData[i].banned)
            {
                if (tournamentsData[i].rewarded)
                {
                    rewardToCollectIndex = i;
                }
                if (TournamentActive(tournamentsData[i]))
                {
                    currentTournamentIndex = i;
                }
            }
        }
        finishedTournament = null;
        var finishedTournamentJson = PlayerPrefsController.GetString(finishedTournamentKey, string.Empty);
        if (!string.IsNullOrEmpty(finishedTournamentJson))
        {
            finishedTournament = JsonMapper.ToObject<FinishTournamentData>(finishedTournamentJson);
        }
        // The smallest timeToNextTournament wins, with 0 meaning unset, so a zero is replaced by
        // any later entry. For [0, 500, 300] this gives 0 at index 0, then 500 at index 1, then
        // 300 at index 2. An empty list leaves minTime 0 and nextTournamentIndex -1.
        float minTime = 0;
        for (int i = 0; i < tournamentsData.Count; i++)
        {
            if (tournamentsData[i].timeToNextTournament < minTime || minTime == 0)
            {
                minTime = tournamentsData[i].timeToNextTournament;
                nextTournamentIndex = i;
            }
        }
        TournamentButtonState buttonState = TournamentButtonState.TournamentInactive;
        if (finishedTournament != null)
        {
            // A saved finished result with a reward still on the server restarts the collection.
            // With no pending reward but an open tournament, the button offers joining.
            if (RewardToCollect)
            {
                PlayFabTournament.CollectReward(tournaments[rewardToCollectIndex].name, CollectRewardSuccess, CollectRewardFail);
            }else if (AnyTournamentActive)
            {
                buttonState = TournamentButtonState.JoinToTournament;
            }
        }
        else
        {
            if(RewardToCollect || AnyTournamentActive)
            {
                if (AnyTournamentActive)
                {
                    // A tournament with timeToEnd counts down to its end, and one in the join
                    // window counts down to the join deadline. Either way, the class reloads when
                    // the countdown passes.
                    if (tournamentsData[currentTournamentIndex].timeToEnd != null)
                    {
                        buttonState = TournamentButtonState.InTournament;
                        StartWaitForUpdateCoroutine(tournamentsData[currentTournamentIndex].timeToEnd.Value);
                    }
                    else if(tournamentsData[currentTournamentIndex].timeToJoinEnd != null)
                    {
                        buttonState = TournamentButtonState.JoinToTournament;
                        StartWaitForUpdateCoroutine(tournamentsData[currentTournamentIndex].timeToJoinEnd.Value);
                    }
                }
            }
            else
            {
                // With nothing active or pending, it waits until the nearest next tournament
                // starts and then reloads.
                StartWaitForUpdateCoroutine(minTime);
            }
        }

        if (justJoined)
        {
            // After a join, the server score becomes the baseline and is saved, and then the
            // tournament popup opens.
            lastValue = tournaments[currentTournamentIndex].value;
            PlayerPrefsController.SetString(lastValueKey, lastValue.ToString());
            OpenTournamentPopup();
            justJoined = false;
        }
        else
        {
            if (AnyTournamentActive)
            {
                // double.TryParse uses the current culture, the same one ToString used when the value
                // was saved; an unreadable value falls back to the server score.
                if (!double.TryParse(PlayerPrefsController.GetString(lastValueKey, "0"), out lastValue))
                {
                    lastValue = tournaments[currentTournamentIndex].value;
                }
                // The locally saved score replaces the server's in memory. Since the two values
                // then match, SendValue sends nothing until the score changes again.
                if (lastValue != tournaments[currentTournamentIndex].value)
                {
                    tournaments[currentTournamentIndex].value = lastValue;
                }
            }
        }

        // Submits any changed score every 3 seconds for as long as the host lives.
        Instance.StartCoroutine(SendTournamentValue());

        // initResult lets a failed finish run again after the reload. It is called once and
        // cleared.
        if (initResult != null)
        {
            initResult();
            initResult = null;
        }
        initializing = false;

        if(RemoveFromTournamentData != null)
        {
            // A removal saved by an earlier session or a failed call is resent first. initialized
            // is left as it was on this path.
            RemoveFromTournament();
        }
        else
        {
            // RemoveFromTournament accepts NotAscended before initialized is set, which is why it
            // can be sent from inside the load.
            if (!AscendAfterJoin && ((AnyTournamentActive && tournaments[currentTournamentIndex].timeToEnd != null) || RewardToCollect))
            {
                RemoveFromTournament(BanType.NotAscended, new Dictionary<string, string>());
            }
            else
            {
                // The button appears only after at least one ascend. A time is passed only with
                // InTournament, and it is the full countdown.
                if (PlayerDataController.AscendsCount > 0)
                {
                    GUIController.instance.tournamentButton.SetActive(true);
                    GUIController.instance.tournamentButton.SetState(buttonState, buttonState == TournamentButtonState.InTournament ? tournaments[currentTournamentIndex].timeToEnd.Value : 0);
                }
                initialized = true;
            }
        }
        
    }

    /// <summary>
    /// Drops the saved finished result and reruns the load handler on the cached list. startTime is
    /// restored afterwards, so countdowns keep measuring from the real load rather than from now.
    /// </summary>
    public static void PlayerRewarded()
    {
        finishedTournament = null;
        PlayerPrefsController.DeleteKey(finishedTournamentKey);
        float loadTime = startTime;
        GetAllTournamentsConfigurationSuccess(tournaments);
        startTime = loadTime;
    }

    /// <summary>
    /// An offline or token error stops the retries. Any other error retries after 5 seconds.
    /// </summary>
    private static void GetAllTournamentsConfigurationFail(ErrorType errorType, string msg)
    {
        // Clearing the flag lets the delayed Init start a new request.
        initializing = false;
        if (errorType != ErrorType.InternetNotReachable && errorType != ErrorType.InvalidToken)
        {
            Instance.StartCoroutine(AfterTime(5, Init));
        }
    }

    public static void OpenTournamentPopup()
    {
        // Priority runs in this order: a finished result without a pending reward, then a pending
        // reward shown with zero time, then the tournament in play, then a join window, then the
        // next tournament. Nothing opens while a load is in flight.
        if (ConnectivityManager.Instance.IsInternetConnected())
        {
            if (!initializing)
            {
                GUIController.instance.starterPackButton.ActiveParticles(false);
                GUIController.instance.tournamentButton.SetParticleActive(false);
                if (finishedTournament != null && !RewardToCollect)
                {
                    GUIController.instance.finishTournamentPopup.Show(finishedTournament.position, finishedTournament.reward);
                }
                else if (RewardToCollect)
                {
                    GUIController.instance.activeTournamentPopup.Show(tournaments[rewardToCollectIndex], 0);
                }
                else if (AnyTournamentActive)
                {
                    if (tournaments[currentTournamentIndex].endDate != null)
                    {
                        GUIController.instance.activeTournamentPopup.Show(tournaments[currentTournamentIndex], tournaments[currentTournamentIndex].timeToEnd.Value - DeltaTime);
                    }
                    else
                    {
                        GUIController.instance.startTournamentPopup.Show(tournaments[currentTournamentIndex], tournaments[currentTournamentIndex].timeToJoinEnd.Value - DeltaTime, true);
                    }
                }
                else if (nextTournamentIndex > -1)
                {
                    GUIController.instance.startTournamentPopup.Show(tournaments[nextTournamentIndex], tournaments[nextTournamentIndex].timeToNextTournament - DeltaTime, false);
                }
            }
        }
        else
        {
            GUIController.instance.failPopup.Show(LocalizationManager.GetText("no_internet_connection"), LocalizationManager.GetText("popup_failed_progress_load_button"), null);
        }
    }

    /// <summary>
    /// Stores the callback and asks for the leaderboard of the pending-reward tournament, or else
    /// the active one. With neither, no request is made and the callback stays stored without being
    /// called.
    /// </summary>
    public static void GetTournament(UserListResult result)
    {
        tournamentResult = result;
        if (RewardToCollect)
        {
            PlayFabTournament.GetTournament(tournaments[rewardToCollectIndex].name, GetTournamentSuccess, GetTournamentFail);
        }
        else if (AnyTournamentActive)
        {
            PlayFabTournament.GetTournament(tournaments[currentTournamentIndex].name, GetTournamentSuccess, GetTournamentFail);
        }
    }

    private static void GetTournamentSuccess(List<UserLeaderboardData> userList)
    {
        // The player's row gets lastValue, the local score that may be ahead of the server's, and
        // moves up if that raises it. The callback then receives the adjusted list, or nothing
        // changes when the player is not in it.
        int userIndex = userList.FindIndex(x => x.playFabId == PlayFabAuthentication.PlayFabId);
        if(userIndex >= 0)
        {
            if(userList[userIndex].value != lastValue)
            {
                UserLeaderboardData userData = userList[userIndex];
                userData.value = lastValue;
                userList[userIndex] = userData;
                SortUserList(ref userList, userIndex);
            }              
        }
        if (tournamentResult != null)
        {
            tournamentResult(userList);
            tournamentResult = null;
        }
    }

    /// <summary>
    /// Moves the player past each adjacent entry above whose value is at or below theirs, then
    /// renumbers positions from there to the end, and equal values share a position. For values
    /// 100,80,60,50 at positions 1-4 with the last one raised to 90, the scan stops at 100 and
    /// newIndex is 1. The result is 100,90,80,60 at positions 1,2,3,4. A lowered value changes
    /// nothing, because the scan stops at the first higher entry.
    /// </summary>
    private static void SortUserList(ref List<UserLeaderboardData> userList, int userIndex)
    {
        int newIndex = -1;
        for (int i = userIndex - 1; i >= 0; i--)
        {
            if(userList[i].value <= userList[userIndex].value)
            {
                newIndex = i;
            }
            else break;
        }
        if(newIndex > -1)
        {
            int newPosition = userList[newIndex].position;
            double newPositionValue = userList[userIndex].value;
            // Swapping each index below userIndex with userIndex rotates the player into newIndex
            // and shifts the passed entries down by one. A position only advances when the value
            // drops, becoming newIndex's position plus the offset.
            for (int i = newIndex; i < userList.Count; i++)
            {
                if(i < userIndex)
                {
                    Swap(ref userList, i, userIndex);
                }
                if(userList[i].value < newPositionValue)
                {
                    newPositionValue = userList[i].value;
                    newPosition = userList[newIndex].position + i - newIndex;
                }
                UserLeaderboardData userData = userList[i];
                userData.position = newPosition;
                userList[i] = userData;
            }
        }
    }

    private static void Swap(ref List<UserLeaderboardData> userList, int index1, int index2)
    {
        UserLeaderboardData temp = userList[index1];
        userList[index1] = userList[index2];
        userList[index2] = temp;
    }

    private static void GetTournamentFail(ErrorType errorType, string msg)
    {
        if (tournamentResult != null)
        {
            tournamentResult(null);
            tournamentResult = null;
        }
    }

    public static void StartTournament()
    {
        AscendAfterJoin = false;
        // The ascend splash stays up while the join request runs. A failure hides it, and a
        // success resets the ascend.
        GameController.Instance.ascendSplash.gameObject.SetActive(true);

        PlayFabTournament.JoinTournament(
            tournaments[currentTournamentIndex].name,
            PlayerDataController.MaxRace / 50,
            JoinTournamentSuccess,
            JoinTournamentFail);
    }

    private static void JoinTournamentSuccess()
    {
        alreadyRemoved = false;
        justJoined = true;
        // Because justJoined is set, the next load overwrites this saved score with the server
        // value.
        PlayerPrefsController.SetString(lastValueKey, lastValue.ToString());
        AscendManager.ASCEND_RESET();
        AscendAfterJoin = true;
    }

    private static void JoinTournamentFail(ErrorType errorType, string msg)
    {
        GameController.Instance.ascendSplash.gameObject.SetActive(false);
        GUIController.instance.failPopup.Show(LocalizationManager.GetText("start_tournament_fail"), "OK");
    }

    public static void SubmitTournamentValue(double value, string key, SubmitType submitType)
    {
        // Only changes the score of a tournament in play (end date set) whose competition key
        // matches. Nothing is sent here, because SendValue picks the change up. With a current
        // value of 10 and an input of 7, Add gives 17, Last gives 7 and Max keeps 10.
        if (AnyTournamentActive && tournaments[currentTournamentIndex].endDate != null && tournaments[currentTournamentIndex].competitionKey == key)
        {
            switch (submitType)
            {
                case SubmitType.Add:
                    tournaments[currentTournamentIndex].value += value;
                    break;
                case SubmitType.Last:
                    tournaments[currentTournamentIndex].value = value;
                    break;
                case SubmitType.Max:
                    if (value > tournaments[currentTournamentIndex].value)
                    {
                        tournaments[currentTournamentIndex].value = value;
                    }
                    break;
            }
        }
    }

    private static void SendValue()
    {
        // lastValue is updated and saved when the request is sent, not when it succeeds.
        if (AnyTournamentActive && lastValue != tournaments[currentTournamentIndex].value)
        {
            PlayFabTournament.SubmitTournamentValue(tournaments[currentTournamentIndex].name, tournaments[currentTournamentIndex].value, SubmitTournamentValueSuccess, SubmitTournamentValueFail);
            lastValue = tournaments[currentTournamentIndex].value;
            PlayerPrefsController.SetString(lastValueKey, lastValue.ToString());
        }
    }

    private static IEnumerator SendTournamentValue()
    {
        while (true)
        {
            SendValue();
            yield return new WaitForSeconds(3);
        }
    }

    private static void SubmitTournamentValueSuccess()
    {
    }

    private static void SubmitTournamentValueFail(ErrorType errorType, string msg)
    {
        // A ban reply reloads the configuration and shows the cheating popup. Other failures are
        // ignored.
        if (errorType == ErrorType.PlayerBanned)
        {
            Init();
            ShowRemoveFromTournamentPopup();
        }
    }

    public static void FinishTournament()
    {
        if (currentTournamentIndex >= 0)
        {
            PlayFabTournament.FinishTournament(tournaments[currentTournamentIndex].name, FinishTournamentSuccess, FinishTournamentFail);
        }
    }

    private static void FinishTournamentSuccess()
    {
        Init();
    }

    private static System.Action initResult;
    private static void FinishTournamentFail(ErrorType errorType, string msg)
    {
        // Stored before Init, so the finish is requested again once the reload succeeds.
        initResult = FinishTournament;
        if (errorType == ErrorType.PlayerBanned)
        {
            ShowRemoveFromTournamentPopup();
        }
        Init();
    }

    public static void CollectReward(int position, BoolResult result)
    {
        // Saves the position and reward under finishedTournamentKey before asking the server. This
        // lets the finish popup show them and lets the next load restart the collection if the app
        // closes first. An empty prize list is stored when no reward matches the position, and
        // nothing happens without a pending reward.
        if(rewardToCollectIndex >= 0)
        {
            finishedTournament = new FinishTournamentData();
            finishedTournament.position = position;         
            Reward? rewardOpt = tournaments[rewardToCollectIndex].GetReward((int)tournaments[rewardToCollectIndex].rangeValue, position);
            if (rewardOpt != null)
            {
                finishedTournament.reward = rewardOpt.Value;              
            }
            else
            {
                //mock reward
                finishedTournament.reward = new Reward()
                {
                    prizes = new List<Prize>()
                };
            }
            PlayerPrefsController.SetString(finishedTournamentKey, JsonMapper.ToJson(finishedTournament));
            collectRewardResult = result;
            PlayFabTournament.CollectReward(tournaments[rewardToCollectIndex].name, CollectRewardSuccess, CollectRewardFail);
        }
    }   

    private static void CollectRewardSuccess()
    {
        // Reports success once, then reloads. finishedTournament stays set until PlayerRewarded
        // clears it.
        if(collectRewardResult != null)
        {
            collectRewardResult(true);
            collectRewardResult = null;
        }
        Init();
    }

    /// <summary>
    /// Failures other than a ban retry after 5 seconds.
    /// </summary>
    private static void CollectRewardFail(ErrorType errorType, string msg)
    {
        if (collectRewardResult != null)
        {
            collectRewardResult(false);
            collectRewardResult = null;
        }
        if (errorType == ErrorType.PlayerBanned)
        {
            Init();
            ShowRemoveFromTournamentPopup();
        }
        else
        {
            // The retry rechecks the pending reward, since a reload during the wait may have
            // cleared it.
            Instance.StartCoroutine(AfterTime(5, () =>
            {
                if (RewardToCollect)
                {
                    PlayFabTournament.CollectReward(tournaments[rewardToCollectIndex].name, CollectRewardSuccess, CollectRewardFail);
                }
            }));
        }
    }

    private static void StartWaitForUpdateCoroutine(float time)
    {
        // Stops any earlier countdown so only one runs.
        if(waitForUpdateCoroutine != null)
        {
            Instance.StopCoroutine(waitForUpdateCoroutine);
        }
        waitForUpdateCoroutine = Instance.StartCoroutine(WaitForUpdate(time));
    }
    private static IEnumerator WaitForUpdate(float time)
    {
        // Polls each frame until DeltaTime reaches the countdown. It then reloads, unless a start
        // or active tournament popup is open, in which case no reload is scheduled by this
        // coroutine.
        while(DeltaTime < time)
        {
            yield return null;
        }
        if(GUIController.instance != null && !GUIController.instance.startTournamentPopup.gameObject.activeSelf && !GUIController.instance.activeTournamentPopup.gameObject.activeSelf)
        {
            Init();
        }
    }

    private void OnApplicationQuit()
    {
        // Pushes a changed score when the app quits.
        SendValue();
    }

    public static TournamentButtonState GetButtonState()
    {
        // Makes the same state choice as the load handler without starting countdowns. A load in
        // flight reports inactive.
        if (!initializing)
        {
            if (finishedTournament != null)
            {
                if (!RewardToCollect && AnyTournamentActive)
                {
                    return TournamentButtonState.JoinToTournament;
                }
            }
            else
            {
                if (AnyTournamentActive)
                {
                    if (tournaments[currentTournamentIndex].timeToEnd != null)
                    {
                        return TournamentButtonState.InTournament;
                    }
                    else if (tournaments[currentTournamentIndex].timeToJoinEnd != null)
                    {
                        return TournamentButtonState.JoinToTournament;
                    }
                }
            }
        }
        return TournamentButtonState.TournamentInactive;
    }

    public static void SetNotifications()
    {
        // Seconds are truncated to whole numbers. For timeToJoinEnd 10000 read 400 s after the
        // load, 9600 s remain, which is over the 3600 s interval, so the closing notice is set for
        // now plus 10000 - 400 - 3600 = 6000 s.
        float notificationsInterval = 1 * 60 * 60;
        if (AnyTournamentActive)
        {
            if(tournaments[currentTournamentIndex].timeToEnd != null)
            {
                NotificationManager.Instance.CreateNotification(DateTime.Now.AddSeconds((int)tournaments[currentTournamentIndex].timeToEnd.Value - (int)DeltaTime), LocalizationManager.GetText("notifications_title_tournament_finish"), LocalizationManager.GetText("notifications_tournament_finish"));
            }
            else if(tournaments[currentTournamentIndex].timeToJoinEnd != null)
            {
                if(tournaments[currentTournamentIndex].timeToJoinEnd.Value - DeltaTime > notificationsInterval)
                {
                    NotificationManager.Instance.CreateNotification(DateTime.Now.AddSeconds((int)tournaments[currentTournamentIndex].timeToJoinEnd.Value - (int)DeltaTime - (int)notificationsInterval), LocalizationManager.GetText("notifications_title_tournament_closing", new string[] { "1h" }), LocalizationManager.GetText("notifications_tournament_closing", new string[] { "1h" }));
                }             
            }
        }
        else if (nextTournamentIndex >= 0)
        {
            NotificationManager.Instance.CreateNotification(DateTime.Now.AddSeconds((int)tournaments[nextTournamentIndex].timeToNextTournament - (int)DeltaTime), LocalizationManager.GetText("notifications_title_tournament"), LocalizationManager.GetText("notifications_tournament"));
            // durationOpen is turned from hours into seconds. The closing notice is set one
            // interval before the start plus that duration, and it is skipped when that moment is
            // under an hour away.
            float tournamentDuration = tournaments[nextTournamentIndex].durationOpen * 60 * 60;
            if (tournaments[nextTournamentIndex].timeToNextTournament + tournamentDuration - DeltaTime > notificationsInterval)
            {
                NotificationManager.Instance.CreateNotification(DateTime.Now.AddSeconds((int)tournaments[nextTournamentIndex].timeToNextTournament + (int)tournamentDuration - (int)DeltaTime - (int)notificationsInterval), LocalizationManager.GetText("notifications_title_tournament_closing", new string[] { "1h" }), LocalizationManager.GetText("notifications_tournament_closing", new string[] { "1h" }));
            }
        }
    }

    /// <summary>
    /// ContextMenu lets this be run from the component's menu in the Unity editor.
    /// </summary>
    [ContextMenu("Notif")]
    private void Notif()
    {
        SetNotifications();
    }

    private IEnumerator RemoveFromTournamentWhenInitialized(BanType banType, Dictionary<string, string> eventData)
    {
        // Waits frame by frame until a load completes, then retries the removal.
        while (!initialized)
        {
            yield return null;
        }
        RemoveFromTournament(banType, eventData);
    }

    public static void RemoveFromTournament(BanType banType, Dictionary<string, string> eventData)
    {
        // Removals other than NotAscended wait for initialization. A removal applies to the
        // tournament in play (timeToEnd set), or failing that to the one with a pending reward,
        // and never to one already banned. The request is saved to player prefs first and sent
        // once the GUI controller exists.
        if (initialized || banType == BanType.NotAscended)
        {
            if (!alreadyRemoved)
            {
                if ((AnyTournamentActive && tournaments[currentTournamentIndex].timeToEnd != null) || RewardToCollect)
                {
                    int tournamentIndex = (AnyTournamentActive && tournaments[currentTournamentIndex].timeToEnd != null) ? currentTournamentIndex : rewardToCollectIndex;
                    if (!tournaments[tournamentIndex].banned)
                    {
                        RemoveFromTournamentData = new BanData()
                        {
                            banType = banType,
                            eventData = eventData,
                            tournamentsName = tournaments[tournamentIndex].name
                        };
                        if (GUIController.instance != null)
                        {
                            RemoveFromTournament();
                        }
                        else
                        {
                            Instance.StartCoroutine(RemoveFromTournamentWhenReady());
                        }
                    }
                }
            }
        }
        else
        {
            Instance.StartCoroutine(Instance.RemoveFromTournamentWhenInitialized(banType, eventData));
        }
    }

    public static void RemoveFromTournament()
    {
        // Sends the saved removal after adding a Type entry with the ban type name to its event
        // data, using a new dictionary when none was saved.
        if (RemoveFromTournamentData != null)
        {
            Dictionary<string, string> dictionary = RemoveFromTournamentData.eventData;
            dictionary = dictionary ?? new Dictionary<string, string>();
            dictionary["Type"] = RemoveFromTournamentData.banType.ToString();
            MIVEFEN.PlayFabPhotonPlugin.PlayFabTournament.RemoveFromTournament(RemoveFromTournamentData.tournamentsName, dictionary, RemoveFromTournamentSuccess, RemoveFromTournamentFail);
        }
    }

    private static IEnumerator RemoveFromTournamentWhenReady()
    {
        while (GUIController.instance == null)
        {
            yield return null;
        }
        RemoveFromTournament();
    }

    private static IEnumerator AfterTime(float time, Action action)
    {
        yield return new WaitForSeconds(time);
        action();
    }

    private static void RemoveFromTournamentSuccess()
    {
        // NotAscended removals are silent and leave alreadyRemoved unset, while other types show
        // the popup. Clearing the saved data stops it from being resent on the next load.
        if(RemoveFromTournamentData.banType != BanType.NotAscended)
        {
            ShowRemoveFromTournamentPopup();
            alreadyRemoved = true;
        }
        RemoveFromTournamentData = null;
        Init();
    }

    /// <summary>
    /// Any error retries after 5 seconds.
    /// </summary>
    private static void RemoveFromTournamentFail(ErrorType errorType, string msg)
    {
        // The retry rereads the saved removal, so if a success clears it in between, the call does
        // nothing.
        Instance.StartCoroutine(AfterTime(5, RemoveFromTournament));
    }

    private static void ShowRemoveFromTournamentPopup()
    {
        // Shown only while the switch is on. The three texts are joined with newlines.
        if (PlayfabManager.BanPopupSwitch)
        {
            string localization = LocalizationManager.GetText("popup_cheating_title");
            localization += '\n';
            localization += LocalizationManager.GetText("popup_cheating_middle_description");
            localization += '\n';
            localization += LocalizationManager.GetText("popup_cheating_bottom_description");
            GUIController.instance.failPopup.Show(localization, LocalizationManager.GetText("popup_cheating_button"));
        }
    }

    public static string GetTimeText(float seconds)
    {
        // Formats as hh:mm:ss with zero padding. Hours come from TotalHours, so they go past 24:
        // 3725 gives 01:02:05 and 90000 gives 25:00:00. The int cast drops fractions of a second.
        TimeSpan timeSpan = new TimeSpan(0, 0, (int)seconds);
        string timeText = string.Empty;
        int hours = (int)timeSpan.TotalHours;
        if(hours < 10)
        {
            timeText += "0";
        }
        timeText += hours;
        timeText += ":";
        if(timeSpan.Minutes < 10)
        {
            timeText += "0";
        }
        timeText += timeSpan.Minutes;
        timeText += ":";
        if(timeSpan.Seconds < 10)
        {
            timeText += "0";
        }
        timeText += timeSpan.Seconds;
        return timeText;

    }

    /// <summary>
    /// Removal reason. Its name is sent as the Type entry of the removal event data.
    /// </summary>
    public enum BanType
    {
        Date,
        ElapsedTime,
        SpeedHack,
        NotAscended
    }

    /// <summary>
    /// How SubmitTournamentValue merges a new score with the current one.
    /// </summary>
    public enum SubmitType
    {
        Last,
        Max,
        Add
    }
}
