// Stand-in for the Facebook SDK's Facebook.Unity.AccessToken: the token of the logged-in player,
// made by the FB stand-in's login (null when logged out).
namespace Facebook.Unity
{
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; internal set; }

        public string UserId { get; internal set; }
    }
}
