using UnityEngine;

namespace MIVEFEN
{
    /// <summary>
    /// Inspector marker on a RenderTexture field; it carries no data.
    /// </summary>
    public class RenderTextureTooltipAttribute : PropertyAttribute
    {
    }
}
