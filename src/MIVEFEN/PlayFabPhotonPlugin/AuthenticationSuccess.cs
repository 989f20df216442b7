/*
 * Success callback that carries the account type and optional custom data.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    internal delegate void AuthenticationSuccess(AccountType linkType, object customData = null);
}
