/*
 * Unity component that adds one looping AudioSource at volume 0.15 in Awake and exposes itself
 * through f_instance. PlayBgSound asks SCR_ResourcesLoad for "Music/"+sName and stops the old clip
 * only inside the callback, so the old track keeps playing until the load answers. A result that
 * isn't an AudioClip leaves the source silent.
 */
using UnityEngine;
using GameLogic.Load;

namespace GameLogic.Common
{
    /// <summary>
    /// Loops one background track for a UI screen (salvage, swimming race) until it is stopped or
    /// another track replaces it.
    /// </summary>
    public class SCR_UIBgAudioMgr : MonoBehaviour
    {
        private static SCR_UIBgAudioMgr ms_instance;
        private AudioSource m_source;

        void Awake()
        {
            ms_instance = this;
            m_source = gameObject.AddComponent<AudioSource>();
            m_source.loop = true;
            m_source.volume = 0.15f;
        }

        public void PlayBgSound(string sName)
        {
            SCR_ResourcesLoad.ResourcesLoad(obj =>
            {
                m_source.Stop();
                m_source.clip = obj as AudioClip;
                if (m_source.clip != null)
                {
                    m_source.Play();
                }
            }, "Music/" + sName, typeof(AudioClip));
        }

        public void StopBgSound()
        {
            m_source.Stop();
        }

        void OnDestroy()
        {
            // Cleared only while it still points at this object, so a newer component's Awake is
            // not undone.
            if (ms_instance == this)
            {
                ms_instance = null;
            }
        }

        public static SCR_UIBgAudioMgr f_instance
        {
            get { return ms_instance; }
        }
    }
}
