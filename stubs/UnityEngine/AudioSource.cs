// Stands in for UnityEngine.AudioSource: plays a clip (silently: its state is kept, and the host hears its name).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool m_bPlaying;

        public bool isPlaying { get { return m_bPlaying; } }

        public void Play()
        {
            m_bPlaying = clip != null;
            if (clip != null) UnityHost.ms_lstSounds.Add(clip.name);
        }

        public void Stop() { m_bPlaying = false; }

        public void PlayOneShot(AudioClip c)
        {
            if (c != null) UnityHost.ms_lstSounds.Add(c.name);
        }
    }
}
