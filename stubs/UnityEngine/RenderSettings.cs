// Stand-in for Unity's RenderSettings: the scene's fog colour.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color fogColor { get; set; } = Color.gray;
    }
}
