// Stand-in for Unity's UnityEngine.Caching: the download cache, always empty (nothing is downloaded).
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready { get { return true; } }

        public static long spaceOccupied { get { return 0L; } }

        public static long maximumAvailableDiskSpace { get { return 4000000000L; } }

        public static bool IsVersionCached(string url, int version) { return false; }

        public static bool CleanCache() { return true; }
    }
}
