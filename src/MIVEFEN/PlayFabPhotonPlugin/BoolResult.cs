/*
 * Callback that receives a single boolean result value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void BoolResult(bool value);
}
