// Stand-in for Unity's UnityEngine.Coroutine: a running coroutine. It is stepped by EngineHost each frame when
// what it last yielded is ready: null (next frame), WaitForSeconds, WaitForSecondsRealtime, a nested
// IEnumerator or Coroutine (until it ends), AsyncOperation or WWW (until isDone).
using System.Collections;
namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int lastFrame;
        internal Coroutine waiter;  // the coroutine that yielded this one, resumed as soon as this one ends
        object wait;
        double until;

        internal bool Ready
        {
            get
            {
                if (wait is WaitForSeconds) return UnityEngine.Time.s_time >= until - 1e-6;
                if (wait is WaitForSecondsRealtime) return UnityEngine.Time.s_realtime >= until - 1e-6;
                if (wait is Coroutine) return ((Coroutine)wait).done;
                if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
                if (wait is WWW) return ((WWW)wait).isDone;
                return true;
            }
        }

        internal void Advance()
        {
            lastFrame = UnityEngine.Time.s_frameCount;
            bool more = false;
            try
            {
                more = routine.MoveNext();
            }
            catch (System.Exception e)
            {
                EngineHost.LogError(owner.GetType().Name + " coroutine: " + e);
            }
            if (done) return;  // stopped from inside
            if (!more)
            {
                done = true;
                if (waiter != null && !waiter.done && !waiter.owner.IsDead) waiter.Advance();
                return;
            }
            wait = routine.Current;
            if (wait is WaitForSeconds) until = UnityEngine.Time.s_time + ((WaitForSeconds)wait).seconds;
            else if (wait is WaitForSecondsRealtime) until = UnityEngine.Time.s_realtime + ((WaitForSecondsRealtime)wait).seconds;
            else if (wait is IEnumerator) wait = owner.StartCoroutine((IEnumerator)wait);
            Coroutine child = wait as Coroutine;
            if (child != null && !child.done) child.waiter = this;
        }
    }
}
