// Stand-in for DOTween's Tween: the timeline every tween shares (delay, loops, ease, callbacks, play state).
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;                 // -1 loops forever
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onUpdate, onComplete;
        internal bool playing = true, killed;
        bool started;
        protected float elapsed;                 // time into the timeline, over all loops

        protected Tween()
        {
            DOTween.Add(this);
        }

        // Length of one loop.
        protected abstract float LoopLength { get; }

        // Called once, when the tween really begins (after a Tweener's delay).
        protected virtual void Begin() { }

        // Shows progress p (eased, 0..1) of one loop.
        protected virtual void Apply(float p) { }

        internal abstract void SetDelayTime(float seconds);

        public bool IsPlaying()
        {
            return playing && !killed;
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete)
            {
                if (!started) { started = true; Begin(); }
                ShowEnd();
            }
            killed = true;
            if (complete && onComplete != null) onComplete();
        }

        internal virtual void Advance(float dt)
        {
            if (killed || !playing) return;
            // A tween on a destroyed object stops, as it can no longer show anything.
            if (target is Object o && o == null) { killed = true; return; }
            if (!started) { started = true; Begin(); }

            elapsed += dt;
            float len = LoopLength;
            bool done = loops >= 0 && (len <= 0f || elapsed >= len * loops);
            if (done)
            {
                ShowEnd();
            }
            else
            {
                int loop = (int)(elapsed / len);
                float t = (elapsed - loop * len) / len;
                if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
                Apply(EaseCurves.Evaluate(ease, t));
            }
            if (onUpdate != null) onUpdate();
            if (done)
            {
                killed = true;
                if (onComplete != null) onComplete();
            }
        }

        // The state after the last loop: a Yoyo with an even number of loops is back at its start.
        void ShowEnd()
        {
            bool back = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
            Apply(back ? 0f : 1f);
        }
    }
}
