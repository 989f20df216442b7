// Stand-in for Unity's UnityEngine.Resources: assets by path. First the assets the host registered
// (EngineHost.RegisterResource), then the files under Resources/ beside the build output: a TextAsset is the file
// path + .txt/.json/.tsv/.csv/.bytes/.xml, the game's own ScriptableObject is path.json read with JsonUtility. Any
// other asset (art, font, sound, prefab) is a blank placeholder of the asked type named after the file. A missing
// text or data file gives null.
using System;
using System.Collections.Generic;
using System.IO;
namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".json", ".tsv", ".csv", ".bytes", ".xml" };
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (EngineHost.resources.TryGetValue(path, out asset) && asset)
            {
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
                    return ((GameObject)asset).GetComponent(systemTypeInstance);
            }
            string key = systemTypeInstance.FullName + ":" + path;
            if (cache.TryGetValue(key, out asset) && asset) return asset;
            asset = Read(path, systemTypeInstance);
            if (asset != null) cache[key] = asset;
            return asset;
        }

        public static T GetBuiltinResource<T>(string path) where T : Object { return (T)Placeholder(path, typeof(T)); }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> e in new List<KeyValuePair<string, Object>>(cache))
                if (ReferenceEquals(e.Value, assetToUnload)) cache.Remove(e.Key);
        }

        static Object Read(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !Serializer.IsEngine(type))
            {
                if (!File.Exists(file + ".json")) return null;
                Object so = (Object)Activator.CreateInstance(type, true);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), so);
                so.name = Path.GetFileName(path);
                return so;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in textExtensions)
                    if (File.Exists(file + ext)) return new TextAsset(File.ReadAllBytes(file + ext)) { name = Path.GetFileName(path) };
                return null;
            }
            return Placeholder(path, type);
        }

        // a blank asset of the type (a prefab for GameObjects and components), named after the file
        internal static Object Placeholder(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(GameObject)) return EngineHost.NewPrefab(name);
            if (typeof(Component).IsAssignableFrom(type)) return EngineHost.NewPrefab(name).AddComponent(type);
            Object o = (Object)Serializer.New(type);
            o.name = name;
            return o;
        }
    }
}
