using UnityEngine;
using GameLogic.Fight.MagicOp;

/// <summary>
/// Sits on a pooled key-frame sound object and frees the sound's playing slot when the object is
/// despawned.
/// </summary>
internal class SCR_AudioOpObj : MonoBehaviour
{
    private string m_sAudioName;

    public void Init(string sAudioName)
    {
        m_sAudioName = sAudioName;
    }

    /// <summary>
    /// Despawn callback: go is this object.
    /// </summary>
    public void RevPlayingAudio(GameObject go)
    {
        CSPlayAudioOP.RevPlayingAudio(m_sAudioName, go);
    }
}
