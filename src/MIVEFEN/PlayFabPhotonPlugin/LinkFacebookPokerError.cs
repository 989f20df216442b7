/*
 * Error callback for Facebook linking, with an optional message and an optional poker user record.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void LinkFacebookPokerError(ErrorType errorType, string msg = "", FacebookUserPokerData? user = null);
}
