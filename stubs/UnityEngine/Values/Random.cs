// Stand-in for Unity's UnityEngine.Random: a seedable random source (InitState makes runs repeat).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random source = new System.Random();

        public static void InitState(int seed) { source = new System.Random(seed); }

        // Float range includes max, as Unity's does.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // Int range excludes max; an empty range gives min.
        public static int Range(int min, int max) { return max > min ? source.Next(min, max) : min; }

        public static float value { get { return (float)(source.Next(0, 16777217) / 16777216.0); } }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                    {
                        return v;
                    }
                }
            }
        }
    }
}
