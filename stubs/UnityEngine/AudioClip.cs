// Stand-in for Unity's AudioClip: a blank sound asset.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }
    }
}
