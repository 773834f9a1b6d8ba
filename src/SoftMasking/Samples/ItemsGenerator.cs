/*
 * Rebuilds a list of sample items under a target by removing every existing child, then
 * instantiating count prefabs. Each item is named from baseName and a two-digit index, colored by
 * cycling the palette from a random start, and given random health and damage between 0.4 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SoftMasking.Samples
{
    public class ItemsGenerator : MonoBehaviour
    {
        public RectTransform target;
        public Sprite image;
        public int count;
        public string baseName;
        public Item itemPrefab;
        
        static readonly Color[] colors =
        {
            Color.red, Color.green, Color.blue, Color.cyan, Color.yellow, Color.magenta, Color.gray
        };
        
        public void Generate()
        {
            DestroyChildren();
            
            int colorIndex = Random.Range(0, colors.Length);
            for (int i = 0; i < count; i++)
            {
                Item item = Instantiate(itemPrefab);
                item.transform.SetParent(target, false);
                // Example: a start index of 5 (magenta) gives the third item colors[(5 + 2) % 7],
                // which is red.
                item.Set(string.Format("{0} {1:D2}", baseName, i + 1), image, colors[(colorIndex + i) % colors.Length],
                    Random.Range(0.4f, 1), Random.Range(0.4f, 1));
            }
        }

        void DestroyChildren()
        {
            while (target.childCount > 0)
            {
                // DestroyImmediate removes the child at once, so childCount drops and the loop
                // advances.
                DestroyImmediate(target.GetChild(0).gameObject);
            }
        }
    }
}
