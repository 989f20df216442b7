// Stand-in for TextMesh Pro's TMPro.TMP_FontAsset: a font asset (loaded through Resources; no glyph data here).
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
    }
}
