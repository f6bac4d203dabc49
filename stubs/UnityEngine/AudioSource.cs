// Stands in for UnityEngine.AudioSource: plays a clip (silently: only its state is kept).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool m_bPlaying;

        public bool isPlaying { get { return m_bPlaying; } }

        public void Play() { m_bPlaying = clip != null; }
        public void Stop() { m_bPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
    }
}
