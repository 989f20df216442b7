// Stand-in for Unity's UnityEngine.StaticBatchingUtility: mesh batching is a rendering matter, so Combine does nothing.
namespace UnityEngine
{
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot)
        {
        }
    }
}
