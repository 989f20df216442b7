namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Numbered 1 to 3; a zero value names no time span, so set it explicitly.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Value representing a leaderboard's daily time span
        /// </summary>
        Daily = 1,
        /// <summary>
        /// Value representing a leaderboard's weekly time span
        /// </summary>
        Weekly = 2,
        /// <summary>
        /// Value representing a leaderboard's all-time time span
        /// </summary>
        AllTime = 3,
    }
}
