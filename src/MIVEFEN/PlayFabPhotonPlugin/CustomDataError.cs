/*
 * Internal error callback with the error kind, an optional message and optional custom data.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    internal delegate void CustomDataError(ErrorType errorType, string msg = "", object customData = null);
}
