/*
 * Persistent Unity component that survives scene loads and passes the engine's pause and quit
 * messages on to the delegates assigned to its public fields.
 */
using UnityEngine;
using PlayFab;

namespace MIVEFEN.PlayFabPhotonPlugin {
    class PlayFabController : MonoBehaviour {

        void Awake () {
            DontDestroyOnLoad (gameObject);
        }

        public System.Action onApplicationQuit;
        public System.Action<bool> onApplicationPause;

        /// <summary>
        /// Unity calls this on pause and resume; the null check skips the call when no handler is
        /// assigned.
        /// </summary>
        void OnApplicationPause (bool pauseStatus) {
            if (onApplicationPause != null)
                onApplicationPause (pauseStatus);
        }

        void OnApplicationQuit () {
            if (onApplicationQuit != null)
                onApplicationQuit ();
        }
    }
}
