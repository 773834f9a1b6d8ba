// Stand-in for DOTween's static entry: creates tweens and runs them every frame on the player loop, in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        public static Tweener To(Action<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(duration, null, p => setter(startValue + (endValue - startValue) * p));
        }

        // Tweens only the alpha of a colour; the colour it starts from is read when the tween begins.
        public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            Color from = default(Color);
            return new Tweener(duration, () => from = getter(),
                p => setter(new Color(from.r, from.g, from.b, from.a + (endValue - from.a) * p)));
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        // Kills the tweens whose target is the given object; answers how many.
        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in running.ToArray())
            {
                if (!t.killed && t.target == target) { t.Kill(complete); n++; }
            }
            return n;
        }

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                Player.onUpdate += Step;
            }
            running.Add(t);
        }

        // One frame: tweens made during it start moving on the next one. A tween whose callback
        // throws is logged and killed; the others run on.
        static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in running.ToArray())
            {
                try { t.Advance(dt); }
                catch (Exception e) { t.killed = true; Debug.LogException(e); }
            }
            running.RemoveAll(t => t.killed);
        }
    }
}
