namespace MIVEFEN.Rater
{
    /// <summary>
    /// Available rating windows results.
    /// </summary>
    public enum RaterResult
    {
        /// <summary>
        /// NotShown is 0, so an unset RaterResult reads as NotShown.
        /// </summary>
        NotShown,
        Later,
        Low,
        High, // clicked on high rate
        CameBackAfterHigh // clicked on high rate, but were not satisfied and wanted to rate high after all
    }
}
