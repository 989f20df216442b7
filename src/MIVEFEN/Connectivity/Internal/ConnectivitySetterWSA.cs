/*
 * Adapts the static ConnectivityWSA helpers to IConnectivity, forwarding each call except
 * IsConnectedFast.
 */
namespace MIVEFEN.Connectivity.Internal
{
    public class ConnectivitySetterWSA : IConnectivity
    {
        public void Init()
        {
            ConnectivityWSA.Init();
        }

        public bool IsConnected()
        {
            return ConnectivityWSA.IsConnected();
        }

        public bool IsConnectedWifi()
        {
            return ConnectivityWSA.IsConnectedWifi();
        }

        public bool IsConnectedMobile()
        {
            return ConnectivityWSA.IsConnectedMobile();
        }

        public bool IsConnectedFast()
        {
            // ConnectivityWSA.IsConnectedFast is not consulted; this backend reports false for
            // every reachability state.
            return false;
        }

        public void Register()
        {
            ConnectivityWSA.Register();
        }

        public void Deregister()
        {
            ConnectivityWSA.Deregister();
        }
    }
}
