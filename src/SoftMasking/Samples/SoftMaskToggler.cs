/*
 * Switches a masked object between SoftMask and the standard UI Mask, enabling exactly one of
 * them; unless doNotTouchImage is set, the Image is shown only with the standard Mask.
 */
using UnityEngine;

namespace SoftMasking.Samples
{
    public class SoftMaskToggler : MonoBehaviour
    {
        public GameObject mask;
        public bool doNotTouchImage;

        public void Toggle(bool enabled)
        {
            if (mask)
            {
                mask.GetComponent<SoftMask>().enabled = enabled;
                mask.GetComponent<UnityEngine.UI.Mask>().enabled = !enabled;
                if (!doNotTouchImage)
                {
                    mask.GetComponent<UnityEngine.UI.Image>().enabled = !enabled;
                }
            }
        }
    }
}
