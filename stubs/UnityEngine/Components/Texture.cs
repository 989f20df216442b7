// Stand-in for Unity's UnityEngine.Texture, Texture2D and RenderTexture: sizes and settings, no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }

        public int height { get; set; }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }

        public bool autoGenerateMips { get; set; } = true;

        // Stand-in only: whether Create made the texture and Release has not freed it yet.
        public bool created { get; private set; }

        public bool Create()
        {
            created = true;
            return true;
        }

        public void Release() { created = false; }

        public void DiscardContents()
        {
        }
    }
}
