using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// The game's calls into the Facebook SDK. Init and login results go back through SocialMedia,
/// which passes them to its registered callback.
/// </summary>
public static class FacebookManager
{
    public static string userID;

    /// <summary>
    /// Once the SDK is up, SocialMedia.CheckLogged reports whether a login is still active.
    /// </summary>
    public static void FBInitialization()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback);
        }
        else
        {
            InitCallback();
        }
    }

    private static void InitCallback()
    {
        if (FB.IsLoggedIn)
        {
            userID = AccessToken.CurrentAccessToken.UserId;
            FB.API("/me?fields=name", HttpMethod.GET, NameCallback);
        }
        SocialMedia.CheckLogged();
    }

    public static void LoginToFacebook()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, AuthCallback);
    }

    /// <summary>
    /// A cancelled or failed login reports false.
    /// </summary>
    private static void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            userID = AccessToken.CurrentAccessToken.UserId;
            FB.API("/me?fields=name", HttpMethod.GET, NameCallback);
            SocialMedia.SetLogged(true);
        }
        else
        {
            SocialMedia.SetLogged(false);
        }
    }

    /// <summary>
    /// The logged-in player's name, for the nickname popup, the account-link popup and the leaderboard.
    /// </summary>
    private static void NameCallback(IGraphResult result)
    {
        SocialMedia.FacebookName = (string)result.ResultDictionary["name"];
    }

    public static void ShowFacebookRequestDialog(string message, string title, string data)
    {
        FB.AppRequest(message, data: data, title: title);
    }
}
