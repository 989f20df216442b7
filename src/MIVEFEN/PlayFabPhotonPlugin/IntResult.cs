/*
 * Callback that receives a single integer value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void IntResult(int value);
}
