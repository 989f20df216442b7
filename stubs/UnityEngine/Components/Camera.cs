// Stand-in for Unity's UnityEngine.Camera: settings are stored; nothing renders. Screen and world space are taken to
// be the same, so the point conversions pass positions through.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public RenderTexture targetTexture { get; set; }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 pos) { return new Ray(pos, Vector3.forward); }
    }
}
