using UnityEngine;

/// <summary>
/// A window of the UI; CustomDisable closes it.
/// </summary>
public class RD_Events : MonoBehaviour
{
    public void CustomDisable()
    {
        gameObject.SetActive(false);
    }
}
