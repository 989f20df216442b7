// Stand-in for the PlayFab SDK's PlayFab.PlayFabSettings: holds the title id the game sets.
namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId { get; set; }
    }
}
