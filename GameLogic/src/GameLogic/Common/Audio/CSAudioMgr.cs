using UnityEngine;
using GameLogic.Load;

namespace GameLogic.Common.Audio
{
    /// <summary>
    /// Plays named sounds from Resources/Music through the registered IAudioMgr. Sounds asked for
    /// before one is registered are dropped.
    /// </summary>
    public class CSAudioMgr
    {
        private static IAudioMgr ms_audioMgr;

        public static void SetAduioMgr(IAudioMgr audioMgr)
        {
            ms_audioMgr = audioMgr;
        }

        public static void PlaySound(string sName)
        {
            SCR_ResourcesLoad.ResourcesLoad(OnSoundLoaded, "Music/" + sName, typeof(AudioClip));
        }

        /// <summary>
        /// A model's sound stops the one playing before it.
        /// </summary>
        public static void PlayShowModelSound(string sName)
        {
            if (ms_audioMgr != null)
            {
                ms_audioMgr.StopSound();
            }
            PlaySound(sName);
        }

        public static void PlayUIBgSound(string sName)
        {
            if (SCR_UIBgAudioMgr.f_instance != null)
            {
                SCR_UIBgAudioMgr.f_instance.PlayBgSound(sName);
            }
        }

        public static void StopUIBgSound()
        {
            if (SCR_UIBgAudioMgr.f_instance != null)
            {
                SCR_UIBgAudioMgr.f_instance.StopBgSound();
            }
        }

        private static void OnSoundLoaded(Object obj)
        {
            AudioClip clip = obj as AudioClip;
            if (ms_audioMgr != null && clip != null)
            {
                ms_audioMgr.PlaySound(clip);
            }
        }
    }
}
