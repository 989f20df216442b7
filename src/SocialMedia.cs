/*
 * Static entry point for social sign-in. Facebook state is read from the Facebook SDK and sign-in
 * is delegated to FacebookManager. Google Play sign-in goes through GooglePlayManager, whose
 * success, failure and sign-out events Init subscribes to. A single stored callback, set by Init
 * or LoginFacebook, receives the Facebook login result from CheckLogged and SetLogged. Each Google
 * sign-in outcome is saved to the CanAutoLogGPS preference as 1 or 0.
 */
using System;
using Facebook.Unity;
using UnityEngine;

public static class SocialMedia
{
    #region FIELDS
#region FIELD_SOCIAL_STATE

private static Action<bool> loginResult;
    static bool logged;
    static bool firstSilent = true;
    static bool logOnStart = true;
    static string facebookName;

    static Texture2D avatar;
    #endregion

#region FIELD_FORMATING

    const string appInviteKey = "APP_INVITE";

    #endregion

    #endregion

    #region PROPERTIES
#region PROP_SOCIALSTATE

public static string FacebookName
    {
        // Never returns null; an unset name reads as an empty string.
        get { return facebookName != null ? facebookName : string.Empty; }
        set { facebookName = value; }
    }

    public static bool Logged
    {
        // Reads the SDK's live state, not the logged field.
        get { return FB.IsLoggedIn; }
    }

    public static Texture2D Avatar
    {
        get { return avatar; }
    }

    public static bool LogOnStart
    {
        get { return logOnStart; }
        set { logOnStart = value; }
    }

    #endregion

    public static string FacebookToken
    {
        get
        {
            // Each read also stores the current token string in PlayerPrefs and saves it; a
            // current access token must be present.
            PlayerPrefs.SetString("FacebookTokenString", AccessToken.CurrentAccessToken.TokenString);
            PlayerPrefs.Save();
            return AccessToken.CurrentAccessToken.TokenString;
        }
    }
    #endregion

    #region INIT METHODS

    static void Log(string text)
    {
        
    }

    public static void Init(Action<bool> result)
    {
        Log("Init");
        // Replaces any callback set earlier.
        loginResult = result;
        FacebookManager.FBInitialization();
        GooglePlayManager.Init();
        GooglePlayManager.GoogleAuthSuccessfull += GoogleAuthSuccessfull;
        GooglePlayManager.GoogleAuthFailed += GoogleAuthFailed;
        GooglePlayManager.OnGoogleSignOut += OnGoogleSignOut;
    }
    #endregion
    #region POST METHODS
    public static void InviteFacebookFriends()
    {
        string message = MIVEFEN.Localization.LocalizationManager.GetText("leaderboards_menu_invite_text");
        string yourFriends = MIVEFEN.Localization.LocalizationManager.GetText("leaderboards_menu_invite_button");
        FacebookManager.ShowFacebookRequestDialog(message, yourFriends, appInviteKey);
    }

    #endregion

    #region GOOGLE_PLAY_SERVICE_METHODS

    private static void OnGoogleSignOut()
    {
        GUIController.instance.optionsPane.SetGoogleButton();
    }

    private static void GoogleAuthSuccessfull()
    {
        // Re-arms the single retry that GoogleAuthFailed performs on the next failure.
        firstSilent = true;
        if (GUIController.instance != null)
        {
            GUIController.instance.optionsPane.SetGoogleButton();
        }
        PlayerPrefsController.SetInt("CanAutoLogGPS", 1);
        PlayerPrefsController.SaveAll();

        // The IAP store is initialized here only once game initialization has finished.
        if (GameManager.initDone)
        {
            GameController.Instance.iapStore.Init();
        }

        GooglePlayManager.ResetLoginFlag();
    }

    static void GoogleAuthFailed()
    {
        // The first failure retries once, passing false to SignIn; a failure after that only
        // records that auto sign-in is off.
        if (firstSilent)
        {
            firstSilent = false;
            GooglePlayManager.SignIn(firstSilent);
        }

        PlayerPrefsController.SetInt("CanAutoLogGPS", 0);
        PlayerPrefsController.SaveAll();
    }

    public static void LoginToGoogle()
    {
        // Skips the request when offline or already signed in.
        if (ConnectivityManager.Instance.IsInternetConnected() && !GooglePlayManager.IsSignedIn())
        {
            firstSilent = true;
            GooglePlayManager.SignIn(firstSilent);
        }
    }

    private static void AuthenticationFinish(bool success)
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

    public static void LogoutFromGoogle()
    {
        GooglePlayManager.SignOut();
        PlayerPrefsController.SetInt("CanAutoLogGPS", 0);
        PlayerPrefsController.SaveAll();
    }

    public static bool IsLoggedToGoogle()
    {
        return GooglePlayManager.IsSignedIn();
    }
    #endregion
    #region FB_LOGIN_METHODS
    public static void LoginFacebook(Action<bool> result = null)
    {
        Log("LoginToFacebook");
        // A null result keeps the existing callback.
        if (result != null)
            loginResult = result;
        FacebookManager.LoginToFacebook();
    }

    public static bool CheckLogged()
    {
        // loginResult must be set before this is called, since both branches invoke it without a
        // null check.
        if (FB.IsLoggedIn)
        {
            loginResult(true);
            logged = true;
            return true;
        }
        loginResult(false);
        return false;
    }

    public static void LogoutFacebook()
    {
        Log("LogoutFacebook");
        if (!FB.IsInitialized)
            FacebookManager.FBInitialization();
        // If the SDK is still not initialized, logout is skipped, though the local flag is cleared
        // either way.
        if (FB.IsInitialized)
            FB.LogOut();
        logged = false;
    }

    public static void SetLogged(bool logSetter)
    {
        logged = logSetter;
        // Unlike CheckLogged, a missing callback is tolerated here.
        if (loginResult != null)
            loginResult(logSetter);
    }
    #endregion
}
