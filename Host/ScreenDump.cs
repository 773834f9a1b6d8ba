/*
 * Prints a text view of the active scene in four passes. It lists the active Text and
 * TextMeshProUGUI strings with their object paths, then the active RD_Events objects as windows,
 * then each entry of MNPopup.open with its title, message and buttons, and finally a line when
 * MNP.preloaderShown is set. Paths come from SceneWalk.PathOf, so each line can be traced to an
 * object that commands can name.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    // What the screen shows: every active text, every open window, the native popups and the preloader.
    public static class ScreenDump
    {
        public static void Print()
        {
            GameObject[] roots = SceneManager.GetActiveScene().GetRootGameObjects();
            foreach (GameObject root in roots)
            {
                foreach (Graphic graphic in root.GetComponentsInChildren<Graphic>())
                {
                    // Only Text and TextMeshProUGUI carry text here; other graphics such as images
                    // give null and are skipped, and so are empty strings.
                    string text = graphic is Text ? ((Text)graphic).text
                        : graphic is TextMeshProUGUI ? ((TextMeshProUGUI)graphic).text : null;
                    if (!string.IsNullOrEmpty(text) && graphic.gameObject.activeInHierarchy)
                    {
                        // Newlines become a literal backslash-n, so each text stays on one output
                        // line.
                        Console.WriteLine(SceneWalk.PathOf(graphic.transform) + ": " + text.Replace("\n", "\\n"));
                    }
                }
            }

            foreach (GameObject root in roots)
            {
                foreach (RD_Events window in root.GetComponentsInChildren<RD_Events>())
                {
                    if (window.gameObject.activeInHierarchy)
                    {
                        Console.WriteLine("window: " + SceneWalk.PathOf(window.transform));
                    }
                }
            }

            // The native popups and the preloader (helper PLUGINS' MNPopup stand-in).
            foreach (MNPopup popup in MNPopup.open)
            {
                Console.WriteLine("popup: " + popup.title + " | " + popup.message + " [" + string.Join(", ", popup.buttonNames) + "]");
            }
            if (MNP.preloaderShown)
            {
                Console.WriteLine("preloader: shown");
            }
        }
    }
}
