// Stand-in for Unity's UnityEngine.AssetBundleManifest: lists no bundles.
namespace UnityEngine
{
    public class AssetBundleManifest : Object
    {
        public string[] GetAllAssetBundles() { return new string[0]; }

        public Hash128 GetAssetBundleHash(string assetBundleName) { return default(Hash128); }
    }
}
