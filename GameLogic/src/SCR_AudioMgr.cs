/*
 * Registers itself as the game's IAudioMgr in Awake and plays each clip as a one-shot on the
 * AudioSource that RequireComponent ensures exists.
 */
using UnityEngine;
using GameLogic.Common.Audio;

[RequireComponent(typeof(AudioSource))]
class SCR_AudioMgr : MonoBehaviour, IAudioMgr
{
    void Awake()
    {
        CSAudioMgr.SetAduioMgr(this);
    }

    public void PlaySound(AudioClip sound)
    {
        audio.PlayOneShot(sound);
    }

    public void StopSound()
    {
        
    }
}
