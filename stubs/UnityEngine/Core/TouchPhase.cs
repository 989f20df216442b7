// Stand-in for Unity's UnityEngine.TouchPhase.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began
    }
}
