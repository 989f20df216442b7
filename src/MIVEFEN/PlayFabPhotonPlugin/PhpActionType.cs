/*
 * Internal kinds of PHP server action, including a separate WebGL archive variant.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    internal enum PhpActionType
    {
        ArchiveLeaderboards,
        ArchiveLeaderboardsWebGl,
        LeaderboardData
    }
}
