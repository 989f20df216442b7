/*
 * A player's relation to a guild; None is last, so the default value is Member.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public enum GuildStatus
    {
        Member,
        Request,
        RequestDenied,
        Removed,
        None
    }
}
