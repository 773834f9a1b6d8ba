// Stand-in for Unity's Mesh: a blank mesh asset.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Mesh() { }
    }
}
