/*
 * Fills one list entry's UI with an image sprite and tint, a title, a generated description, and
 * two bars sized by health and damage. Each reference is optional and is skipped when unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SoftMasking.Samples
{
    public class Item : MonoBehaviour
    {
        public Image image;
        public Text title;
        public Text description;
        public RectTransform healthBar;
        public RectTransform damageBar;

        public void Set(string name, Sprite sprite, Color color, float health, float damage)
        {
            if (image)
            {
                image.sprite = sprite;
                image.color = color;
            }

            if (title)
            {
                title.text = name;
            }

            if (description)
            {
                description.text = "The short description of " + name;
            }

            if (healthBar)
            {
                // The value becomes the bar's right anchor, so 0.5 puts its right edge halfway
                // across the parent.
                healthBar.anchorMax = new Vector2(health, 1);
            }

            if (damageBar)
            {
                damageBar.anchorMax = new Vector2(damage, 1);
            }
        }
    }
}
