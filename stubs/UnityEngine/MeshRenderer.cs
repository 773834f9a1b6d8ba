// Stand-in for Unity's MeshRenderer: holds the material it would draw with.
namespace UnityEngine
{
    public class MeshRenderer : Component
    {
        public Material sharedMaterial { get; set; }
    }
}
