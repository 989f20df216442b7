namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Starts at 1; default(LeaderboardCollection) is 0, which names neither collection.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Value representing a leaderboard's public collection.
        /// </summary>
        Public = 1,
        /// <summary>
        /// Value representing a leaderboard's social collection.
        /// </summary>
        Social = 2,
    }
}
