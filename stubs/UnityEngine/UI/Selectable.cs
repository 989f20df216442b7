// Stand-in for Unity's UnityEngine.UI.Selectable: base of the interactive UI controls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        [SerializeField]
        private Graphic m_TargetGraphic;

        // Unset, it is the Image beside the control, as the editor wires it when the control is added.
        public Image image { get { return (m_TargetGraphic != null ? m_TargetGraphic : GetComponent<Image>()) as Image; } set { m_TargetGraphic = value; } }

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }
}
