/*
 * MonoBehaviour base that owns an IConnectivity backend and exposes its queries to subclasses.
 * InitInternal makes sure a NetworkStateReceiver object exists, subscribes to its static event and
 * initializes the backend; each change it reports is re-raised on this class's own static
 * onNetworkStateChangeEvent. Pausing the application deregisters the backend and resuming
 * registers it again.
 */
namespace MIVEFEN.Connectivity.Internal
{
    using System;
    using UnityEngine;

    using MIVEFEN;
    using MIVEFEN.Connectivity;

    public class ConnectivityBase : MonoBehaviour
    {
        private static string logTag = "[ConnectivityBase] ";
        /// <summary>
        /// The backend is the Android implementation here regardless of platform.
        /// </summary>
        IConnectivity connectivity = new ConnectivitySetterAndroid(); 

        public static event Action<bool> onNetworkStateChangeEvent;

        protected void InitInternal()
        {
            // An existing receiver is reused so repeated initialization does not create a second
            // object; a new one survives scene loads.
            NetworkStateReceiver nrObject = FindObjectOfType(typeof(NetworkStateReceiver)) as NetworkStateReceiver;
            if (nrObject == null)
            {
                GameObject NRObject = new GameObject("NetworkStateReceiver");
                DontDestroyOnLoad(NRObject);
                NRObject.AddComponent<NetworkStateReceiver>();
            }
            // Subscribes on every call, so calling InitInternal twice delivers each change twice.
            NetworkStateReceiver.onNetworkStateChangeEvent += new Action<bool>(this.OnNetworkStateChangeEvent);
            connectivity.Init();
        }

        protected bool IsConnected()
        {
            return connectivity.IsConnected();
        }

        protected bool IsConnectedWifi()
        {
            return connectivity.IsConnectedWifi();
        }

        protected bool IsConnectedMobile()
        {
            return connectivity.IsConnectedMobile();
        }

        protected bool IsConnectedFast()
        {
            return connectivity.IsConnectedFast();
        }

        protected void Deregister()
        {
            connectivity.Deregister();
        }

        protected void Register()
        {
            connectivity.Register();
        }


        private void OnNetworkStateChangeEvent(bool isConnected)
        {
            if (onNetworkStateChangeEvent != null)
            {
                onNetworkStateChangeEvent(isConnected);
            }
        }

        /// <summary>
        /// Unity calls this with true when the app pauses and false when it resumes, pairing each
        /// Deregister with a later Register.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                Deregister();
            }
            else
            {
                Register();
            }
        }
    }

}
