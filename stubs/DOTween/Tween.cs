// Stand-in for DOTween's DG.Tweening.Tween, Tweener, Sequence, TweenCallback and Ease: a tween moves a
// value from its start (taken when it first runs) to its end over its duration with its ease; a
// sequence runs its tweens in order (Join: alongside the last appended one).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Ease has only these three members here, unlike DOTween, which offers many more curves.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutSine,
        OutQuad
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float position;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool playing = true;
        internal bool started;
        internal bool killed;
        internal TweenCallback onComplete;

        /// <summary>Puts the tween's values where they are at this time (0 to duration).</summary>
        internal virtual void Goto(float time)
        {
            started = true;
            position = time;
        }

        internal void Kill()
        {
            killed = true;
            DOTween.running.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        private readonly Action startup;
        private readonly Action<float> apply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Goto(float time)
        {
            if (!started)
            {
                startup();
            }
            base.Goto(time);
            float t = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
            apply(ease == Ease.Linear ? t : ease == Ease.OutSine ? Mathf.Sin(t * Mathf.PI / 2f) : 1f - (1f - t) * (1f - t));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        private float lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal void Insert(float start, Tween tween)
        {
            DOTween.running.Remove(tween);
            items.Add(new KeyValuePair<float, Tween>(start, tween));
            lastStart = start;
            duration = Math.Max(duration, start + tween.duration);
        }

        internal float LastStart
        {
            get { return lastStart; }
        }

        /// <summary>
        /// A sequence's own ease is never applied here, as time passes to its tweens unchanged; in
        /// DOTween, a sequence's ease reshapes its whole timeline.
        /// </summary>
        internal override void Goto(float time)
        {
            bool backwards = time < position;
            for (int i = 0; i < items.Count; i++)
            {
                KeyValuePair<float, Tween> item = items[backwards ? items.Count - 1 - i : i];
                if (time >= item.Key || item.Value.started)
                {
                    item.Value.Goto(Mathf.Clamp(time - item.Key, 0f, item.Value.duration));
                }
            }
            base.Goto(time);
        }
    }
}
