using System.Collections.Generic;
using UnityEngine;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.MagicOp;
using GameLogic.Fight.Sufferer;

/// <summary>
/// Receives the key-frame events of a model's animations. A magic key runs the magic operations
/// configured for role + clip + key; the effect and audio keys play their effect or sound. Each
/// kind can be switched off on a model, as the hero detail window does for its display model.
/// </summary>
public class SCR_MagicEffect : MonoBehaviour
{
    public delegate void AddEffectCallBackDelegate();

    /// <summary>
    /// Role name the key frames are configured under; copied with the prefab.
    /// </summary>
    public string _sRoleName = "";

    //关键帧事件缓存 key = 角色名 + 动作名 + 关键帧名
    private static Dictionary<string, CSMagicEffect> ms_dicMagicEffect = new Dictionary<string, CSMagicEffect>();

    private bool m_bIsOpenMagicEffect = true;
    private bool m_bIsOpenSqlEffect = true;
    private bool m_bIsOpenAudio = true;

    /// <summary>
    /// Readies a loaded prefab: its key frames are looked up under the prefab name. The callback
    /// tells the loader this prefab is done.
    /// </summary>
    public static void AddMagicEffect(GameObject obj, string sPrefabName, AddEffectCallBackDelegate callBack)
    {
        SCR_MagicEffect scr = obj.GetComponent<SCR_MagicEffect>();
        if (scr != null)
        {
            scr._sRoleName = sPrefabName;
        }
        if (callBack != null)
        {
            callBack();
        }
    }

    /// <summary>
    /// 关键帧事件：执行魔法操作
    /// </summary>
    public void MagicEffect(string sKeysName)
    {
        if (!m_bIsOpenMagicEffect)
        {
            return;
        }
        string sKey = _sRoleName + GetPlayingClipName() + sKeysName;
        CSMagicEffect magicEffect;
        if (!ms_dicMagicEffect.TryGetValue(sKey, out magicEffect))
        {
            magicEffect = new CSMagicEffect(_sRoleName, GetPlayingClipName(), sKeysName);
            ms_dicMagicEffect[sKey] = magicEffect;
        }
        for (int i = 0; i < magicEffect.m_MOPList.Count; i++)
        {
            magicEffect.m_MOPList[i].Do(gameObject);
        }
    }

    /// <summary>
    /// 关键帧事件：播放特效，参数为SCR_AniFxData
    /// </summary>
    public void SqlEffect(Object objAniFxData)
    {
        if (!m_bIsOpenSqlEffect)
        {
            return;
        }
        new CSPlaySqlEffectOP().Do(GetSufferer(), objAniFxData);
    }

    /// <summary>
    /// 关键帧事件：播放音效
    /// </summary>
    public void AudioEffect(string sAudioName)
    {
        if (!m_bIsOpenAudio)
        {
            return;
        }
        new CSPlayAudioOP().Do(sAudioName, GetPlayingClipLength());
    }

    private CSBaseSufferer GetSufferer()
    {
        SCR_Character scrCharacter = GetComponentInParent<SCR_Character>();
        if (scrCharacter != null)
        {
            return scrCharacter.f_character;
        }
        SCR_Fort scrFort = GetComponentInParent<SCR_Fort>();
        return scrFort != null ? scrFort.fort : null;
    }

    private string GetPlayingClipName()
    {
        Animation ani = GetComponent<Animation>();
        if (ani != null)
        {
            foreach (AnimationState state in ani)
            {
                if (ani.IsPlaying(state.name))
                {
                    // Clips are named "prefab@Action"; the key uses the action part.
                    int nIndex = state.name.IndexOf("@");
                    return state.name.Substring(nIndex + 1);
                }
            }
        }
        return "";
    }

    private float GetPlayingClipLength()
    {
        Animation ani = GetComponent<Animation>();
        if (ani != null)
        {
            foreach (AnimationState state in ani)
            {
                if (ani.IsPlaying(state.name))
                {
                    return state.length;
                }
            }
        }
        return 0f;
    }

    public bool f_bIsOpenMagicEffect
    {
        get { return m_bIsOpenMagicEffect; }
        set { m_bIsOpenMagicEffect = value; }
    }

    public bool f_bIsOpenSqlEffect
    {
        get { return m_bIsOpenSqlEffect; }
        set { m_bIsOpenSqlEffect = value; }
    }

    public bool f_bIsOpenAudio
    {
        get { return m_bIsOpenAudio; }
        set { m_bIsOpenAudio = value; }
    }
}
