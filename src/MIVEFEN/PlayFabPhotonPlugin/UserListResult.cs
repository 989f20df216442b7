/*
 * Callback that receives a list of user leaderboard records.
 */
using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void UserListResult(List<UserLeaderboardData> userList);
}
