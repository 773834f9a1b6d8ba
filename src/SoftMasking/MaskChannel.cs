/*
 * Static color vectors, each weighting one RGBA component at 1 and the rest at 0, except gray.
 */
using UnityEngine;


namespace SoftMasking
{
    public static class MaskChannel
    {
        public static Color alpha = new Color(0.0f, 0.0f, 0.0f, 1.0f);

        public static Color red = new Color(1.0f, 0.0f, 0.0f, 0.0f);

        public static Color green = new Color(0.0f, 1.0f, 0.0f, 0.0f);

        public static Color blue = new Color(0.0f, 0.0f, 1.0f, 0.0f);

        /// <summary>
        /// Gray gives red, green and blue one third each, so the weights sum to 1, with alpha at 0.
        /// </summary>
        public static Color gray = (new Color(1.0f, 1.0f, 1.0f, 0.0f) / 3.0f);
    }
}
