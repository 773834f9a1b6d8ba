/*
 * Animates the scale of a set of board transforms with a bounce that briefly squashes their Z
 * scale, and with plain squeeze and release moves. A shared flag marks the bounce window, and the
 * squeeze and release moves are skipped during it.
 */
using DG.Tweening;
using UnityEngine;

public class HoverBoards : MonoBehaviour
{
    public static HoverBoards instance;
    public Transform[] objects;
    private bool isBounceState = false;

    void Awake()
	{
        instance = this;
    }

    public void MakeBounce()
    {
        isBounceState = true;

        // An empty delayed sequence clears the flag after 0.4 s, matching the bounce tween's two
        // 0.2 s yoyo legs.
        DOTween.Sequence().SetDelay(0.4f).OnComplete(
            () =>
            {
                isBounceState = false;
            });

        for (int i = 0; i < objects.Length; i++)
        {
            // Running tweens are killed and the scale reset to 0.46 so each bounce starts from the
            // same shape.
            objects[i].DOKill();
            objects[i].transform.localScale = new Vector3(0.46f, 0.46f, 0.46f);
            objects[i].DOScaleZ(0.32f, 0.2f).SetEase(Ease.InOutBounce).SetLoops(2, LoopType.Yoyo);
        }
    }

    public void MakeSqueeze_Normal()
    {
        if (isBounceState)
            return;

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].DOScaleZ(0.36f, 0.2f).SetEase(Ease.InQuad).SetLoops(1, LoopType.Yoyo);
        }
    }

    public void MakeAntiSqueeze_Normal()
    {
        if (isBounceState)
            return;

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].DOScaleZ(0.46f, 0.2f).SetEase(Ease.InCubic).SetLoops(1, LoopType.Yoyo);
        }
    }

    public void MakeSqueeze()
    {
    }

    public void MakeAntiSqueeze()
    {
    }
}
