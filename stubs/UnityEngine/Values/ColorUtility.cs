// Stand-in for Unity's UnityEngine.ColorUtility: colour to HTML hex text.
namespace UnityEngine
{
    public static class ColorUtility
    {
        public static string ToHtmlStringRGBA(Color color)
        {
            return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", Byte(color.r), Byte(color.g), Byte(color.b), Byte(color.a));
        }

        private static int Byte(float channel) { return (int)System.Math.Round(Mathf.Clamp01(channel) * 255f); }
    }
}
