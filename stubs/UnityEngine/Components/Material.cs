// Stand-in for Unity's UnityEngine.Material and Shader: shader properties are stored by name; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        // Every shader the game names exists here as a blank one of that name.
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        private readonly HashSet<string> keywords = new HashSet<string>();

        private Material()
        {
        }

        /// <summary>
        /// Unity's Material also has a constructor that copies another material, but this stub
        /// offers only the shader one.
        /// </summary>
        public Material(Shader shader) { this.shader = shader; }

        public Shader shader { get; set; }

        public int renderQueue { get; set; } = -1;

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetFloat(string name, float value) { properties[name] = value; }

        public void SetColor(string name, Color value) { properties[name] = value; }

        public void SetTexture(string name, Texture value) { properties[name] = value; }

        public void SetMatrix(string name, Matrix4x4 value) { properties[name] = value; }

        public void SetTextureOffset(string name, Vector2 value) { properties[name + "_ST.offset"] = value; }

        public void SetTextureScale(string name, Vector2 value) { properties[name + "_ST.scale"] = value; }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }

        public float GetFloat(string name) { return Get<float>(name); }

        public Color GetColor(string name) { return Get<Color>(name); }

        public Texture GetTexture(string name) { return Get<Texture>(name); }

        private T Get<T>(string name)
        {
            object value;
            return properties.TryGetValue(name, out value) ? (T)value : default(T);
        }
    }
}
