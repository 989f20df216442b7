/*
 * iOS connectivity checks backed only by Unity's Application.internetReachability: every query
 * returns true for any state other than NotReachable, so the Wi-Fi, mobile and fast checks give
 * the same answer as isConnected, and init does nothing.
 */
namespace MIVEFEN.Connectivity.Internal
{
    using UnityEngine;

    using MIVEFEN;

    public class ConnectivityIos
    {
        public static void init()
        {
        }

        public static bool isConnected()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static bool isConnectedWifi()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static bool isConnectedMobile()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static bool isConnectedFast()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

}
