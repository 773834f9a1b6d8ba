// Stand-in for Unity's Camera: renders nothing; keeps its view settings.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        // Width over height of the screen.
        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }
}
