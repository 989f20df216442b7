// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUIStyle, GUISkin), used only by debug and
// mock-ad OnGUI code: nothing is drawn; the texts of buttons and boxes are kept for the host's screen, and a
// button is pressed when the host clicks its text (EngineHost.ClickGUI).
namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
        }

        public int fontSize { get; set; }

        public FontStyle fontStyle { get; set; }
    }

    public sealed class GUISkin
    {
        public GUIStyle button { get; set; } = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();

        public static Color backgroundColor { get; set; } = Color.white;

        public static int depth { get; set; }

        public static bool Button(Rect position, string text) { return EngineHost.GUIButton(text); }

        public static bool Button(Rect position, string text, GUIStyle style) { return EngineHost.GUIButton(text); }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            EngineHost.GUITexts.Add(text);
        }
    }

    public static class GUILayout
    {
        public static void BeginHorizontal()
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void Space(float pixels)
        {
        }

        public static void Box(string text)
        {
            EngineHost.GUITexts.Add(text);
        }

        public static bool Button(string text) { return EngineHost.GUIButton(text); }
    }
}
