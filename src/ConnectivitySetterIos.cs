/*
 * Implements IConnectivity by forwarding each status query to the matching ConnectivityIos static
 * method; Register and Deregister are empty, so nothing is started or stopped when this backend is
 * registered or deregistered.
 */
using MIVEFEN.Connectivity.Internal;

public class ConnectivitySetterIos : IConnectivity
{
    public void Init()
    {
        ConnectivityIos.init();
    }

    public bool IsConnected()
    {
        return ConnectivityIos.isConnected();
    }

    public bool IsConnectedWifi()
    {
        return ConnectivityIos.isConnectedWifi();
    }

    public bool IsConnectedMobile()
    {
        return ConnectivityIos.isConnectedMobile();
    }

    public bool IsConnectedFast()
    {
        return ConnectivityIos.isConnectedFast();
    }

    public void Register()
    {
    }

    public void Deregister()
    {
    }
}
