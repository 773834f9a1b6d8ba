// Stand-in for DOTween's Tweener: interpolates one value from a start to an end, after an optional delay.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly float duration;
        readonly Action begin;
        readonly Action<float> apply;
        float delay, waited;

        internal Tweener(float duration, Action begin, Action<float> apply)
        {
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        protected override float LoopLength { get { return duration; } }

        protected override void Begin()
        {
            if (begin != null) begin();
        }

        protected override void Apply(float p)
        {
            apply(p);
        }

        // A Tweener's delay comes before it starts: nothing moves and OnUpdate is silent meanwhile.
        internal override void SetDelayTime(float seconds)
        {
            delay = seconds;
        }

        internal override void Advance(float dt)
        {
            if (killed || !playing) return;
            if (waited < delay)
            {
                waited += dt;
                if (waited < delay) return;
                dt = waited - delay;
            }
            base.Advance(dt);
        }
    }
}
