#pragma warning disable 1591 // missing XML comment warning

namespace GooglePlayGames.BasicApi
{
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown is -1, so the zero default is File, not Unknown.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Video captured is saved in a mp4 file on the android device's external storage.
        /// </summary>
        File = 0,

        /// <summary>
        /// Video is streamed to YouTube.
        /// </summary>
        Stream = 1,
    }
}
