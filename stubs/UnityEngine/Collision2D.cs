// Stand-in for Unity's Collision2D: what a 2D collision message carries (the physics host or a test fills it).
namespace UnityEngine
{
    public class Collision2D
    {
        public ContactPoint2D[] contacts { get; set; } = new ContactPoint2D[0];
    }
}
