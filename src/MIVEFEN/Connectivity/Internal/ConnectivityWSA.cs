/*
 * Connectivity checks for the WSA backend using Application.internetReachability: each query
 * returns true for any state other than NotReachable, so all four agree. Init, Register and
 * Deregister are empty, so this backend produces no change notifications of its own.
 */
namespace MIVEFEN.Connectivity.Internal
{

    using UnityEngine;

    using MIVEFEN;

    public class ConnectivityWSA
    {
        public static void Init()
        {
        }

        public static bool IsConnected()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static bool IsConnectedWifi()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static bool IsConnectedMobile()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static bool IsConnectedFast()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void Register()
        {

        }

        public static void Deregister()
        {

        }
    }
}
