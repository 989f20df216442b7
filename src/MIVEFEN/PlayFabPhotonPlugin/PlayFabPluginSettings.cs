/*
 * Holds static, process-wide plugin settings: two logging switches, a request time limit and three
 * delegate hooks that stay null until assigned.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public static class PlayFabPluginSettings
    {
        public static bool LogEnable { get; set; }

        public static bool ServerLogEnable { get; set; }

        public static float MaxRequestTime { get; set; }
        public static DateResult GetDate = null;
        public static StringResult LogAction = null;
        public static InternetConnectionResult CheckInternetConnection = null;
    }

}
