/*
 * Keeps a static, sortable list of the player's Facebook friends fetched through PlayFab cloud
 * scripts. Init starts a coroutine that calls UpdateFriends at once, then after each interval or
 * when ForceUpdate raises a flag. The GetFacebookFriends reply holds friends that already have
 * data plus a list of friends still lacking it. That list is sent in batches to
 * GetFacebookFriendsData, and each reply is appended to the collected list and triggers the next
 * batch. When nothing is left, GetAvatars downloads each picture and only then replaces
 * friendList, which GetFriend, FirendCount and the sort methods read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;

namespace MIVEFEN.PlayFabPhotonPlugin {
    public static class PlayFabFriends {
        /// <summary>
        /// The Conditional attribute removes every call to Log unless DEBUG_LOGS is defined.
        /// </summary>
        [System.Diagnostics.Conditional ("DEBUG_LOGS")]
        static void Log (string text) {
        }
        /// <summary>
        /// Routes every cloud script call in this class through PlayFabHelper, tagged with
        /// ScriptType.PlayFabFriends.
        /// </summary>
        static void ExecuteCloudScript (string functionName, Dictionary<string, object> parameters, CloudScriptResult OnSuccess, CustomDataError OnFail, object customData) {
            PlayFabHelper.ExecuteCloudScript (functionName, parameters, OnSuccess, OnFail, customData, ScriptType.PlayFabFriends);
        }

        #region Sort

        /// <summary>
        /// Shared sort settings: the private comparers read these, so the public sort methods set
        /// them before calling Sort. Until then the defaults are display name, descending.
        /// </summary>
        static NameSortType nameSortType = NameSortType.DisplayName;
        static bool sortAscending = false;
        static string sortLeaderboard = string.Empty;

        static int SortByName (FriendData friend1, FriendData friend2) {
            int sortValue = 0;
            switch (nameSortType) {
                // In ascending order a null name sorts before a non-null one (-1), and
                // string.CompareTo returns a positive value against null for the reverse case.
                case NameSortType.Username:
                    if (friend1.username != null)
                        sortValue = friend1.username.CompareTo (friend2.username);
                    else if (friend2.username != null)
                        sortValue = -1;
                    else
                        sortValue = 0;
                    break;
                case NameSortType.DisplayName:
                    if (friend1.displayName != null)
                        sortValue = friend1.displayName.CompareTo (friend2.displayName);
                    else if (friend2.displayName != null)
                        sortValue = -1;
                    else
                        sortValue = 0;
                    break;
                case NameSortType.FacebookFullName:
                    sortValue = friend1.facebookData.fullName.CompareTo (friend2.facebookData.fullName);
                    break;
            }
            // Comparers compute an ascending result, so a descending sort just negates it.
            if (!sortAscending)
                sortValue *= -1;
            return sortValue;
        }

        static int SortByLeaderboard (FriendData friend1, FriendData friend2) {
            int sortValue = 0;
            // An empty leaderboard name makes every pair equal, so the sort does not reorder by
            // score.
            if (string.IsNullOrEmpty (sortLeaderboard) == false) {
                if (friend1.leaderboards.ContainsKey (sortLeaderboard) && friend2.leaderboards.ContainsKey (sortLeaderboard)) {
                    if (friend1.leaderboards[sortLeaderboard] > friend2.leaderboards[sortLeaderboard])
                        sortValue = 1;
                    else if (friend1.leaderboards[sortLeaderboard] < friend2.leaderboards[sortLeaderboard])
                        sortValue = -1;
                    else
                        sortValue = 0;
                } else if (friend2.leaderboards.ContainsKey (sortLeaderboard))
                    sortValue = -1;
                else if (friend1.leaderboards.ContainsKey (sortLeaderboard))
                    sortValue = 1;
                else
                    sortValue = 0;
            }
            if (!sortAscending)
                sortValue *= -1;
            return sortValue;
        }
        #endregion

        /// <summary>
        /// Shared by the coroutine and ForceUpdate; time is the countdown in seconds and starts at
        /// 0, so the first loop pass updates at once.
        /// </summary>
        static bool forceUpdate = false;
        static float time = 0;
        static IEnumerator UpdateFriends (float updateIntervalInMinutes, List<string> leaderboardList, List<string> dataKeyList) {
            while (true) {
                // After an update this branch does not yield, so the loop goes straight to the
                // else branch in the same frame and starts counting down. An interval of 5 minutes
                // gives 300 seconds.
                if (time <= 0 || forceUpdate) {
                    UpdateFriends (leaderboardList, dataKeyList);
                    forceUpdate = false;
                    time = updateIntervalInMinutes * 60;
                } else {
                    // Time.deltaTime is scaled time, so the countdown halts while Time.timeScale
                    // is 0.
                    time -= Time.deltaTime;
                    yield return null;
                }
            }
        }

        public static void Init (float updateIntervalInMinutes, List<string> leaderboardList, List<string> dataKeyList) {
            // The coroutine runs on the PlayFabController taken from PlayFabHelper.
            PlayFabHelper.PlayFabController.StartCoroutine (UpdateFriends (updateIntervalInMinutes, leaderboardList, dataKeyList));
        }

        public static void ForceUpdate () {
            // Takes effect on the coroutine's next loop pass, which also resets the countdown.
            forceUpdate = true;
        }

        /// <summary>
        /// Target type for LitJson when mapping the GetFacebookFriends reply.
        /// </summary>
        [System.Serializable]
        struct FacebookFriendsResult {
            public List<FriendData> friendList;
            public List<FriendData> facebookFriendsWithoutData;
            public int apiCallCount;
        }

        /// <summary>
        /// Swapped for a new list only when GetAvatars finishes, so readers keep seeing the
        /// previous result during a refresh.
        /// </summary>
        static List<FriendData> friendList = new List<FriendData> ();

        public static int FirendCount => friendList.Count;

        public static FriendData GetFriend (int index) {
            // An out-of-range index returns default(FriendData) rather than throwing.
            if (index >= 0 && index < friendList.Count)
                return friendList[index];
            else
                return default(FriendData);
        }

        public static void SortByName (NameSortType type, bool ascending) {
            sortAscending = ascending;
            nameSortType = type;
            friendList.Sort (SortByName);
        }

        public static void SortByLeaderboard (string leaderboardName, bool ascending) {
            sortAscending = ascending;
            sortLeaderboard = leaderboardName;
            friendList.Sort (SortByLeaderboard);
        }

        /// <summary>
        /// A null comparison leaves the list unchanged.
        /// </summary>
        public static void SortByData (System.Comparison<FriendData> dataCompare) {
            if (dataCompare != null)
                friendList.Sort (dataCompare);
        }
        static void UpdateFriends (List<string> leaderboardList, List<string> dataKeyList) {
            Dictionary<string, object> values = new Dictionary<string, object> ();
            // Empty or null lists are left out of the request rather than sent as empty keys.
            if (leaderboardList != null && leaderboardList.Count > 0)
                values.Add ("Leaderboards", leaderboardList);
            if (dataKeyList != null && dataKeyList.Count > 0)
                values.Add ("DataKeys", dataKeyList);
            // The lists travel as customData so the success callback can reuse them for the
            // follow-up batch calls.
            ExecuteCloudScript ("GetFacebookFriends", values, GetFacebookFriendsSuccess, GetFacebookFriendsFail, new object[] { leaderboardList, dataKeyList });
        }

        static void GetFacebookFriendsSuccess (object value, object customData) {
            FacebookFriendsResult result = MIVEFEN.LitJson.JsonMapper.ToObject<FacebookFriendsResult> (value.ToString ());
            List<FriendData> friends;
            if (result.friendList != null)
                friends = result.friendList;
            else
                friends = new List<FriendData> ();
            // Friends still lacking data are fetched through GetFacebookFriendsData in batches;
            // with none left, the avatars are loaded straight away.
            if (result.facebookFriendsWithoutData.Count > 0) {
                object[] parameters = (object[])customData;
                if (parameters != null && parameters.Length == 2) {
                    List<string> leaderboardList = (List<string>)parameters[0];
                    List<string> dataKeyList = (List<string>)parameters[1];
                    int dataKinds = 0;
                    if (leaderboardList != null && leaderboardList.Count > 0)
                        dataKinds++;
                    if (dataKeyList != null && dataKeyList.Count > 0)
                        dataKinds++;
                    int count = result.facebookFriendsWithoutData.Count;
                    // Batch size is 14 divided by the number of data kinds requested. Leaderboards
                    // and data keys together give 7 friends per call, either one alone gives 14,
                    // and neither sends all remaining friends in one call.
                    if (dataKinds > 0)
                        count = 14 / dataKinds;
                    if (count > result.facebookFriendsWithoutData.Count)
                        count = result.facebookFriendsWithoutData.Count;
                    List<FriendData> facebookFriends = result.facebookFriendsWithoutData.GetRange (0, count);
                    // The batch is taken off the front so the remaining list shrinks with each
                    // call.
                    result.facebookFriendsWithoutData.RemoveRange (0, count);
                    Dictionary<string, object> values = new Dictionary<string, object> ();
                    values.Add ("FacebookFriends", facebookFriends);
                    if (leaderboardList != null && leaderboardList.Count > 0)
                        values.Add ("Leaderboards", leaderboardList);
                    if (dataKeyList != null && dataKeyList.Count > 0)
                        values.Add ("DataKeys", dataKeyList);
                    // customData carries the remaining list, the collected friends and the batch
                    // size, so each reply can send the next batch of the same size.
                    ExecuteCloudScript ("GetFacebookFriendsData", values, GetFacebookFriendsDataSuccess, GetFacebookFriendsFail, new object[] { leaderboardList, dataKeyList, result.facebookFriendsWithoutData, friends, count });
                }
            } else
                PlayFabHelper.PlayFabController.StartCoroutine (GetAvatars (friends));
        }

        static void GetFacebookFriendsDataSuccess (object value, object customData) {
            List<FriendData> result = MIVEFEN.LitJson.JsonMapper.ToObject<List<FriendData>> (value.ToString ());
            object[] parameters = (object[])customData;
            if (parameters != null && parameters.Length == 5) {
                List<string> leaderboardList = (List<string>)parameters[0];
                List<string> dataKeyList = (List<string>)parameters[1];
                List<FriendData> facebookFriendsWithoutData = (List<FriendData>)parameters[2];
                List<FriendData> friends = (List<FriendData>)parameters[3];
                int count = (int)parameters[4];
                // Each reply is added to the same collected list started in
                // GetFacebookFriendsSuccess.
                friends.AddRange (result);
                if (facebookFriendsWithoutData.Count > 0) {
                    // The last batch is trimmed to what is left; with 7 per batch and 3 remaining,
                    // 3 are sent.
                    if (count > facebookFriendsWithoutData.Count)
                        count = facebookFriendsWithoutData.Count;
                    List<FriendData> facebookFriends = facebookFriendsWithoutData.GetRange (0, count);
                    facebookFriendsWithoutData.RemoveRange (0, count);
                    Dictionary<string, object> values = new Dictionary<string, object> ();
                    values.Add ("FacebookFriends", facebookFriends);
                    if (leaderboardList != null && leaderboardList.Count > 0)
                        values.Add ("Leaderboards", leaderboardList);
                    if (dataKeyList != null && dataKeyList.Count > 0)
                        values.Add ("DataKeys", dataKeyList);
                    ExecuteCloudScript ("GetFacebookFriendsData", values, GetFacebookFriendsDataSuccess, GetFacebookFriendsFail, new object[] { leaderboardList, dataKeyList, facebookFriendsWithoutData, friends, count });
                } else
                    PlayFabHelper.PlayFabController.StartCoroutine (GetAvatars (friends));
            }
        }

        static IEnumerator GetAvatars (List<FriendData> list) {
            // Pictures are requested one at a time, each waiting for the previous download.
            for (int i = 0; i < list.Count; i++) {
                string url = "http://graph.facebook.com/" + list[i].facebookData.facebookID + "/picture?type=square";
                WWW www = new WWW (url);
                yield return www;
                // On an error that friend's avatar is left as it was and the loop moves on.
                if (string.IsNullOrEmpty (www.error)) {
                    FriendData data = list[i];
                    data.avatar = www.texture;
                    list[i] = data;
                }
            }
            // The public list is replaced only after every download has been tried.
            friendList = list;
        }

        /// <summary>
        /// Failures are ignored: friendList keeps its previous contents and the next attempt comes
        /// from the timer or ForceUpdate.
        /// </summary>
        static void GetFacebookFriendsFail (ErrorType errorType, string msg, object customData) {
        }
    }
}
