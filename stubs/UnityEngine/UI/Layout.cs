// Stand-in for Unity's UnityEngine.UI layout components (LayoutGroup, VerticalLayoutGroup, GridLayoutGroup, ContentSizeFitter): no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }

    public class ContentSizeFitter : UIBehaviour
    {
    }
}
