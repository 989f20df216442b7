/*
 * Leaderboard state: the current iteration, the reset interval, and the next reset time given as
 * two separate DateTime values.
 */
using System;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public struct LeaderboardData
    {
        public Int32 currentIteration;
        public IntervalType intervalType;
        public DateTime nextResetDate;
        public DateTime nextResetLocalDate;
    }
}
