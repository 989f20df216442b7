// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: base of the UI components (gives them an overridable Awake).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }
}
