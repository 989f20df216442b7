/*
 * Callback that receives one LeaderboardArchive value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void LeaderboardArchiveResult(LeaderboardArchive leaderboardData);
}
