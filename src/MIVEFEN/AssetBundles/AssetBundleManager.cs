/*
 * Static registry that keeps a config of bundle entries keyed by id and loads each bundle either
 * from a bytes TextAsset under Resources or through the WWW cache, running the coroutines on
 * StaticCoroutineAnchor. The static constructor reads the built-in config, then merges the one
 * saved in PlayerPrefs; DownloadConfigFile can merge a remote config and persist it. Each load
 * marks its entry as downloading, logs the id in a history list and ends in FinalizeDownload,
 * which clears the flag and load ops and stores the bundle only on success. Events let debug UI
 * follow requests, unloads, cache clears and stalled downloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using Object = UnityEngine.Object;

namespace MIVEFEN.AssetBundles {

	public static class AssetBundleManager {

		private const string ConfigPrefsKey = "AssetBundleConfig";
		/// <summary>
		/// Seconds of unchanged web download progress before DownloadHangedEvent fires.
		/// </summary>
		private static readonly float HangTimeLimit = 5.0f;

		private static string configURL = string.Empty;
		private static AssetBundleConfig config;
		/// <summary>
		/// Starts true, and an empty ConfigURL keeps it true, so having no remote config counts as
		/// OK.
		/// </summary>
		private static bool configFileOK = true;
		private static List<string> history = new List<string>();
		private static DebugBundleItemList debugList;
		/// <summary>
		/// Set when a load starts and never cleared afterwards, so CurrentItemProgress keeps
		/// reporting the last started entry.
		/// </summary>
		private static AssetBundleInfo currentlyDownloadedItem;

		public static event Action<AssetBundleInfo> BundleDownloadRequestedEvent;
		public static event Action<string> BundleUnloadedEvent;
		public static event Action CacheClearedEvent;
		public static event Action<string> DownloadHangedEvent;

		public static bool DebugUseLocalConfig { get; set; }

		public static float CurrentItemProgress {
			get {
				return currentlyDownloadedItem != null ? currentlyDownloadedItem.DownloadProgress : 0;
			}
		} // Current Item Progress

		static AssetBundleManager() {
			// This should be first, to merge in any changed urls on download
			LoadBuiltinConfig();
			// LoadSavedConfig merges into config, so it relies on the line above having set it.
			LoadSavedConfig();
		} // Init

		private static string BuiltinConfigPath {
			get {
				return "AssetBundles/config";
			}
		} // Builtin Config Path

		public static string ConfigURL {
			get {
				return configURL;
			}
			set {
				configURL = value;
			}
		} // Config URL


		/// <summary>
		/// With ignoreDependencies false, the bundle is returned only if each direct dependency is
		/// also loaded; unknown ids and unloaded bundles give null.
		/// </summary>
		public static AssetBundle GetAssetBundle(string id, bool ignoreDependencies = true) {
			if (IsBundleInfoValid(id)) {
				AssetBundleInfo assetBundleInfo = config[id];

				return (ignoreDependencies || !assetBundleInfo.HasDependencies() || AreAllDependenciesLoaded(assetBundleInfo)) ? assetBundleInfo.assetBundle : null;
			}

			return null;
		} // Get Asset Bundle

		public static bool HasBundleTag(string tag) {
			return config.bundlesByTag.ContainsKey(tag);
		} // Has Bundle Tag

		public static List<string> GetBundleIdsByTag(string tag) {
			if (HasBundleTag(tag)) {
				// This is the config's own list, so a caller that changes it changes the tag
				// lookup.
				return config.bundlesByTag[tag];
			}
			return new List<string>();
		} // Get All Bundle Ids By Tag


		/// <summary>
		/// Deps for a bundle, upfront. Recursion optional, for AssetBundle-ception I guess.
		/// </summary>
		public static List<string> GetDependenciesFor(string id, bool recursive = false) {
			// An unknown id gives null rather than an empty list; the non-recursive result is the
			// id followed by its direct deps in config order.
			if (IsBundleInfoValid(id)) {
				var allIds = new List<string>();
				if (recursive) {
					GetDependenciesRecursive(id, allIds);
					return allIds;
				}

				// ---- non-recursive
				allIds.Add(id);
				if (config[id].HasDependencies()) {
					allIds.AddRange(config[id].deps);
				}
				return allIds;

			}
			return null;
		}

		// - - - recursive dependency addition is in the name of the game
		private static void GetDependenciesRecursive(string id, List<string> dependencies) {
			if (IsBundleInfoValid(id)) {
				var info = config[id];
				if (info.HasDependencies()) {
					// The id is added first as an in-progress marker, so a cycle back to it is
					// caught by the Contains check below.
					dependencies.Add(id);
					foreach (string dep in info.deps) {
						// - - - stop early to avoid deadly endless recursion / bad config files
						if (!dependencies.Contains(dep)) {
							GetDependenciesRecursive(dep, dependencies);
						} // - - - if does not have dep in the dependency list
					} // - - - loop deps
					// Moving the id to the end puts it after its dependencies: with A needing B
					// and B needing C, the list goes [A], [A,B], [A,B,C], [A,C,B], then finishes
					// as [C,B,A].
					dependencies.Remove(id);
				}
				dependencies.Add(id);
			}
		} // ---------

		private static bool AreAllDependenciesLoaded(AssetBundleInfo assetBundleInfo) {
			bool result = true;
			// Only direct dependencies are checked, because GetAssetBundle is called with
			// ignoreDependencies left true.
			foreach (string dependency in assetBundleInfo.deps) {
				if (GetAssetBundle(dependency) == null) {
					result = false;
					break;
				}
			}

			return result;
		} // Are All Dependencies Loaded

		/// <summary>
		/// High-level entry point for obtaining bundles
		/// Handles local caching and dependency loading
		/// </summary>
		public static Coroutine LoadAssetBundle(string id, Action onComplete = null) {
			// Unknown ids and already loaded bundles return null without starting anything, so
			// onComplete is not called in those cases.
			if (IsBundleInfoValid(id)) {
				AssetBundleInfo assetBundleInfo = config[id];
				if (assetBundleInfo.assetBundle != null) {
					return null;
				} // ---------- bundle already loaded

				bool alreadyLoading = assetBundleInfo.isBeingDownloaded;
				Coroutine coroutine;
				if (onComplete == null) {
					coroutine = StaticCoroutineAnchor.StartCoro(LoadAssetBundle(assetBundleInfo));
				} else {
					coroutine = StaticCoroutineAnchor.StartCoroWithCallback(LoadAssetBundle(assetBundleInfo), onComplete);
				}
				// A second caller gets a coroutine that only waits, so loadCoroutine keeps
				// pointing at the one doing the work and CancelDownload stops that one.
				if (!alreadyLoading) {
					assetBundleInfo.loadCoroutine = coroutine;
				}
				return coroutine;
			}

			return null;
		} // Load Asset Bundle

		private static IEnumerator LoadAssetBundle(AssetBundleInfo assetBundleInfo) {

			// The waiting path fires no event and adds no history; it resumes once
			// FinalizeDownload clears the flag, whether the load succeeded, failed or was
			// cancelled.
			if (assetBundleInfo.isBeingDownloaded) {
				while (assetBundleInfo.isBeingDownloaded) {
					yield return null;
				} // - - - wait for other load to finish
			} else {
				if (BundleDownloadRequestedEvent != null) {
					BundleDownloadRequestedEvent(assetBundleInfo);
				}

				// - - - prevent recursive loads
				currentlyDownloadedItem = assetBundleInfo;
				assetBundleInfo.isBeingDownloaded = true;
				// The entry is later suffixed with OK or the error by CompleteInHistory.
				AddToHistory(assetBundleInfo.id);

				if (assetBundleInfo.isLocal) {

					// Local bundles are stored as TextAsset bytes at AssetBundles/LocalBundles/
					// plus the id.
					TextAsset bundleAsset = Resources.Load<TextAsset>("AssetBundles/LocalBundles/" + assetBundleInfo.id);
					if (!bundleAsset) {
						FinalizeDownload(assetBundleInfo, null, "No local bundle");
					} else {
						var bundleBytes = bundleAsset.bytes;
						if (bundleBytes.Length == 0) {
							FinalizeDownload(assetBundleInfo, null, "Empty local data");
						} else {
							var req = AssetBundle.LoadFromMemoryAsync(bundleBytes);
							while (!req.isDone) {
								yield return null;
							}
							FinalizeDownload(assetBundleInfo, req.assetBundle);
						} // ---------- if bundle  OK

					} // - - - if there is no text asset

				} else {
					      // - - - web dl path
					float hangTime = 0;
					float lastProgress = 0;
					bool hangDetected = false;

					// The cache is keyed by URL and version, so raising an entry's version in the
					// config forces a fresh download.
					using (var www = WWW.LoadFromCacheOrDownload(config.GetUrl(assetBundleInfo.id), assetBundleInfo.version)) {
						assetBundleInfo.loadOp = www;
						while (!www.isDone) {

							// - - - hang detection
							if (Mathf.Approximately(lastProgress, www.progress)) {
								// The stall timer adds Time.fixedDeltaTime once per frame, not
								// real frame time: with a 0.02 fixed step it takes about 250
								// frames of unchanged progress to pass 5 seconds.
								hangTime += Time.fixedDeltaTime;
							} else {
								hangTime = 0;
								hangDetected = false;
							} // - - - if progress stopping
							// Progress near 1 is never reported as a hang. While stalled,
							// lastProgress is frozen and the event fires once; any change in
							// progress resets the timer and re-arms it.
							if (hangTime > HangTimeLimit && !Mathf.Approximately(www.progress, 1)) {
								if (!hangDetected) {
									hangDetected = true;
									if (DownloadHangedEvent != null) {
										DownloadHangedEvent(assetBundleInfo.id);
									} // - - - event
								} // - - - if just noticed hang
							} else {
								lastProgress = www.progress;
							} // - - - hang time if/else

							yield return null;
						} // - - - dl loop
						// - - - - - - - 
						if (www.error != null) {
							FinalizeDownload(assetBundleInfo, null, www.error);
						} else {
							FinalizeDownload(assetBundleInfo, www.assetBundle);
						} // - - - if there was an error
					} // - - - using
				} // - - - if local or net

			} // if is being downloaded, else

		} // Load Asset Bundle

		private static bool IsBundleInfoValid(string id) {
			if (!config.ContainsKey(id)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// History is completed and the flag cleared first. Waiters only resume on a later frame,
		/// by which time assetBundle is set. On error, the entry's existing assetBundle is left
		/// unchanged.
		/// </summary>
		private static void FinalizeDownload(AssetBundleInfo assetBundleInfo, AssetBundle bundle, string error = null) {
			CompleteInHistory(assetBundleInfo.id, error);
			assetBundleInfo.isBeingDownloaded = false;
			assetBundleInfo.CleanLoadOps();

			if (!string.IsNullOrEmpty(error)) {
				return;
			}
			assetBundleInfo.assetBundle = bundle;
		}

		public static AssetBundleInfo GetBundleInfo(string id) {
			if (IsBundleInfoValid(id)) {
				return config[id];
			}
			return null;
		}

		public static int GetTotalSizeInKBForBundles(IEnumerable<string> bundleIds, bool uncachedOnly = true) {
			int totalSizeInKB = 0;
			foreach (string bundleId in bundleIds) {
				if (IsBundleInfoValid(bundleId)) {
					// Local entries count as cached, so with uncachedOnly they add nothing;
					// unknown ids are skipped. Bundles of 300 and 200 KB with the first cached
					// give 200.
					if (uncachedOnly && IsCached(bundleId)) {
						continue;
					}
					totalSizeInKB += config[bundleId].sizeInKB;
				}
			}
			return totalSizeInKB;
		}

		public static void CancelDownload(string id) {
			if (IsBundleInfoValid(id)) {
				CancelDownload(config[id]);
			}
		}

		private static void CancelDownload(AssetBundleInfo assetBundleInfo) {
			if (assetBundleInfo.isBeingDownloaded) {
				// Cancelling also finalizes with the error Cancelled, which lets any waiting
				// coroutines finish without a bundle.
				StaticCoroutineAnchor.StopCoro(assetBundleInfo.loadCoroutine);
				FinalizeDownload(assetBundleInfo, null, "Cancelled");
			}
		}

		public static void CancelAllDownloads() {
			foreach (var entry in config) {
				if (entry.Value.isBeingDownloaded) {
					CancelDownload(entry.Value);
				}
			}
		}

		public static IEnumerator DownloadConfigFile() {
			if (string.IsNullOrEmpty(ConfigURL)) {
				configFileOK = true;
				yield break;
			}
			using (var www = new WWW(ConfigURL)) {
				// SaveNewConfig swallows parse failures, so a reply that is not valid config still
				// leaves configFileOK true.
				yield return www;
				if (!string.IsNullOrEmpty(www.error)) {
					configFileOK = false;
				} else {
					SaveNewConfig(www.text);
					configFileOK = true;
				}
			}
		}

		public static bool IsConfigFileOK() {
			return configFileOK;
		}

		public static bool IsCached(string id) {
			if (IsBundleInfoValid(id)) {
				AssetBundleInfo assetBundleInfo = config[id];
				// Local bundles always report cached, without asking Unity's cache.
				if (assetBundleInfo.isLocal) {
					return true;
				}
				return Caching.IsVersionCached(config.GetUrl(id), assetBundleInfo.version);
			} else {
				return false;
			}
		}

		/// <summary>
		/// Free the reference to the AssetBundle so it can be garbage collected.
		/// Note that it does not unload the data in memory used by the prefabs
		/// </summary>
		public static void Unload(string id, bool allObjects) {
			if (IsBundleInfoValid(id)) {
				Unload(config[id], allObjects);
			}
		}

		private static void Unload(AssetBundleInfo assetBundleInfo, bool allObjects) {
			if (assetBundleInfo.assetBundle) {
				// With allObjects true, Unity also destroys objects already loaded from the
				// bundle; the event fires only if a bundle was actually held.
				assetBundleInfo.assetBundle.Unload(allObjects);
				assetBundleInfo.assetBundle = null;
				if (BundleUnloadedEvent != null) {
					BundleUnloadedEvent(assetBundleInfo.id);
				}
			}
		}

		public static void UnloadAll(bool allObjects, bool clearLoadProgress = true) {
			foreach (var entry in config) {
				var bundleInfo = entry.Value;
				Unload(bundleInfo, allObjects);
				// Progress is reset for every entry, including ones that were never loaded.
				if (clearLoadProgress) {
					bundleInfo.ClearLoadProgress();
				}
			}
		}

		public static void ClearCache() {
			UnloadAll(false, true);

			// The event fires only if Unity reports the cache was cleaned; bundles are unloaded
			// either way.
			var success = Caching.CleanCache();
			if (!success) {
				return;
			}
			if (CacheClearedEvent != null) {
				CacheClearedEvent();
			}
		}

		private static void AddToHistory(string id) {
			history.Add(id);
		}

		private static void CompleteInHistory(string id, string error) {
			// Only an entry whose text is exactly the id matches, since finished entries carry a
			// suffix. With history [a OK, a], the second entry is completed.
			var index = history.LastIndexOf(id);
			if (index == -1) {
				return;
			}

			if (string.IsNullOrEmpty(error)) {
				history[index] += " OK";
			} else {
				history[index] += " ERROR: " + error;
			}
		}

		public static string GetHistoryString() {
			return AssetBundleHelper.ToPrintableString(history, true);
		}


		private static void LoadBuiltinConfig() {
			// A missing or empty asset leaves config unset.
			TextAsset configTextFile = Resources.Load<TextAsset>(BuiltinConfigPath);
			if (!configTextFile) {
				return;
			}

			if (string.IsNullOrEmpty(configTextFile.text)) {
				return;
			}

			config = AssetBundleConfig.FromJson(configTextFile.text);
		}

		public static void SaveBuiltinConfig() {
		}

		private static void SaveNewConfig(string jsonString) {
			try {
				// Any exception is swallowed, so a failed parse leaves PlayerPrefs unchanged.
				var newConfig = AssetBundleConfig.FromJson(jsonString);

				// Merge into existing
				config.MergeWith(newConfig);
				// The raw JSON is stored and merged again by LoadSavedConfig on the next start.
				PlayerPrefs.SetString(ConfigPrefsKey, jsonString);

			} catch (Exception) {
			}
		}

		private static void LoadSavedConfig() {
			string jsonString = PlayerPrefs.GetString(ConfigPrefsKey);
			if (!string.IsNullOrEmpty(jsonString)) {
				AssetBundleConfig mergeConfig = AssetBundleConfig.FromJson(jsonString);
				config.MergeWith(mergeConfig);
			} else {
				// On first run the built-in config is written to PlayerPrefs, merging config with
				// a copy of itself on the way.
				SaveNewConfig(config.ToJson());
			}
		}

		public static void DebugListToggle(bool on) {
			if (on) {
				// isCreated is a static flag set by DebugBundleItemList.Create, so the panel is
				// spawned at most once and then only shown or hidden.
				if (!DebugBundleItemList.isCreated) {
					debugList = DebugBundleItemList.Create();
				} else {
					debugList.SetActive(true);
				}
			} else {
				if (DebugBundleItemList.isCreated) {
					debugList.SetActive(false);
				}
			}
		}

		public static string GetDebugString() {
			return config.GetDebugString();
		}

		private static string GetTag() {
			return "[AssetBundleManager] ";
		}
	} //  AssetBundleManager

} // ns
