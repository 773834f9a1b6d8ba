// Stand-in for Unity's Resources: there is nothing to unload.
namespace UnityEngine
{
    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }
}
