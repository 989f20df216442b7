/*
 * Keeps this object alive across scene loads, initializes and registers the connectivity backend,
 * then subscribes an empty handler to network-state changes.
 */
using UnityEngine;


using MIVEFEN.Connectivity.Internal;

public class ConnectivityExample : ConnectivityBase
{
    void Awake()
    {
        GameObject.DontDestroyOnLoad(gameObject);
        InitInternal();
        Register();

        // The static event is raised by ConnectivityBase whenever the NetworkStateReceiver reports
        // a change; the handler below ignores it.
        ConnectivityBase.onNetworkStateChangeEvent += NetworkStateChangeEvent;
    }

    void OnGUI()
    {
    }

    private void NetworkStateChangeEvent(bool isConnected)
    {
    }
}
