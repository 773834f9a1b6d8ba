// Stand-in for Unity's AudioSource: plays nothing, but remembers what it was asked to play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        // The clip last played, for the tests.
        public AudioClip lastClip { get; private set; }

        // Like Unity, a disabled or inactive source plays nothing.
        bool CanPlay { get { return enabled && gameObject.activeInHierarchy; } }

        public void Play()
        {
            if (CanPlay)
            {
                isPlaying = true;
                lastClip = clip;
            }
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (CanPlay)
            {
                lastClip = clip;
            }
        }
    }
}
