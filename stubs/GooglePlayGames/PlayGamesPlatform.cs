// Stand-in for Google Play Games' GooglePlayGames.PlayGamesPlatform: sign-in succeeds on a later frame
// for one local player whose id comes from SystemInfo.deviceUniqueIdentifier; achievements are only
// recorded (UnlockedAchievements is a stand-in-only member for tests), no UI is shown.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        public static bool DebugLogEnabled { get; set; }

        public readonly PlayGamesLocalUser localUser = new PlayGamesLocalUser();

        /// <summary>Stand-in only: the achievement ids unlocked so far.</summary>
        public readonly List<string> UnlockedAchievements = new List<string>();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static void Activate()
        {
        }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            EngineHost.Post(() =>
            {
                localUser.id = "g" + SystemInfo.deviceUniqueIdentifier;
                localUser.authenticated = true;
                callback?.Invoke(true);
            });
        }

        public void SignOut()
        {
            localUser.authenticated = false;
        }

        public void ShowAchievementsUI()
        {
        }

        public void UnlockAchievement(string achievementId, Action<bool> callback)
        {
            UnlockedAchievements.Add(achievementId);
            EngineHost.Post(() => callback?.Invoke(true));
        }
    }

    /// <summary>Stand-in for GooglePlayGames.PlayGamesLocalUser: the signed-in state of the local player.</summary>
    public class PlayGamesLocalUser
    {
        public bool authenticated;
        public string id;
    }
}
