// Stand-in for DOTween's settings and control extensions (TweenSettingsExtensions, TweenExtensions):
// SetEase, OnComplete, SetAutoKill, Sequence.Append/Join, Play, Rewind.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Insert(s.duration, t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Insert(s.LastStart, t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Plays a paused or rewound tween; a completed or killed one stays as it is.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (!t.killed && t.position < t.duration)
            {
                t.playing = true;
            }
            return t;
        }

        /// <summary>Puts the tween back to its start and pauses it.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t.started)
            {
                t.Goto(0f);
            }
            t.playing = false;
        }
    }
}
