using UnityEngine;

namespace GameLogic.Common.Audio
{
    /// <summary>
    /// The scene object that plays the sounds CSAudioMgr loads.
    /// </summary>
    public interface IAudioMgr
    {
        void PlaySound(AudioClip sound);

        void StopSound();
    }
}
