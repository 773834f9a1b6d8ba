using UnityEngine;
using DG.Tweening;

/// <summary>
/// The flying-coins effect: Respwan shows the coins for one short flight and hides them when it
/// ends. Callers check that this object is active before calling.
/// </summary>
public class Coin_Beizer : MonoBehaviour
{
    public GameObject coins;
    public float flightDuration = 0.8f;

    Sequence flight;

    public void Respwan()
    {
        // A new flight replaces one still running.
        if (flight != null)
        {
            flight.Kill();
        }

        coins.SetActive(true);

        flight = DOTween.Sequence().SetDelay(flightDuration).OnComplete(() =>
        {
            coins.SetActive(false);
        });
    }
}
