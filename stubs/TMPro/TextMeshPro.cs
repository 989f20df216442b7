// Stand-in for TextMesh Pro's TMPro.TextMeshPro: the 3D (non-canvas) TMP label.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
