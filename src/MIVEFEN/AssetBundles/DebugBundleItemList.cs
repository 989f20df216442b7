using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

namespace MIVEFEN.AssetBundles {
#if !UNITY_EDITOR
#pragma warning disable 0414
#endif
	public class DebugBundleItemList : MonoBehaviour {

		public static bool isCreated;

		public Object bundleItem;
		public RectTransform tf;

		private Dictionary<string, DebugBundleItem> items = new Dictionary<string, DebugBundleItem>();
		private bool visible = true;
		private bool persistItemsThroughUnloading = false;
		public Text spaceDisplay;
		public Text readyDisplay;

		public EventSystem eventSystem;

		public static DebugBundleItemList Create() {
			var list = AssetBundleHelper.Spawn<DebugBundleItemList>("AssetBundlesDebug/DebugBundleItemList");
			DontDestroyOnLoad(list.gameObject);
			isCreated = true;
			return list;
		} // Create

		private void Awake() {
			AssetBundleManager.BundleDownloadRequestedEvent += HandleBundleDownloadRequestedEvent;
			AssetBundleManager.BundleUnloadedEvent += HandleBundleUnloadedEvent;
			AssetBundleManager.CacheClearedEvent += HandleCacheClearedEvent;

			InvokeRepeating("RefreshEventSystem", 1, 1);
		}

		private void HandleBundleDownloadRequestedEvent(AssetBundleInfo bundleInfo) {
			if (!items.ContainsKey(bundleInfo.id)) {
				var go = Instantiate(bundleItem) as GameObject;
				go.GetComponent<RectTransform>().SetParent(tf, false);
				var bundleItemComp = go.GetComponent<DebugBundleItem>();
				bundleItemComp.bundleInfo = bundleInfo;
				bundleItemComp.gameObject.SetActive(visible);
				items.Add(bundleInfo.id, bundleItemComp);
			}
		} // Handle Bundle Download Requested Event

		private void HandleBundleUnloadedEvent(string bundleName) {
			if (!persistItemsThroughUnloading) {
				if (items.ContainsKey(bundleName)) {
					Destroy(items[bundleName].gameObject);
					items.Remove(bundleName);
				}
			}
		} // Handle Bundle Unloaded Event

		private void HandleCacheClearedEvent() {
			foreach (var item in items) {
				Destroy(item.Value.gameObject);
			}
			items.Clear();
		} // Handle Cache Cleared Event

		private void Update() {
			readyDisplay.text = Caching.ready ? "READY" : "NOT READY";
			spaceDisplay.text = (Caching.spaceOccupied / 1000000) + "MB/" + (Caching.maximumAvailableDiskSpace / 1000000) + "MB";
		} // ---------

		// - - - do not allow destructive standalone UI input
		private void RefreshEventSystem() {
			eventSystem.enabled = (EventSystem.current == null || EventSystem.current == eventSystem);
		} // ---------

		public void ToggleAction() {
			visible = !visible;
			foreach (var item in items) {
				item.Value.gameObject.SetActive(visible);
			} // - - - hide items
		} // ---------

		public void SetActive(bool active) {
			gameObject.SetActive(active);
		} // ---------

		private void OnDestroy() {
			AssetBundleManager.BundleDownloadRequestedEvent -= HandleBundleDownloadRequestedEvent;
			AssetBundleManager.BundleUnloadedEvent -= HandleBundleUnloadedEvent;
			AssetBundleManager.CacheClearedEvent -= HandleCacheClearedEvent;
		}

	} // DebugBundleItemList

} // ns
