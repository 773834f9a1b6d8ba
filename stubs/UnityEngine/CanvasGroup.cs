// Stand-in for Unity's CanvasGroup: the alpha and interactable setting of a group of UI elements.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}
