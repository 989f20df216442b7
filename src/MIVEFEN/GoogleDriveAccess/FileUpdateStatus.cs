namespace MIVEFEN.GoogleDriveAccess
{
    /// <summary>
    /// status of file update process
    /// </summary>
	public enum FileUpdateStatus
	{
		/// <summary>
		/// Ready is 0, so an unset status reads as Ready.
		/// </summary>
		Ready,
		Queued,
		Working,
		Error,
        Missing
	}
}
