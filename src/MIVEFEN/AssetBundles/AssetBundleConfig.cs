using System.Collections.Generic;
using System.Text;

namespace MIVEFEN.AssetBundles {
	/// <summary>
	/// Bundle infos by id, read from and written to a JSON array of AssetBundleInfo with LitJson,
	/// plus the ids listed under each tag.
	/// </summary>
	public class AssetBundleConfig : Dictionary<string, AssetBundleInfo> {

		public Dictionary<string, List<string>> bundlesByTag = new Dictionary<string, List<string>>();

		/// <summary>
		/// Throws on malformed JSON. A later entry with the same id replaces an earlier one.
		/// </summary>
		public static AssetBundleConfig FromJson(string json) {
			var config = new AssetBundleConfig();
			foreach (var info in LitJson.JsonMapper.ToObject<AssetBundleInfo[]>(json)) {
				config[info.id] = info;
			}
			config.RefreshTags();
			return config;
		} // From Json

		public string ToJson() {
			return LitJson.JsonMapper.ToJson(new List<AssetBundleInfo>(Values));
		} // To Json

		/// <summary>
		/// Known ids take the other's version, url, size and isLocal as AssetBundleInfo.MergeWith
		/// decides; new ids are added with their tags.
		/// </summary>
		public void MergeWith(AssetBundleConfig other) {
			foreach (var entry in other) {
				AssetBundleInfo info;
				if (TryGetValue(entry.Key, out info)) {
					info.MergeWith(entry.Value);
				} else {
					Add(entry.Key, entry.Value);
				}
			}
			RefreshTags();
		} // Merge With

		public string GetUrl(string id) {
			return this[id].url;
		} // Get Url

		public string GetDebugString() {
			var sb = new StringBuilder();
			foreach (var entry in this) {
				sb.Append(entry.Value).Append('\n');
			}
			return sb.ToString();
		} // Get Debug String

		private void RefreshTags() {
			bundlesByTag.Clear();
			foreach (var entry in this) {
				foreach (string tag in entry.Value.tags) {
					List<string> ids;
					if (!bundlesByTag.TryGetValue(tag, out ids)) {
						ids = new List<string>();
						bundlesByTag.Add(tag, ids);
					}
					ids.Add(entry.Key);
				}
			}
		} // Refresh Tags
	}
}
