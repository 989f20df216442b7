// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the scene's input hub; the first enabled one is current.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        [SerializeField]
        private int m_DragThreshold = 10;

        public static EventSystem current
        {
            get
            {
                // Systems destroyed without OnDisable (a host reset) drop out here.
                enabledSystems.RemoveAll(s => s == null);
                return enabledSystems.Count > 0 ? enabledSystems[0] : null;
            }
        }

        public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }

        protected virtual void OnEnable()
        {
            enabledSystems.Add(this);
        }

        protected virtual void OnDisable()
        {
            enabledSystems.Remove(this);
        }
    }
}
