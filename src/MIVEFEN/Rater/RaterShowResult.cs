namespace MIVEFEN.Rater
{
    /// <summary>
    /// Describes the return code for RaterEvent.ShowWindow() method
    /// </summary>
    public enum RaterShowResult
    {
        /// <summary>
        /// Ok is 0, so an unset RaterShowResult reads as Ok.
        /// </summary>
        Ok,
        AlreadyShown,
        InactiveTrigger,
        AlreadyRated,
        IsNotEnabled,
        ConditionsNotSatisfied,
        ConfigBeingDownloaded,
        WindowNotReady,
        SkippedTooManyTimes,
        NoConnection
    }
}
