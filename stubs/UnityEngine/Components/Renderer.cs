// Stand-in for Unity's UnityEngine.Renderer, MeshRenderer and SpriteRenderer: what they show is stored; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private Material m_Material;

        public bool enabled { get; set; } = true;

        // A renderer with no material gets a blank placeholder one.
        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material((Shader)null);
                }
                return m_Material;
            }
            set { m_Material = value; }
        }

        // No camera draws here; a renderer counts as visible while it is switched on in an active object.
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        public int lightmapIndex { get; set; } = -1;

        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }
}
