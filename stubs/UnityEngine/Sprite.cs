// Stand-in for Unity's Sprite: a blank image asset.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
    }
}
