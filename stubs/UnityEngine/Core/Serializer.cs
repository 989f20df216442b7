// Stand-in helper (no Unity API): Unity's serialization rules, used by Instantiate to copy objects and by
// JsonUtility to fill them. A game type's serialized fields are its public and [SerializeField] instance fields
// (not [NonSerialized], not readonly) of a serializable type; an engine type (UnityEngine*, TMPro namespaces) keeps
// all its fields of a serializable type, as the engine copies its own components whole.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine
{
    internal static class Serializer
    {
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, Transform parent, Action<Transform> place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            if (src == null)
            {
                Object copy = (Object)New(original.GetType());
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            bool own = !EngineHost.InScope;
            if (own) EngineHost.BeginScope();
            try
            {
                List<Component> sources = new List<Component>();
                GameObject root = CloneTree(src, null, map, sources);
                root.m_name = src.m_name + "(Clone)";
                foreach (Component c in sources)
                {
                    Component n = (Component)map[c];
                    CopyFields(c, n, map, 0);
                    if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
                }
                if (parent != null) root.transform.SetParent(parent, false);
                if (place != null) place(root.transform);
                return (Object)map[original];
            }
            finally
            {
                if (own) EngineHost.EndScope();
            }
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject go = new GameObject(src.m_name);
            go.layer = src.layer;
            go.m_active = src.m_active;
            if (src.m_transform is RectTransform) go.AddComponent(typeof(RectTransform));
            go.m_transform.CopyFrom(src.m_transform);
            if (parent != null)
            {
                go.m_transform.m_parent = parent;
                parent.children.Add(go.m_transform);
            }
            map[src] = go;
            map[src.m_transform] = go.m_transform;
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || c.IsDead) continue;
                map[c] = go.AddComponent(c.GetType());
                sources.Add(c);
            }
            foreach (Transform child in src.m_transform.children.ToArray()) CloneTree(child.gameObject, go.m_transform, map, sources);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null stays null in the copy, whereas Unity's serialization gives a null field of a
            // [Serializable] class, array or list a new empty value.
            if (v == null) return null;
            object mapped;
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            Type t = v.GetType();
            // Past ten levels of nesting the value is shared with the original rather than copied;
            // Unity's serializer instead stops at its depth limit of ten.
            if (t.IsValueType || v is string || depth > 10) return v;
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            IList list = v as IList;
            object copy = New(t);
            if (list != null)
                foreach (object x in list) ((IList)copy).Add(CopyValue(x, map, depth + 1));
            else
                CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        internal static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        internal static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (fieldCache.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type x = type; x != null && x != typeof(object) && x != typeof(Object) && x != typeof(Component)
                && x != typeof(Behaviour) && x != typeof(MonoBehaviour) && x != typeof(ScriptableObject) && x != typeof(Transform); x = x.BaseType)
            {
                bool engine = IsEngine(x);
                foreach (FieldInfo f in x.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsNotSerialized || !IsSerializable(f.FieldType)) continue;
                    if (!engine && (f.IsInitOnly || !f.IsPublic && !HasSerializeField(f))) continue;
                    list.Add(f);
                }
            }
            fieldCache[type] = list;
            return list;
        }

        static bool HasSerializeField(FieldInfo f)
        {
            foreach (object a in f.GetCustomAttributes(true))
                if (a.GetType().Name == "SerializeField" || a.GetType().Name == "SerializeFieldAttribute") return true;
            return false;
        }

        internal static bool IsEngine(Type t)
        {
            return t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace == "TMPro");
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = t.GetGenericArguments()[0];
                return !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(e);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer || t.ContainsGenericParameters) return false;
            if (IsEngine(t)) return true;
            return t.Namespace != "System" && !(t.Namespace ?? "").StartsWith("System.") && t.IsDefined(typeof(SerializableAttribute), false);
        }
    }
}
