// Stand-in for DOTween's shortcut extensions on Unity objects (ShortcutExtensions, DOTweenModuleUI):
// the transform and rect transform tweens the game starts, and DOKill.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 applied = Vector3.zero;
            return DOTween.Run(new Tweener(target, duration, () => applied = Vector3.zero, e =>
            {
                target.localPosition += byValue * e - applied;
                applied = byValue * e;
            }));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Run(new Tweener(target, duration, () => from = target.localScale, e => target.localScale = from + (endValue - from) * e));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Run(new Tweener(target, duration, () => from = target.localPosition.y, e =>
            {
                Vector3 p = target.localPosition;
                p.y = from + (endValue - from) * e;
                target.localPosition = p;
            }));
        }

        /// <summary>
        /// DOTween's DOAnchorPos and DOLocalMoveY also take an optional snapping flag that rounds
        /// to whole values; these stubs lack it.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 from = Vector2.zero;
            return DOTween.Run(new Tweener(target, duration, () => from = target.anchoredPosition, e => target.anchoredPosition = from + (endValue - from) * e));
        }

        /// <summary>Kills every running tween of this target; returns how many.</summary>
        public static int DOKill(this Component target)
        {
            // DOTween's DOKill also takes an optional complete flag that sends tweens to their end
            // first; here they are only killed.
            int count = 0;
            foreach (Tween tween in DOTween.running.ToArray())
            {
                if (tween.target == (object)target)
                {
                    tween.Kill();
                    count++;
                }
            }
            return count;
        }
    }
}
