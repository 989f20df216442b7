// Stand-in for DOTween's DG.Tweening.DOTween: the tween runner. It is stepped by the frame clock
// (UnityEngine.EngineHost.FrameUpdate) and advances every playing tween by Time.deltaTime; at its end a
// tween calls OnComplete and, unless SetAutoKill(false), is killed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        static DOTween()
        {
            EngineHost.FrameUpdate += Update;
        }

        public static Sequence Sequence()
        {
            return Run(new Sequence());
        }

        /// <summary>New tweens play at once (DOTween's autoplay) from the next frame.</summary>
        internal static T Run<T>(T tween) where T : Tween
        {
            running.Add(tween);
            return tween;
        }

        private static void Update()
        {
            foreach (Tween tween in running.ToArray())
            {
                if (tween.killed || !tween.playing)
                {
                    continue;
                }
                tween.Goto(Math.Min(tween.position + Time.deltaTime, tween.duration));
                if (tween.position >= tween.duration)
                {
                    tween.playing = false;
                    tween.onComplete?.Invoke();
                    if (tween.autoKill)
                    {
                        tween.Kill();
                    }
                }
            }
        }
    }
}
