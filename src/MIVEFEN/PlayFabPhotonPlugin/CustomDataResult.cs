/*
 * Internal callback that hands back only an untyped custom data object.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    internal delegate void CustomDataResult(object customData);
}
