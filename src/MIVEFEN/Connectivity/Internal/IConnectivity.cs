/*
 * Contract for querying network state, overall and by link type, with Init and paired Register and
 * Deregister calls.
 */
namespace MIVEFEN.Connectivity.Internal
{
    public interface IConnectivity
    {
        void Init();

        bool IsConnected();
        bool IsConnectedWifi();
        bool IsConnectedMobile();
        bool IsConnectedFast();

        void Deregister();
        void Register();
    }
}
