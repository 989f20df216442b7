// Stand-in for Unity's UnityEngine.RectTransform: a Transform with a UI rectangle. The anchored position is the
// local x/y (anchors counted from the parent's pivot); rect follows sizeDelta and the parent's size.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            // Read and written as the plain local x and y, ignoring anchors and pivot; in Unity
            // the anchored position is measured from the anchor reference point, so it differs
            // from localPosition when the anchors are not at the parent's pivot.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                RectTransform p = parent as RectTransform;
                float w = sizeDelta.x + (p == null ? 0f : (anchorMax.x - anchorMin.x) * p.rect.width);
                float h = sizeDelta.y + (p == null ? 0f : (anchorMax.y - anchorMin.y) * p.rect.height);
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        public Vector2 offsetMin
        {
            get { return new Vector2(anchoredPosition.x - sizeDelta.x * pivot.x, anchoredPosition.y - sizeDelta.y * pivot.y); }
            set
            {
                Vector2 o = offsetMin;
                float dx = value.x - o.x, dy = value.y - o.y;
                sizeDelta = new Vector2(sizeDelta.x - dx, sizeDelta.y - dy);
                anchoredPosition = new Vector2(anchoredPosition.x + dx * (1f - pivot.x), anchoredPosition.y + dy * (1f - pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get { return new Vector2(anchoredPosition.x + sizeDelta.x * (1f - pivot.x), anchoredPosition.y + sizeDelta.y * (1f - pivot.y)); }
            set
            {
                Vector2 o = offsetMax;
                float dx = value.x - o.x, dy = value.y - o.y;
                sizeDelta = new Vector2(sizeDelta.x + dx, sizeDelta.y + dy);
                anchoredPosition = new Vector2(anchoredPosition.x + dx * pivot.x, anchoredPosition.y + dy * pivot.y);
            }
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            bool vertical = edge == Edge.Top || edge == Edge.Bottom;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float a = end ? 1f : 0f;
            float pv = vertical ? pivot.y : pivot.x;
            float pos = end ? -inset - size * (1f - pv) : inset + size * pv;
            Vector2 ap = anchoredPosition;
            if (vertical)
            {
                anchorMin = new Vector2(anchorMin.x, a);
                anchorMax = new Vector2(anchorMax.x, a);
                sizeDelta = new Vector2(sizeDelta.x, size);
                anchoredPosition = new Vector2(ap.x, pos);
            }
            else
            {
                anchorMin = new Vector2(a, anchorMin.y);
                anchorMax = new Vector2(a, anchorMax.y);
                sizeDelta = new Vector2(size, sizeDelta.y);
                anchoredPosition = new Vector2(pos, ap.y);
            }
        }

        // AddComponent<RectTransform>() on an object with a plain Transform: this one takes its place
        internal void TakeOver(Transform t)
        {
            CopyFrom(t);
            m_parent = t.m_parent;
            if (m_parent != null) m_parent.children[m_parent.children.IndexOf(t)] = this;
            children.AddRange(t.children);
            foreach (Transform c in children) c.m_parent = this;
        }

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            RectTransform r = t as RectTransform;
            if (r == null) return;
            sizeDelta = r.sizeDelta;
            anchorMin = r.anchorMin;
            anchorMax = r.anchorMax;
            pivot = r.pivot;
        }
    }
}
