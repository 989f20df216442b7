// Stand-in for Unity's UnityEngine.PlayerPrefs: typed values in a dictionary. Save() writes them to
// EngineHost.PrefsPath when the host has set one; EngineHost.LoadPrefs() reads them back.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { prefs[key] = value; }

        public static void SetFloat(string key, float value) { prefs[key] = value; }

        public static void SetString(string key, string value) { prefs[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }

        public static void DeleteKey(string key) { prefs.Remove(key); }

        public static void DeleteAll() { prefs.Clear(); }

        // one entry per line: type letter, key and value, each as a json string
        public static void Save()
        {
            string path = EngineHost.PrefsPath;
            // Without a PrefsPath the values stay in memory only, whereas Unity's Save writes them
            // to the platform's preference storage.
            if (string.IsNullOrEmpty(path)) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> p in prefs)
            {
                string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
                string value = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString();
                lines.Add(System.Text.Json.JsonSerializer.Serialize(new[] { type, p.Key, value }));
            }
            File.WriteAllLines(path, lines);
        }

        internal static void Load(string path)
        {
            prefs.Clear();
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] e = System.Text.Json.JsonSerializer.Deserialize<string[]>(line);
                if (e[0] == "i") prefs[e[1]] = int.Parse(e[2], CultureInfo.InvariantCulture);
                else if (e[0] == "f") prefs[e[1]] = float.Parse(e[2], CultureInfo.InvariantCulture);
                else prefs[e[1]] = e[2];
            }
        }
    }
}
