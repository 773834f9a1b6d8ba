// Stand-in for the game's push-notification wrapper: remembers and prints the registration.
using UnityEngine;

public class Custom_PushNotification : MonoBehaviour
{
    public static Custom_PushNotification instance;

    public bool registered;

    void Awake()
    {
        instance = this;
    }

    public void RegisterForNotif()
    {
        registered = true;
        Debug.Log("[push] registered for notifications");
    }
}
