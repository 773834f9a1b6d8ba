// Stand-in for Unity's Input: the pointer position, which the host sets.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }
}
