/*
 * Delegate that takes no arguments and returns a bool answering a connection check.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate bool InternetConnectionResult();
}
