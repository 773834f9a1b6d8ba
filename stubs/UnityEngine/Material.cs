// Stand-in for Unity's Material: a blank material asset with its texture offset.
namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }

        public Material() { }
    }
}
