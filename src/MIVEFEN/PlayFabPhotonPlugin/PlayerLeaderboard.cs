/*
 * A player's leaderboard entry, with error kind, position, score and iteration, plus an internal
 * serializable list of PlayFab leaderboard entries.
 */
using System;
using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public struct PlayerLeaderboard
    {
        public ErrorType errorType;
        public Int32 position;
        public Int32 score;
        public int iteration;
    }

    [Serializable]
    internal struct PlayerLeaderboardEntries
    {
        public List<PlayFab.ClientModels.PlayerLeaderboardEntry> players;
    }
}
