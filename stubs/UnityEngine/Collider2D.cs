// Stand-in for Unity's Collider2D: no physics runs here; it keeps its enabled state and offset.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }
}
