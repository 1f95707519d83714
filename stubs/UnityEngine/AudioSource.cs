// Stand-in for UnityEngine.AudioSource (Unity engine): plays nothing (no audio device) but keeps the clip it was last asked to play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        private bool m_Playing;
        private double m_PlayingUntil;

        public bool isPlaying
        {
            get { return m_Playing && (loop || Engine.now < m_PlayingUntil); }
        }

        public void Play()
        {
            PlayDelayed(0);
        }

        public void PlayDelayed(float delay)
        {
            m_Playing = !(clip is null);
            m_PlayingUntil = Engine.now + delay + (clip is null ? 0 : clip.length);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            this.clip = clip;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
