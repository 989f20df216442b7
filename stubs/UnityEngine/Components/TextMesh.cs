// Stand-in for Unity's UnityEngine.TextMesh: a 3D label that holds its string, colour, font and size.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        [SerializeField]
        private string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value; } }

        public Color color { get; set; } = Color.white;

        public Font font { get; set; }

        public int fontSize { get; set; }
    }
}
