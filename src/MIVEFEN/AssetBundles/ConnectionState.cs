using UnityEngine;

namespace MIVEFEN.AssetBundles {
	/// <summary>
	/// Provides convenient acccess to Application.internetReachability
	/// Note that Application.internetReachability can only be called on the main thread.
	/// </summary>
	public class ConnectionState : MonoBehaviour {

		public enum State {
			NoFaking,
			FakeNotAvailable,
			FakeAvailable,
			FakeAvailableCarrier,
		}


		public static NetworkReachability Reachability {
			get {
				return Application.internetReachability;
			}
		} // Reachability

		private static void EnsureCreated() {
		} // Ensure Created

		/// <summary>
		/// Both carrier and LAN count as available; this says nothing about whether a server can
		/// actually be reached.
		/// </summary>
		public static bool IsInternetAvailable() {
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static bool IsInternetViaCarrier() {
			// This is useful for warning before large downloads over mobile data.
			return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
		}

	} // ConnectionState

} // ns
