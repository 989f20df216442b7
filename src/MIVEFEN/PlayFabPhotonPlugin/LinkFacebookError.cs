/*
 * Error callback for Facebook linking, with an optional message and optional user data.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void LinkFacebookError(ErrorType errorType, string msg = "", FacebookUserData? user = null);
}
