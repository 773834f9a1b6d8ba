// Stand-in for Unity's ParticleSystem: emits nothing, keeps its play state and settings.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool loop { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
