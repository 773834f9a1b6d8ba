// Stand-in for DOTween's DOTweenAnimation component: a scale punch on its transform that DORestart replays.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 0.3f;
        public float punch = 0.3f;      // how far above its rest scale it pops, as a fraction
        public int restartCount;        // how often it was replayed

        Vector3 restScale;
        bool hasRest;
        Tween tween;

        // fromHere matters for relative moves only; a scale punch always starts from its rest scale.
        public void DORestart(bool fromHere)
        {
            restartCount++;
            if (!hasRest) { restScale = transform.localScale; hasRest = true; }
            if (tween != null) tween.Kill();
            float k = 1f + punch;
            Vector3 big = new Vector3(restScale.x * k, restScale.y * k, restScale.z * k);
            Transform tr = transform;
            tr.localScale = big;
            Tweener t = new Tweener(duration, null, p => tr.localScale = new Vector3(
                big.x + (restScale.x - big.x) * p,
                big.y + (restScale.y - big.y) * p,
                big.z + (restScale.z - big.z) * p));
            t.target = this;
            tween = t;
        }
    }
}
