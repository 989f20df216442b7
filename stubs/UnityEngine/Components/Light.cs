// Stand-in for Unity's UnityEngine.Light: a light component (the game only keeps references to some).
namespace UnityEngine
{
    public class Light : Behaviour
    {
    }
}
