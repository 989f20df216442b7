#pragma warning disable 1591 // missing XML comment warning

namespace GooglePlayGames.BasicApi
{
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// Unknown is -1 and numbering skips 0, so default(VideoCaptureOverlayState) names no
        /// member. The states run Shown, Started, Stopped, then Dismissed.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// The overlay has been brought up but not started.
        /// </summary>
        Shown = 1,

        /// <summary>
        /// The overlay has been brought up and the recording has started.
        /// </summary>
        Started = 2,

        /// <summary>
        /// The overlay has been brought up and recording has been stopped.
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// The recording upload has been cancelled and the overlay is
        /// about to be dismissed.
        /// </summary>
        Dismissed = 4,
    }
}
