using UnityEngine;

namespace MIVEFEN.AssetBundles {
#if !UNITY_EDITOR
#pragma warning disable 0414
#endif
	/// <summary>
	/// keeps the debug bundle buttons alive across scene loads
	/// </summary>
	public class DebugBundlesButtons : MonoBehaviour {
		void Awake() {
			DontDestroyOnLoad(gameObject);
		}
	} // DebugBundlesButtons

} // ns
