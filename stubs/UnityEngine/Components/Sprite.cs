// Stand-in for Unity's UnityEngine.Sprite: a rectangle of a texture (a blank placeholder: no pixels).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }
}
