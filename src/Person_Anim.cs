using DG.Tweening;
using UnityEngine;

/// <summary>
/// Race-ready animation of a rival: a short scale punch.
/// </summary>
public class Person_Anim : MonoBehaviour
{
    float restScale = 1f;

    void Awake()
    {
        restScale = transform.localScale.x;
    }

    public void onRaceReady()
    {
        // Restarts from the rest scale so repeated calls do not grow the model.
        transform.DOKill();
        transform.localScale = new Vector3(restScale, restScale, restScale);
        transform.DOScale(restScale * 1.15f, 0.15f).SetEase(Ease.InQuad).SetLoops(2, LoopType.Yoyo);
    }
}
