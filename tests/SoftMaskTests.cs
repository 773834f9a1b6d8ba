/*
 * Checks the SoftMask sample scene components and the material replacer chain. Replacer is a stub
 * whose order can be set and which returns a fixed material, or null when none is given. Find uses
 * GameObject.Find, so it reaches only active objects.
 */
using SoftMasking;
using SoftMasking.Samples;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SoftMaskTests
{
    class Replacer : IMaterialReplacer
    {
        public int order { get; set; }
        public Material result;

        public Material Replace(Material material)
        {
            return result;
        }
    }

    static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void SoftMask_SamplesAnswerTheHost()
    {
        Player.Reset();
        // The scene has to be registered with the host SceneManager before it can be loaded by
        // name.
        SceneManager.Register("SoftMask", Host.SoftMaskScene.Load);
        SceneManager.LoadScene("SoftMask");
        Player.Frame();
        Assert.Equal(121.28f, Find<Camera>("Camera").fieldOfView, 2);

        ItemsGenerator generator = Find<ItemsGenerator>("ItemsGenerator");
        // Two calls leave five children, the fifth titled Item 05.
        generator.Generate();
        generator.Generate();
        Assert.Equal(5, generator.target.childCount);
        Assert.Equal("Item 05", generator.target.GetChild(4).GetComponent<SoftMasking.Samples.Item>().title.text);

        PointerEventData drag = new PointerEventData();
        drag.delta = new Vector2(10, 5);
        // Drag deltas add up on the anchored position: two drags of (10, 5) give (20, 10).
        Find<Draggable>("Panel").OnDrag(drag);
        Find<Draggable>("Panel").OnDrag(drag);
        Assert.Equal(new Vector2(20, 10), Find<RectTransform>("Panel").anchoredPosition);

        Tooltip tooltip = Find<Tooltip>("Tooltip");
        // With the mouse at (300, 400), the tooltip is placed at (310, 380) after one frame.
        Input.mousePosition = new Vector3(300, 400, 0);
        ((IPointerEnterHandler)tooltip).OnPointerEnter(drag);
        Player.Frame();
        Assert.Equal(new Vector2(310, 380), tooltip.tooltip.anchoredPosition);
        ((IPointerExitHandler)tooltip).OnPointerExit(drag);
        Assert.False(tooltip.tooltip.gameObject.activeSelf);

        // Turning the toggle off hands masking to the standard Mask and Image; choosing sample 0
        // turns the soft mask back on and empties Items.
        Find<Toggle>("Toggle").isOn = false;
        Assert.False(Find<SoftMask>("Viewport").enabled);
        Assert.True(Find<Mask>("Viewport").enabled);
        Assert.True(Find<Image>("Viewport").enabled);

        Find<SoftMaskSampleChooser>("SampleChooser").Choose(0);
        Player.Frame();
        Assert.True(Find<SoftMask>("Viewport").enabled);
        Assert.Equal(0, Find<Transform>("Items").childCount);
    }

    [Fact]
    public void ReplacerChain_PicksTheFirstReplacementByOrder()
    {
        Material early = new Material(), late = new Material();
        Replacer[] replacers = { new Replacer { order = 5, result = late }, new Replacer { order = 1 }, new Replacer { order = 3, result = early } };
        // The chain's order is the lowest order present, here 1 from the orders 5, 1, 3 and
        // default 4. Replace tries the replacers from low to high: order 1 gives null, so order 3
        // answers with early before the default at 4 is reached.
        MaterialReplacerChain chain = new MaterialReplacerChain(replacers, new Replacer { order = 4, result = late });
        Assert.Equal(1, chain.order);
        Assert.Same(early, chain.Replace(new Material()));

        chain = new MaterialReplacerChain(new[] { new Replacer { order = 2 } }, new Replacer { order = -1, result = late });
        // The default joins the ordering: at -1 it runs first and answers with late.
        Assert.Equal(-1, chain.order);
        Assert.Same(late, chain.Replace(null));
        // With no replacers and a default that gives null, the chain gives null.
        Assert.Null(new MaterialReplacerChain(new Replacer[0], new Replacer()).Replace(early));
    }
}
