// Stand-in for TextMesh Pro's TMPro.TMP_Text: base of the TMP labels; holds its string, colour, font and size.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField]
        private string m_text = "";

        [SerializeField]
        private TMP_FontAsset m_fontAsset;

        [SerializeField]
        private float m_fontSize = 36f;

        [SerializeField]
        private bool m_enableAutoSizing;

        [SerializeField]
        private bool m_autoSizeTextContainer;

        /// <summary>
        /// Setting text here only stores the string, while TextMesh Pro also marks the label for a
        /// mesh and layout rebuild.
        /// </summary>
        public virtual string text { get { return m_text; } set { m_text = value; } }

        public TMP_FontAsset font { get { return m_fontAsset; } set { m_fontAsset = value; } }

        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }

        public bool enableAutoSizing { get { return m_enableAutoSizing; } set { m_enableAutoSizing = value; } }

        public virtual bool autoSizeTextContainer { get { return m_autoSizeTextContainer; } set { m_autoSizeTextContainer = value; } }
    }
}
