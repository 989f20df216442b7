/*
 * Holds one bundle's config entry (id, version, url, size, crc, deps, tags) together with runtime
 * load state that LitJson skips. The manager fills assetBundle, isBeingDownloaded, loadOp and
 * loadCoroutine during a load. The progress properties read the live WWW while one is attached and
 * keep the last value after it is cleared.
 */
using UnityEngine;

namespace MIVEFEN.AssetBundles {
	/// <summary>
	/// Serialized info for an AssetBundle, eg coming from an AssetBundle config file
	/// </summary>
	public class AssetBundleInfo {
		public string id;
		public int version;
		public string url;
		public int sizeInKB;
		public uint crc;

		[LitJson.JsonIgnore]
		public AssetBundle assetBundle;

		[LitJson.JsonIgnore]
		public bool isBeingDownloaded;

		private float downloadProgress = 0.0f;
		public string[] deps;

		public bool isLocal = false;

		private float bytesDownloaded = 0.0f;
		[LitJson.JsonIgnore]
		public Coroutine loadCoroutine;
		[LitJson.JsonIgnore]
		public WWW loadOp;

		public string[] tags = new string[0];

		public AssetBundleInfo() {
		}

		public AssetBundleInfo(string strUrlIn, int intVersionIn) {
			url = strUrlIn;
			version = intVersionIn;
		}

		[LitJson.JsonIgnore]
		public float DownloadProgress {
			get {
				if (loadOp != null) {
					// Caching the live value keeps the last progress readable after CleanLoadOps
					// nulls loadOp; ClearLoadProgress resets it to zero.
					downloadProgress = loadOp.progress;
				}
				return downloadProgress;
			}
		}

		[LitJson.JsonIgnore]
		public float KBDownloaded {
			get {
				if (loadOp != null) {
					// The value is in KB despite the field name: progress 0.5 on a 2048 KB bundle
					// gives 1024.
					bytesDownloaded = loadOp.progress * sizeInKB;
				}
				return bytesDownloaded;
			}
		}

		public void MergeWith(AssetBundleInfo other) {
			// An equal version also overwrites, so a later source with the same version replaces
			// url, size, isLocal, deps and tags; id, crc and runtime state are never touched here.
			if (other.version >= version) {
				version = other.version;
				url = other.url;
				sizeInKB = other.sizeInKB;
				isLocal = other.isLocal;
				deps = other.deps;
				tags = other.tags;
			}
		}

		public void CleanLoadOps() {
			if (loadOp != null) {
				loadOp.Dispose();
				loadOp = null;
			}
			loadCoroutine = null;
		}

		public void ClearLoadProgress() {
			bytesDownloaded = 0;
			downloadProgress = 0;
		}

		public bool HasDependencies() {
			return deps != null && deps.Length > 0;
		}

		public AssetBundleInfo Clone() {
			// MemberwiseClone is shallow, so the clone shares the deps and tags arrays and the
			// loaded bundle and load references.
			return MemberwiseClone() as AssetBundleInfo;
		}

		public override string ToString() {
			// Arguments are placed by index, so dl shows isBeingDownloaded and tags shows the
			// printed tag array.
			return string.Format(
				"[AssetBundleInfo: assetBundle={0}, version={1}, id={2} tags={4} dl={3}]",
				assetBundle == null ? "NULL" : "REF OK", version, id, isBeingDownloaded, 
				AssetBundleHelper.ToPrintableString(tags)
			);
		}

	} // AssetBundleInfo
}
