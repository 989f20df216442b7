// Stand-in for Unity's UnityEngine.GameObject: a named node with active state, a Transform and components.
using System.Collections.Generic;
namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_transform;
        internal bool isAsset;      // a prefab made by EngineHost.NewPrefab: no messages, not in the scene
        internal bool dontDestroy;
        internal bool m_active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            m_name = name;
            m_transform = new Transform();
            Attach(m_transform);
            EngineHost.Register(this);
        }

        public Transform transform { get { return m_transform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any value is kept; Unity accepts only 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get { Transform p = m_transform.parent; return m_active && (p == null || p.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            if (was != activeInHierarchy) EngineHost.ActiveChanged(this, !was);
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Attributes such as RequireComponent are not honoured in this stub, unlike Unity, which
        /// adds the required components first.
        /// </summary>
        public Component AddComponent(System.Type type)
        {
            if (type == typeof(RectTransform) && !(m_transform is RectTransform))
            {
                RectTransform rt = new RectTransform();
                rt.TakeOver(m_transform);
                components[components.IndexOf(m_transform)] = rt;
                rt.m_gameObject = this;
                m_transform.destroyed = true;
                m_transform = rt;
                return rt;
            }
            Component c = (Component)System.Activator.CreateInstance(type, true);
            Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) EngineHost.Added(mb);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(System.Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.IsDead) return c;
            return null;
        }

        public T GetComponentInChildren<T>() { return m_transform.GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return m_transform.GetComponentInChildren<T>(includeInactive); }

        /// <summary>
        /// Matches the bare name only; Unity's Find also takes a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.SceneObjects)
                if (go.m_name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
