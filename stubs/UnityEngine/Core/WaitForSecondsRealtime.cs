// Stand-in for Unity's UnityEngine.WaitForSecondsRealtime: a coroutine waits this many unscaled seconds.
namespace UnityEngine
{
    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) { seconds = time; }
    }
}
