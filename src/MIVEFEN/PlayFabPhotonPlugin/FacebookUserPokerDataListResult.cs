/*
 * Callback that receives a list of Facebook poker user records.
 */
using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void FacebookUserPOkerDataListResult(List<FacebookUserPokerData> playerLeaderboardList);
}
