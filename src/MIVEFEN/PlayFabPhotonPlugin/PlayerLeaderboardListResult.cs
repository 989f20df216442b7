/*
 * Callback that receives a list of player leaderboard entries.
 */
using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void PlayerLeaderboardListResult(List<PlayerLeaderboard> playerLeaderboardList);
}
