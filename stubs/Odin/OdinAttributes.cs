// Stand-in for Odin Inspector's editor attributes: they only describe inspector drawing, so they hold their arguments and do nothing.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// Odin's TitleAlignments also has Split, which this stub lacks.
    /// </summary>
    public enum TitleAlignments { Left, Centered, Right }

    /// <summary>
    /// Odin's ButtonSizes also has Gigantic and gives each size a pixel height; here they are only
    /// 0, 1 and 2.
    /// </summary>
    public enum ButtonSizes { Small, Medium, Large }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TitleAttribute : Attribute
    {
        public readonly string Title, Subtitle;
        public readonly TitleAlignments TitleAlignment;
        public readonly bool HorizontalLine, Bold;

        public TitleAttribute(string title, string subtitle = null, TitleAlignments titleAlignment = TitleAlignments.Left,
            bool horizontalLine = true, bool bold = true)
        {
            Title = title;
            Subtitle = subtitle;
            TitleAlignment = titleAlignment;
            HorizontalLine = horizontalLine;
            Bold = bold;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ReadOnlyAttribute : Attribute { }

    // Marks a method the inspector shows as a button; the host's `tap` may call such methods.
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public readonly string Name;
        public readonly ButtonSizes Size;

        public ButtonAttribute() { }

        public ButtonAttribute(string name, ButtonSizes size)
        {
            Name = name;
            Size = size;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class FoldoutGroupAttribute : Attribute
    {
        public readonly string GroupName;
        public FoldoutGroupAttribute(string groupName) { GroupName = groupName; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class MinValueAttribute : Attribute
    {
        public readonly double MinValue;
        public MinValueAttribute(double minValue) { MinValue = minValue; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class MaxValueAttribute : Attribute
    {
        public readonly double MaxValue;
        public MaxValueAttribute(double maxValue) { MaxValue = maxValue; }
    }
}
