/*
 * Holds one tournament's settings, timing and reward table, and picks rewards in two steps:
 * GetRewards finds the value range, then GetReward finds the place within that range's rewards.
 */
using System;
using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public class Tournament
    {
        public string name;
        public float duration;
        public float durationOpen;
        public string rangeKey;
        public string competitionKey;    
        public float rangeValue;
        public float? timeToJoinEnd;
        public DateTime? joinEndDate;
        public float? timeToEnd;
        public DateTime? endDate;
        public float timeToNextTournament;
        public DateTime nextTournamentDate;
        public bool rewarded;
        public bool banned;
        public List<Date> dates;
        public List<Range> ranges;
        public double value;

        public List<Reward> GetRewards(float value)
        {
            // Bounds are inclusive and the first match wins, so overlapping ranges resolve to the
            // earliest one in the list.
            for (int i = 0; i < ranges.Count; i++)
            {
                if (value >= ranges[i].valueFrom && value <= ranges[i].valueTo)
                {
                    return ranges[i].rewards;
                }
            }
            // An unmatched value yields an empty list, so GetReward can search it directly.
            return new List<Reward>();
        }

        public Reward? GetReward(float value, int position)
        {
            List<Reward> rewards = GetRewards(value);
            // Example: position 3 matches a reward spanning places 1 to 5.
            int index = rewards.FindIndex(x => position >= x.placeFrom && position <= x.placeTo);

            if (index >= 0)
            {
                return rewards[index];
            }
            // Reached when no reward covers the position, including when the value matched no
            // range.
            return null;
        }
    }
}
