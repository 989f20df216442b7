/*
 * Capture quality levels from SD (0) upward, with -1 for Unknown.
 */
#pragma warning disable 1591 // missing XML comment warning

namespace GooglePlayGames.BasicApi
{
    public enum VideoQualityLevel
    {
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
    }
}
