/*
 * Failure callback that carries the account type, the error kind, an optional message and optional
 * custom data.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    internal delegate void AuthenticationFail(AccountType linkType, ErrorType errorType, string msg = "", object customData = null);
}
