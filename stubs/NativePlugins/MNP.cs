// Stand-in for Mobile Native Popups' preloader: a blocking spinner, shown and hidden.
using UnityEngine;

public static class MNP
{
    public static bool preloaderShown { get; private set; }

    public static void ShowPreloader(string title, string message)
    {
        preloaderShown = true;
        Debug.Log("[preloader] shown " + title + " " + message);
    }

    public static void HidePreloader()
    {
        if (preloaderShown) Debug.Log("[preloader] hidden");
        preloaderShown = false;
    }
}
