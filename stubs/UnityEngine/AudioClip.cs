// Stand-in for UnityEngine.AudioClip (Unity engine): a sound asset with a name and a length; holds no samples.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] private float m_Length;

        private AudioClip()
        {
        }

        public float length
        {
            get { return m_Length; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Length = frequency > 0 ? lengthSamples / (float)frequency : 0f;
            return clip;
        }
    }
}
