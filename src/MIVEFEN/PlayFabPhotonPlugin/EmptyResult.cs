/*
 * Callback with no arguments, used to signal completion without any data.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void EmptyResult();
}
