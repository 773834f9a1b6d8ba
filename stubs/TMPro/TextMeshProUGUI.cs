// Stand-in for TextMeshPro's UI label: a Graphic with text and an alpha that is its colour's alpha.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public float alpha
        {
            get { return color.a; }
            set { UnityEngine.Color c = color; c.a = value; color = c; }
        }
    }
}
