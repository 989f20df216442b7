// Stand-in for Unity's UnityEngine.Collider and Rigidbody: physics components with no physics world behind them.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Rigidbody : Component
    {
    }
}
