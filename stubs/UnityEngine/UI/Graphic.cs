// Stand-in for Unity's UnityEngine.UI.Graphic and MaskableGraphic: a UI element's colour and raycast flag; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        [SerializeField]
        private bool m_RaycastTarget = true;

        [SerializeField]
        private Material m_Material;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        public virtual Material material { get { return m_Material; } set { m_Material = value; } }

        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }

        // There is no canvas to rebuild, so marking the graphic dirty does nothing.
        public virtual void SetAllDirty()
        {
        }

        public Rect GetPixelAdjustedRect() { return rectTransform.rect; }

        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
