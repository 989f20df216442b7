/*
 * Wraps a Java plugin class through AndroidJavaClass. Init creates the shared static handle and
 * calls the plugin's init with true; each status query calls Init first if no handle exists, then
 * returns the plugin's boolean. Register and Deregister call the plugin directly without that
 * check, so Init or a query must have run before them.
 */
namespace MIVEFEN.Connectivity.Internal
{
    using UnityEngine;

    public class ConnectivityAndroid
    {
        static AndroidJavaClass javaClass;
        public static void Init()
        {
            bool useServicesMessaging = true;

            // The handle is static, so every caller shares one plugin binding; calling Init again
            // replaces it and reruns the plugin's init.
            javaClass = new AndroidJavaClass("com.syrivex.connectivity.UnityPlugin");
            javaClass.CallStatic("init", useServicesMessaging);
        }

        public static bool IsConnected()
        {
            if (javaClass == null)
            {
                Init();
            }
            return javaClass.CallStatic<bool>("isConnected");
        }

        public static bool IsConnectedWifi()
        {
            if (javaClass == null)
            {
                Init();
            }
            return javaClass.CallStatic<bool>("isConnectedWifi");
        }

        public static bool IsConnectedMobile()
        {
            if (javaClass == null)
            {
                Init();
            }
            return javaClass.CallStatic<bool>("isConnectedMobile");
        }

        public static bool IsConnectedFast()
        {
            if (javaClass == null)
            {
                Init();
            }
            return javaClass.CallStatic<bool>("isConnectedFast");
        }

        public static void Register()
        {
            javaClass.CallStatic("register");
        }

        public static void Deregister()
        {
            javaClass.CallStatic("deregister");
        }
    }
}
