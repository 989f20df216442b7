// Stand-in for Unity's UnityEngine.Mathf: float maths on System.Math, as the engine does it.
namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)System.Math.PI;

        public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }

        public static float Sin(float f) { return (float)System.Math.Sin(f); }

        public static float Cos(float f) { return (float)System.Math.Cos(f); }

        public static float Log10(float f) { return (float)System.Math.Log10(f); }

        public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }

        public static float Abs(float f) { return System.Math.Abs(f); }

        public static int Abs(int value) { return System.Math.Abs(value); }

        public static float Min(float a, float b) { return a < b ? a : b; }

        public static int Min(int a, int b) { return a < b ? a : b; }

        public static float Floor(float f) { return (float)System.Math.Floor(f); }

        public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }

        public static int CeilToInt(float f) { return (int)System.Math.Ceiling(f); }

        // Unity rounds halves to the even neighbour, as System.Math.Round does by default.
        public static int RoundToInt(float f) { return (int)System.Math.Round(f); }

        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }

        public static float DeltaAngle(float current, float target)
        {
            float delta = Repeat(target - current, 360f);
            if (delta > 180f)
            {
                delta -= 360f;
            }
            return delta;
        }

        public static float LerpAngle(float a, float b, float t) { return a + DeltaAngle(a, b) * Clamp01(t); }

        public static bool Approximately(float a, float b)
        {
            return Abs(b - a) < System.Math.Max(0.000001f * System.Math.Max(Abs(a), Abs(b)), float.Epsilon * 8);
        }
    }
}
