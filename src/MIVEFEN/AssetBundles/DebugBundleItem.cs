/*
 * UI row for one bundle entry, redrawn every frame from the shared AssetBundleInfo; cached and
 * local status are read once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MIVEFEN.AssetBundles {

	public class DebugBundleItem : MonoBehaviour {

		public AssetBundleInfo bundleInfo;
		public Text nameDisplay;
		public Text downloadedDisplay;
		public Slider progressSlider;
		public Text progressDisplay;
		public Image downloadingStatus;

		public bool isCached;
		public bool isLocal;

		void Start() {
			name = "BundleItem|" + bundleInfo.id;
			// Read only once, so a bundle that finishes downloading later keeps showing its KB
			// count instead of CACHED.
			isCached = AssetBundleManager.IsCached(bundleInfo.id);
			isLocal = bundleInfo.isLocal;
		}

		private void Update() {
			Refresh();
		}

		private void Refresh() {
			nameDisplay.text = bundleInfo.id;
			// Local wins over cached; otherwise KB is rounded up, so 1023.2 shows as 1024KB.
			downloadedDisplay.text = 
				isLocal ? "LOCAL " : 
				isCached ? "CACHED" : 
				Mathf.CeilToInt(bundleInfo.KBDownloaded) + "KB";

			progressSlider.value = bundleInfo.DownloadProgress;
			// Rounded up, so progress 0.421 shows 43.
			progressDisplay.text = Mathf.CeilToInt(bundleInfo.DownloadProgress * 100).ToString();
			downloadingStatus.color = bundleInfo.isBeingDownloaded ? new Color(0.7f, 1f, 0.7f) : new Color(1, 1, 1);
		}

	} // DebugBundleItem

} // ns
