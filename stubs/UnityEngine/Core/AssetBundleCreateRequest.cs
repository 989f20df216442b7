// Stand-in for Unity's UnityEngine.AssetBundleCreateRequest: the answer of AssetBundle.LoadFromMemoryAsync.
namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }
}
