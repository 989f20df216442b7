namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents a view of a leaderboard which is retrieved using
    /// ILeaderboardClient.LoadScores.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// The view of the leaderboard retrieved will start at the rank of 1.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// The view of the leaderboard retrieved will be centered around the player.
        /// </summary>
        PlayerCentered = 2,
    }
}
