// Stand-in for the game's cross-promotion wrapper: prints when the promo would show or hide.
using UnityEngine;

public class Custom_Lion_CrossPromo : MonoBehaviour
{
    public static Custom_Lion_CrossPromo instance;

    public bool shown;

    void Awake()
    {
        instance = this;
    }

    public void ShowCrossPromo()
    {
        shown = true;
        Debug.Log("[crosspromo] shown");
    }

    public void HideCrossPromo()
    {
        if (shown) Debug.Log("[crosspromo] hidden");
        shown = false;
    }
}
