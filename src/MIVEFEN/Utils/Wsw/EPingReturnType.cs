namespace MIVEFEN.Utils.Wsw
{
    /// <summary>
    /// Return values for a connection ping.
    /// </summary>
    public enum EPingReturnType
    {
        /// <summary>
        /// NotStarted is 0, so an unset result reads as NotStarted.
        /// </summary>
        NotStarted,
        NotConnected,
        Connected
    }
}
