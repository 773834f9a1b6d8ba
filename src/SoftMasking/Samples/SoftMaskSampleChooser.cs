/*
 * Ties a dropdown of scene names to scene loading. On Start it selects the entry named like the
 * active scene, then loads whichever scene the user picks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace SoftMasking.Samples
{
    public class SoftMaskSampleChooser : MonoBehaviour
    {
        public Dropdown dropdown;
        public Text fallbackLabel;

        public void Start()
        {
            var activeSceneName = SceneManager.GetActiveScene().name;
            dropdown.value = dropdown.options.FindIndex(x => x.text == activeSceneName);
            // The listener is attached after the initial selection is set, so that selection does
            // not reload the current scene.
            dropdown.onValueChanged.AddListener(Choose);
        }

        public void Choose(int sampleIndex)
        {
            var sampleName = dropdown.options[sampleIndex].text;
            SceneManager.LoadScene(sampleName);
        }
    }
}
