// Builds a scene's objects the way Unity loads them from a scene file. The scene files are not part of the game's
// code, so every serialized reference a component holds is filled here: engine components and plain objects get
// an object of their own, named after the field; the game's controllers and popups are one per scene and are
// shared by every reference to them; art is a blank placeholder. Each component added here gets its editor
// Reset() first, as when it was added in the editor. Scenes.cs gives what these rules can't know: array sizes,
// prefabs, the handlers the scene's buttons call, and a few values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    public class SceneWiring
    {
        // Game types of which a scene holds many: each reference to one gets its own object.
        public static readonly HashSet<string> Widgets = new HashSet<string>
        {
            "LocalizedLabel", "TMProLocalizedLabel", "TMLocalizedLabel", "TextManager", "BigNumberAnimator", "AudioFade",
            "BlockRaycaster", "CarBonusView", "StarterPackBonusView", "StarterPackPerkBonusView", "FriendElement",
            "IAPItem", "UpgradeInfo", "DailyElement", "TournamentRewardView", "StageMapPreviewItem", "GeometryImage",
            "EmptyGraphic", "FontLabel", "MenuAnimPrefabTournamentRaceTunelScript", "MenuAnimTournamentRaceScript",
            "CardsAlbumHideable", "GarageProgressBar",
        };

        // Components that sit on the same object as another one and are found there by its editor Reset().
        public static readonly Dictionary<string, Type[]> Siblings = new Dictionary<string, Type[]>
        {
            { "LocalizedLabel", new[] { typeof(Text) } },
            { "TMProLocalizedLabel", new[] { typeof(TextMeshPro) } },
            { "TMLocalizedLabel", new[] { typeof(TextMesh) } },
            { "TextManager", new[] { typeof(TextMeshPro), typeof(MIVEFEN.Localization.TMProLocalizedLabel) } },
            { "BigNumberAnimator", new[] { typeof(TextMesh) } },
            { "MenuAnimPrefabTournamentRaceTunelScript", new[] { typeof(Animator) } },
            { "Button", new[] { typeof(Image) } },
        };

        // Concrete components for abstract field types.
        static readonly Dictionary<Type, Type> Concrete = new Dictionary<Type, Type>
        {
            { typeof(TMP_Text), typeof(TextMeshPro) },
            { typeof(Graphic), typeof(Image) },
            { typeof(MaskableGraphic), typeof(Image) },
            { typeof(Renderer), typeof(MeshRenderer) },
        };

        // "Type.field" → number of elements of that array or list.
        public readonly Dictionary<string, int> Sizes = new Dictionary<string, int>();
        // "Type.field" → components of the object that GameObject field holds, or of the prefab a prefab field holds.
        public readonly Dictionary<string, Type[]> Holds = new Dictionary<string, Type[]>();
        // "Type.field" → the value the scene gives it.
        public readonly Dictionary<string, Func<Component, object>> Values = new Dictionary<string, Func<Component, object>>();
        // Windows that are inactive in the scene until their Show() activates them (names of the type or a base).
        public readonly HashSet<string> StartClosed = new HashSet<string>();

        readonly List<Component> shared = new List<Component>();
        readonly Dictionary<Type, Object> assets = new Dictionary<Type, Object>();
        bool inPrefab;
        int depth;

        public GameObject Object(string name, Transform parent = null)
        {
            GameObject go = inPrefab ? EngineHost.NewPrefab(name) : new GameObject(name);
            go.AddComponent<RectTransform>();
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public T Add<T>(GameObject go) where T : Component { return (T)Add(go, typeof(T)); }

        public T Root<T>(string name) where T : Component { return Add<T>(Object(name)); }

        public Component Add(GameObject go, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true)) Ensure(go, r.m_Type0);
            Type[] siblings;
            if (Siblings.TryGetValue(type.Name, out siblings))
                foreach (Type s in siblings) Ensure(go, s);
            Component c = go.GetComponent(type);
            if (c != null) return c;
            c = go.AddComponent(type);
            if (!inPrefab && IsGame(type) && !Widgets.Contains(type.Name)) shared.Add(c);
            MethodInfo reset = FindMethod(type, "Reset");
            try
            {
                if (reset != null) reset.Invoke(c, null);
            }
            catch (TargetInvocationException)
            {
                // The editor logs it and keeps the component as it is.
            }
            Wire(c);
            for (Type t = type; t != null && IsGame(t); t = t.BaseType)
                if (StartClosed.Contains(t.Name)) go.SetActive(false);
            return c;
        }

        void Ensure(GameObject go, Type type)
        {
            if (go.GetComponent(type) == null) Add(go, type);
        }

        // A prefab: an asset object with these components, wired inside itself, that the game instantiates.
        public GameObject Prefab(string name, params Type[] components)
        {
            bool was = inPrefab;
            inPrefab = true;
            try
            {
                GameObject go = Object(name);
                foreach (Type t in components) Add(go, t);
                return go;
            }
            finally
            {
                inPrefab = was;
            }
        }

        // A button under the target's object that calls target.method(arguments) when clicked, as the scene wires it.
        public Button Button(Component target, string method, params object[] arguments)
        {
            return Button(target, method, method, arguments);
        }

        public Button Button(Component target, string name, string method, params object[] arguments)
        {
            GameObject go = Object(name, target.transform);
            Button button = Add<Button>(go);
            button.onClick.AddPersistentListener(target, method, arguments);
            return button;
        }

        public void Wire(Component c)
        {
            if (depth > 16) return;
            depth++;
            try
            {
                for (Type t = c.GetType(); t != null && IsGame(t); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (Serialized(f)) WireField(c, t, f);
            }
            finally
            {
                depth--;
            }
        }

        void WireField(Component c, Type declaring, FieldInfo f)
        {
            string key = declaring.Name + "." + f.Name;
            Func<Component, object> value;
            if (Values.TryGetValue(key, out value))
            {
                f.SetValue(c, value(c));
                return;
            }
            Type ft = f.FieldType;
            object current = f.GetValue(c);
            if (ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                int size;
                if (current != null && ((ICollection)current).Count > 0) return;
                if (!typeof(Object).IsAssignableFrom(et) || !Sizes.TryGetValue(key, out size)) size = 0;
                Array items = Array.CreateInstance(et, size);
                for (int i = 0; i < size; i++) items.SetValue(Make(c, key, f.Name + (i + 1), et, false), i);
                if (ft.IsArray) f.SetValue(c, items);
                else
                {
                    IList list = (IList)Activator.CreateInstance(ft);
                    foreach (object o in items) list.Add(o);
                    f.SetValue(c, list);
                }
                return;
            }
            if (!typeof(Object).IsAssignableFrom(ft) || (current is Object && (Object)current)) return;
            object made = Make(c, key, f.Name, ft, true);
            if (made != null) f.SetValue(c, made);
        }

        object Make(Component owner, string key, string name, Type type, bool share)
        {
            Type[] holds;
            Holds.TryGetValue(key, out holds);
            bool isPrefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 || name == "template";
            if (type == typeof(GameObject))
            {
                if (isPrefab) return Prefab(name, holds ?? Type.EmptyTypes);
                GameObject go = Object(name, owner.transform);
                if (holds != null) foreach (Type t in holds) Add(go, t);
                // Popups and fades are hidden until the game shows them.
                if (name.EndsWith("Popup", StringComparison.OrdinalIgnoreCase) || name.EndsWith("Fade", StringComparison.OrdinalIgnoreCase)) go.SetActive(false);
                return go;
            }
            if (type == typeof(Transform) || type == typeof(RectTransform))
                return Object(name, owner.transform).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                Type concrete;
                if (Concrete.TryGetValue(type, out concrete)) type = concrete;
                if (type.IsAbstract) return null;
                if (isPrefab) return Prefab(name, Append(type, holds)).GetComponent(type);
                if (IsGame(type) && !Widgets.Contains(type.Name))
                {
                    Component found = share && !inPrefab ? shared.Find(s => s && s.GetType() == type) : null;
                    for (Transform t = owner.transform; found == null && t != null; t = t.parent)
                        found = t.gameObject.GetComponent(type);
                    if (found != null) return found;
                }
                return Add(Object(name, owner.transform), type);
            }
            if (type.IsAbstract || typeof(ScriptableObject).IsAssignableFrom(type) && IsGame(type)) return null;
            Object asset;
            if (!assets.TryGetValue(type, out asset) || type == typeof(Sprite))
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                assets[type] = asset;
            }
            return asset;
        }

        static Type[] Append(Type type, Type[] others)
        {
            List<Type> all = new List<Type> { type };
            if (others != null) all.AddRange(others);
            return all.ToArray();
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsNotSerialized && !f.IsInitOnly && f.GetCustomAttribute<HideInInspector>() == null
                && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null);
        }

        static bool IsGame(Type t)
        {
            return t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object)
                && (t.Namespace == null || !(t.Namespace.StartsWith("UnityEngine") || t.Namespace == "TMPro"));
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && IsGame(t); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }
    }
}
