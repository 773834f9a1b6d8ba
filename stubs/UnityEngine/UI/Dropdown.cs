// Stand-in for Unity's UI Dropdown: a list of options; setting value to another option raises onValueChanged.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text { get; set; }

            public OptionData() { }

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options { get; set; } = new List<OptionData>();

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        int _value;

        // As in Unity, the value is kept within the options.
        public int value
        {
            get { return _value; }
            set
            {
                if (options.Count == 0)
                {
                    return;
                }
                value = Mathf.Clamp(value, 0, options.Count - 1);
                if (value != _value)
                {
                    _value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
