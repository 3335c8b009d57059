// Stand-in for UnityEngine.AudioSource (Unity's engine is not available here): plays nothing; keeps
// whether it plays, how often Play was called, its clip and volume.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying { get; private set; }
        public int PlayCount { get; private set; }

        public void Play()
        {
            isPlaying = true;
            PlayCount++;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
