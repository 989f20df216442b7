/*
 * Turns string messages into a boolean network-state event: NetworkStateChange treats exactly "1"
 * as connected and any other string as disconnected, and does nothing when there are no
 * subscribers.
 */
namespace MIVEFEN.Connectivity.Internal
{
    using System;
    using UnityEngine;

    public class NetworkStateReceiver : MonoBehaviour
    {
        public static event Action<bool> onNetworkStateChangeEvent;

        public void NetworkStateChange(string isConnectedString)
        {
            if (onNetworkStateChangeEvent != null)
            {
                bool isConnected = false;

                if (isConnectedString.Equals("1"))
                {
                    isConnected = true;
                }

                onNetworkStateChangeEvent(isConnected);
            }
        }
    }

}
