// Stand-in for Unity's UnityEngine.Sprites.DataUtility: a sprite's UV region and padding from its rect on its texture.
namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        // UV corners (xMin, yMin, xMax, yMax) of the sprite's rect on its texture; a sprite without texture spans 0..1.
        public static Vector4 GetOuterUV(Sprite sprite)
        {
            Texture2D texture = sprite.texture;
            if (texture == null || texture.width == 0 || texture.height == 0)
            {
                return new Vector4(0f, 0f, 1f, 1f);
            }
            Rect r = sprite.rect;
            return new Vector4(r.x / texture.width, r.y / texture.height, (r.x + r.width) / texture.width, (r.y + r.height) / texture.height);
        }

        // Sprites here are not packed or trimmed, so there is no padding.
        public static Vector4 GetPadding(Sprite sprite)
        {
            return Vector4.zero;
        }
    }
}
