// Stand-in for NGUI's helpers: SetActiveSelf.
using UnityEngine;

public static class NGUITools
{
    // Activates or deactivates the object only where that changes it.
    public static void SetActiveSelf(GameObject go, bool state)
    {
        if (go.activeSelf != state) go.SetActive(state);
    }
}
