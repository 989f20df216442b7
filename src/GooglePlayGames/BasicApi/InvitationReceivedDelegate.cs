#pragma warning disable 1591  // missing XML comment warning
#pragma warning disable 618   // obsolete warning

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Callback used to notify the game when a new invitation arrives
    /// </summary>
    /// <param name="invitation">Invitation received</param>
    /// <param name="shouldAutoAccept">If set to true, the invitation was automatically accepted</param>
    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
