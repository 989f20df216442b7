// Stand-in for Unity's UnityEngine.Touch: one finger on the screen (Input.touches is always empty here).
namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 position { get; set; }
    }
}
