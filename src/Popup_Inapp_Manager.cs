using UnityEngine;

/// <summary>
/// The in-app offer popup; closes with a coin flight after a successful purchase.
/// </summary>
public class Popup_Inapp_Manager : MonoBehaviour
{
    public static Popup_Inapp_Manager instance;

    public RD_Events window;    //Assigned in editor

    void Awake()
    {
        instance = this;
    }

    public void PurchaseSuccessfull()
    {
        if (Doozy_Manager.instance._coinBeziers.inappPopupBezier.gameObject.activeInHierarchy)
            Doozy_Manager.instance._coinBeziers.inappPopupBezier.Respwan();

        window.CustomDisable();
    }
}
