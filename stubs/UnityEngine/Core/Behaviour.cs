// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled and disabled; for a MonoBehaviour
// the switch runs OnEnable/OnDisable and turns its Update on and off.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null) EngineHost.EnabledChanged(mb);
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }
    }
}
