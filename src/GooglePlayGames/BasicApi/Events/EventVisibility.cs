#pragma warning disable 1591

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Values start at 1, so default(EventVisibility) is 0 and matches neither member.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        ///  Value representing a hidden event. Hidden events are not visible to the user.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Value representing a revealed event. Revealed events are visible to the user.
        /// </summary>
        Revealed = 2,
    }
}
