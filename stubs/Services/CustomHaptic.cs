// Stand-in for the game's haptics wrapper: prints the vibration it would play.
using UnityEngine;

public class CustomHaptic : MonoBehaviour
{
    public static CustomHaptic instance;

    void Awake()
    {
        instance = this;
    }

    public void Trigger_Error()
    {
        Debug.Log("[haptic] error");
    }

    public void Trigger_Medium()
    {
        Debug.Log("[haptic] medium");
    }
}
