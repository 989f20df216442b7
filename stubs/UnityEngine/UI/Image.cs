// Stand-in for Unity's UnityEngine.UI.Image: holds its sprite, fill and aspect settings.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField]
        private Sprite m_Sprite;

        [System.NonSerialized]
        private Sprite m_OverrideSprite;

        [SerializeField]
        private float m_FillAmount = 1f;

        [SerializeField]
        private bool m_FillClockwise = true;

        [SerializeField]
        private bool m_PreserveAspect;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }

        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public bool fillClockwise { get { return m_FillClockwise; } set { m_FillClockwise = value; } }

        public bool preserveAspect { get { return m_PreserveAspect; } set { m_PreserveAspect = value; } }

        // Sizes the rect to the sprite's pixel size, as Unity does.
        public void SetNativeSize()
        {
            if (overrideSprite != null)
            {
                RectTransform rt = rectTransform;
                rt.anchorMax = rt.anchorMin;
                // The size is the sprite rect's raw pixel size; Unity also divides by the ratio of
                // the sprite's pixels per unit to the canvas's reference pixels per unit.
                rt.sizeDelta = new Vector2(overrideSprite.rect.width, overrideSprite.rect.height);
            }
        }
    }
}
