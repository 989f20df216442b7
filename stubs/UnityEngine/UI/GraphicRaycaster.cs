// Stand-in for Unity's UnityEngine.UI.GraphicRaycaster: the component that lets a canvas take pointer input (switched on and off by the game).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
