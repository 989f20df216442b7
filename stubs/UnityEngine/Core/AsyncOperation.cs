// Stand-in for Unity's UnityEngine.AsyncOperation: an operation finished over later frames (scene loads); a
// coroutine yielding it waits until isDone.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }
}
