/*
 * Callback that receives a single string value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void StringResult(string text);
}
