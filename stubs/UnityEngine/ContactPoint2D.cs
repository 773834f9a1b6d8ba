// Stand-in for Unity's ContactPoint2D: one contact of a 2D collision.
namespace UnityEngine
{
    public struct ContactPoint2D
    {
        public Vector2 point { get; set; }
    }
}
