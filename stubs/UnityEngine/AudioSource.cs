// Stand-in for UnityEngine.AudioSource (Unity engine): plays nothing (no audio device) but keeps the clip it was last asked to play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            this.clip = clip;
        }
    }
}
