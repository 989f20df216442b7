/*
 * Wraps the Google Play Games plugin in static calls: Init configures and activates the platform,
 * after which sign-in, sign-out, the achievements UI and unlocks go through
 * PlayGamesPlatform.Instance. Sign-in results and sign-out are reported through the three static
 * Action fields that callers subscribe to.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class GooglePlayManager : MonoBehaviour
{
    public static Action GoogleAuthSuccessfull;
    public static Action GoogleAuthFailed;
    public static Action OnGoogleSignOut;

    public static void Init()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

        // Init has to run before the other methods, which all rely on PlayGamesPlatform.Instance.
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
    }

    public static void SignInCallback(bool success)
    {
        if (success)
        {
            GoogleAuthSuccessfull();
        }
        else
        {
            GoogleAuthFailed();
        }
    }

    public static void UnlockAchievmentCallback(bool unlocked)
    {
        if (unlocked)
        {

        }
        else
        {
        }
    }

    /// <summary>
    /// Acts as a toggle: when not signed in it authenticates, passing the inverse of isSilence to
    /// Authenticate, and when already signed in it signs out without raising OnGoogleSignOut.
    /// </summary>
    public static void SignIn(bool isSilence)
    {
        if (!IsSignedIn())
        {
            PlayGamesPlatform.Instance.Authenticate(SignInCallback, !isSilence);
        }
        else
        {
            PlayGamesPlatform.Instance.SignOut();
        }
    }
    public static void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
        OnGoogleSignOut();
    }

    public static bool IsSignedIn()
    {
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
            return false;
        return true;

    }

    public static void ShowAchievments()
    {
        if (IsSignedIn())
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
        }
    }

    /// <summary>
    /// Unlocks only when signed in and running on Android; the result goes to
    /// UnlockAchievmentCallback.
    /// </summary>
    public static void UnlockAchievment(string id)
    {
        if (IsSignedIn())
        {
            if (Application.platform != RuntimePlatform.Android) return;
            PlayGamesPlatform.Instance.UnlockAchievement(id, UnlockAchievmentCallback);
        }
    }

    public static void ResetLoginFlag()
    {
    }
}
