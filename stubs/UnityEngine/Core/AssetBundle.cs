// Stand-in for Unity's UnityEngine.AssetBundle: a bundle made from bytes holds no real assets; LoadAsset gives a
// blank placeholder of the asked type, as Resources does for missing art.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            AssetBundleCreateRequest request = new AssetBundleCreateRequest();
            request.assetBundle = new AssetBundle();
            request.progress = 1f;
            request.isDone = true;
            return request;
        }

        public T LoadAsset<T>(string name) where T : Object { return (T)Resources.Placeholder(name, typeof(T)); }

        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
}
