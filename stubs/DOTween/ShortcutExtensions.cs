// Stand-in for DOTween's shortcuts on engine objects: Transform.DOScale, Transform.DOScaleZ, Component.DOKill.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform transform, float endValue, float duration)
        {
            Vector3 from = default(Vector3);
            Tweener t = new Tweener(duration, () => from = transform.localScale,
                p => transform.localScale = new Vector3(
                    from.x + (endValue - from.x) * p,
                    from.y + (endValue - from.y) * p,
                    from.z + (endValue - from.z) * p));
            t.target = transform;
            return t;
        }

        public static Tweener DOScaleZ(this Transform transform, float endValue, float duration)
        {
            float from = 0f;
            Tweener t = new Tweener(duration, () => from = transform.localScale.z,
                p =>
                {
                    Vector3 s = transform.localScale;
                    transform.localScale = new Vector3(s.x, s.y, from + (endValue - from) * p);
                });
            t.target = transform;
            return t;
        }

        // Kills the tweens made on this component (for a Transform, its shortcuts; for a DOTweenAnimation, its animation).
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
