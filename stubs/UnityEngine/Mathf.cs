// Stand-in for Unity's UnityEngine.Mathf: float maths on System.Math, as the engine does it.
namespace UnityEngine
{
    public static class Mathf
    {
        public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }

        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
    }
}
