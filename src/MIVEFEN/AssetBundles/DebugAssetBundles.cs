using UnityEngine;

using System.Collections;
using System.Collections.Generic;

namespace MIVEFEN.AssetBundles {
#if !UNITY_EDITOR
#pragma warning disable 0414
#endif
	/// <summary>
	/// debug helper that consolidates multiple steps into 1, provides features
	/// like reading bundle hashes from the manifest
	/// </summary>
	public class DebugAssetBundles : MonoBehaviour {

		[System.Serializable]
		private class BundleManifestPair {
			public string bundle;
			public Hash128 hash;
			public string hashString;

			public BundleManifestPair() { }
			public BundleManifestPair(string bundle, Hash128 hash) {
				this.bundle = bundle;
				this.hash = hash;
				hashString = hash.ToString();
			}
		}

		private List<BundleManifestPair> bundles = new List<BundleManifestPair>();

		void OnGUI() {
			if (GUILayout.Button("DL Manifest")) {
				StartCoroutine(DLManifest());
			} // - - - button
			if (GUILayout.Button("Clear")) {
				AssetBundleManager.ClearCache();
			} // - - - button
			if (GUILayout.Button("Test dl")) {
				AssetBundleManager.LoadAssetBundle("altfonts");
			} // - - - button
			if (GUILayout.Button("Cancel dl")) {
				AssetBundleManager.CancelDownload("altfonts");
			} // - - - button
			if (GUILayout.Button("Save builtin\nconfig")) {
				AssetBundleManager.SaveBuiltinConfig();
			} // - - - button
			if (GUILayout.Button("Wait\nTest")) {
				StartCoroutine("Wait5Test");
			} // - - - button
		} // ---------

		private IEnumerator DLManifest() {
			// - - - get our local manifest bundle ref if it exsts / lazy dl
			AssetBundle manifestBundle = AssetBundleManager.GetAssetBundle("manifest");
			if (!manifestBundle) {
				yield return AssetBundleManager.LoadAssetBundle("manifest");
				manifestBundle = AssetBundleManager.GetAssetBundle("manifest");
			} // - - - if
			// - - - read hashes from quick load manifest
			AssetBundleManifest abm = manifestBundle.LoadAsset<AssetBundleManifest>("assetbundlemanifest");
			string[] allBundles = abm.GetAllAssetBundles();
			foreach (var item in allBundles) {
				bundles.Add(new BundleManifestPair(item, abm.GetAssetBundleHash(item)));
			}
		} // ---------

		private IEnumerator Wait5Test() {
			yield return StartCoroutine(Wait5());
		} // ---------

		private IEnumerator Wait5() {
			yield return new WaitForSeconds(5);
		} // ---------

	} // DebugAssetBundles
}
