// Stand-in for small enums of Unity's UnityEngine: FilterMode, FontStyle, RenderTextureFormat.
namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public enum RenderTextureFormat { ARGB32 = 0 }
}
