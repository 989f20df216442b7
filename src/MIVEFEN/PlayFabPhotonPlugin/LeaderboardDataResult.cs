/*
 * Callback that receives one LeaderboardData value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void LeaderboardDataResult(LeaderboardData leaderboardData);
}
