// Stand-in for Unity's UI InputField: its text is typed by the host; onEndEdit is raised by whoever ends the edit.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        public string text { get; set; } = "";

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        Graphic _placeholder;

        // The hint shown while the field is empty: a Text on a child "Placeholder" unless one was set.
        public Graphic placeholder
        {
            get
            {
                if (_placeholder == null)
                {
                    GameObject child = new GameObject("Placeholder");
                    child.transform.SetParent(transform, false);
                    _placeholder = child.AddComponent<Text>();
                }
                return _placeholder;
            }
            set { _placeholder = value; }
        }
    }
}
