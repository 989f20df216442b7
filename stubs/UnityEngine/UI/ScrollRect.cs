// Stand-in for Unity's UnityEngine.UI.ScrollRect: a scroll view that holds its vertical scroll position (0 bottom, 1 top).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField]
        private float m_VerticalNormalizedPosition = 1f;

        public float verticalNormalizedPosition { get { return m_VerticalNormalizedPosition; } set { m_VerticalNormalizedPosition = Mathf.Clamp01(value); } }
    }
}
