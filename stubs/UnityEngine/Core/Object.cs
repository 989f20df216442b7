// Stand-in for Unity's UnityEngine.Object: base of every engine object. Holds the name and instance id, gives
// Unity's `== null` for destroyed objects, and Instantiate/Destroy/DontDestroyOnLoad/FindObjectOfType.
namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal string m_name;
        internal bool destroyed;
        internal readonly int epoch = EngineHost.epoch;
        readonly int id = ++nextId;

        // a destroyed object, or one from before EngineHost.Reset, compares equal to null
        internal bool IsDead { get { return destroyed || epoch != EngineHost.epoch; } }

        /// <summary>
        /// Still readable after the object is destroyed; Unity throws MissingReferenceException
        /// then.
        /// </summary>
        public string name
        {
            get { Component c = this as Component; return c != null ? c.gameObject.m_name : m_name; }
            set { Component c = this as Component; if (c != null) c.gameObject.m_name = value; else m_name = value; }
        }

        public int GetInstanceID() { return id; }

        public override string ToString() { return IsDead ? "null" : name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsDead; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Serializer.Instantiate(original, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Serializer.Instantiate(original, parent, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Serializer.Instantiate(original, parent, t => { t.position = position; t.rotation = rotation; });
        }

        public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj); }

        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.m_transform.root.gameObject.dontDestroy = true;
        }

        public static Object FindObjectOfType(System.Type type)
        {
            foreach (GameObject go in EngineHost.SceneObjects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c) && !c.IsDead) return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }
}
