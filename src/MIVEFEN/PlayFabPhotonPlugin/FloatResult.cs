/*
 * Callback that receives a single float value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void FloatResult(float value);
}
