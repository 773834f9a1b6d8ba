// Stand-in for DOTween's Ease and LoopType enums, with the easing curves the game uses.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear, InSine, InQuad, InCubic, OutQuad, InOutBounce
    }

    public enum LoopType
    {
        Restart, Yoyo
    }

    // The curves: each maps elapsed fraction t (0..1) to progress (0 at t = 0, 1 at t = 1).
    static class EaseCurves
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2.0);
                case Ease.InQuad: return t * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                default: return t;
            }
        }

        // A ball dropped on the floor: a rising parabola, then three ever smaller hops.
        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
