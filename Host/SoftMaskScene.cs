using SoftMasking;
using SoftMasking.Samples;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    // Builds what the SoftMask sample scene held: a draggable panel, a tooltip, an items list
    // behind a soft mask with its toggle, the sample chooser and a camera.
    public static class SoftMaskScene
    {
        public static void Load()
        {
            // Everything under one inactive root, activated once it is set.
            GameObject root = new GameObject("SoftMask");
            root.SetActive(false);

            // The camera keeps its horizontal field of view on any screen.
            GameObject cameraObject = Child(root, "Camera");
            cameraObject.AddComponent<Camera>(); // its aspect follows Screen.width / Screen.height
            cameraObject.AddComponent<HorizontalFovSetter>().horizontalFov = 90;

            GameObject canvas = Child(root, "Canvas");

            // A panel that follows drags.
            GameObject panel = Child(canvas, "Panel");
            panel.AddComponent<Draggable>();
            Label(panel, "Title", "Drag me");

            // A tooltip shown while the pointer is over its area.
            GameObject area = Child(canvas, "Tooltip");
            Text tip = Label(area, "Tip", "A tooltip follows the pointer");
            tip.gameObject.SetActive(false);
            area.AddComponent<Tooltip>().tooltip = tip.GetComponent<RectTransform>();

            // The items list behind the mask; the toggle swaps SoftMask and the plain Mask.
            GameObject viewport = Child(canvas, "Viewport");
            viewport.AddComponent<SoftMask>();
            viewport.AddComponent<Mask>().enabled = false;
            viewport.AddComponent<Image>().enabled = false;
            GameObject items = Child(viewport, "Items");

            // The item template, held under an inactive object as a prefab asset would be.
            GameObject prefabs = Child(root, "Prefabs");
            prefabs.SetActive(false);

            ItemsGenerator generator = Child(canvas, "ItemsGenerator").AddComponent<ItemsGenerator>();
            generator.target = items.GetComponent<RectTransform>();
            generator.count = 5;
            generator.baseName = "Item";
            generator.itemPrefab = ItemPrefab(prefabs);

            SoftMaskToggler toggler = Child(canvas, "SoftMaskToggler").AddComponent<SoftMaskToggler>();
            toggler.mask = viewport;
            GameObject toggleObject = Child(canvas, "Toggle");
            Label(toggleObject, "Label", "Use SoftMask");
            Toggle toggle = toggleObject.AddComponent<Toggle>();
            toggle.isOn = true;
            toggle.onValueChanged.AddListener(toggler.Toggle);

            // The sample chooser lists this scene.
            SoftMaskSampleChooser chooser = Child(canvas, "SampleChooser").AddComponent<SoftMaskSampleChooser>();
            chooser.dropdown = Child(chooser.gameObject, "Dropdown").AddComponent<Dropdown>();
            chooser.dropdown.options.Add(new Dropdown.OptionData("SoftMask"));

            root.SetActive(true);
        }

        static SoftMasking.Samples.Item ItemPrefab(GameObject parent)
        {
            GameObject go = Child(parent, "Item");
            SoftMasking.Samples.Item item = go.AddComponent<SoftMasking.Samples.Item>(); // not the game's Item
            item.image = Child(go, "Image").AddComponent<Image>();
            item.title = Label(go, "Title", "");
            item.description = Label(go, "Description", "");
            item.healthBar = Child(go, "HealthBar").GetComponent<RectTransform>();
            item.damageBar = Child(go, "DamageBar").GetComponent<RectTransform>();
            return item;
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static Text Label(GameObject parent, string name, string text)
        {
            Text label = Child(parent, name).AddComponent<Text>();
            label.text = text;
            return label;
        }
    }
}
