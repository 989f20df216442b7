// Stand-in for Unity's UnityEngine.Font: a font asset (no glyphs here).
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
