/*
 * Switches the hero between manual and automatic fighting by playing the "Change" animation
 * forward or backward over two buttons. Awake stores the static instance, caches the animation and
 * its clip length, shows only the manual button and deactivates the object. Start wires the click
 * handlers, so they are only connected once the object is first activated. Clicks are ignored
 * while the superman is debuffed; otherwise the handler runs through Invoke and acts only if the
 * player's hero exists and is alive.
 */
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Attacker;
using GameLogic.SuperMan;
using GameLogic.Framework;
using GameLogic.Guide;
using UnityEngine;

/// <summary>
/// 处理英雄状态转换
/// </summary>
public class SCR_HeroChangeFight : MonoBehaviour
{

    public GameObject _goHandFight;   //   手动按钮
    public GameObject _goAutoFight;   //   自动按钮

    private static SCR_HeroChangeFight ms_instance;

    // Use this for initialization
    void Awake()
    {
        ms_instance = this;
        m_bInitAutoFight = false;
        m_AutoAni = GetComponent<Animation>();
        // The clip length is kept so that reverse playback can start from the last frame.
        m_fClipLength = m_AutoAni["Change"].clip.length;
        
        SetChangeBtnState();
        gameObject.SetActive(false);
    }

    void Start()
    {
        UIEventListener.Get(_goHandFight).onClick = HandFight;
        UIEventListener.Get(_goAutoFight).onClick = AutoFight;
    }


    /// <summary>
    /// 重置主动按钮
    /// </summary>
    public void ResetChangeFightBtn()
    {
        PlayHeroChangeBtnAni(false);
        // Invoke finds the method by name, so renaming InitAutoFight would break this call without
        // any error.
        Invoke("InitAutoFight", 1.0f);
    }

    private void InitAutoFight()
    {
    }

    public void ControlHeroFightBtn(bool bEnable)
    {
        // Turning off the colliders blocks clicks on both buttons but leaves them visible.
        _goHandFight.GetComponent<BoxCollider>().enabled = bEnable;
        _goAutoFight.GetComponent<BoxCollider>().enabled = bEnable;
    }

    /// <summary>
    /// 设置切换按钮状态
    /// </summary>
    private void SetChangeBtnState()
    {
        _goHandFight.SetActive(true);
        _goAutoFight.SetActive(false);
    }

    private void HandFight(GameObject go = null)
    {
        if (CSSuperMan.ms_Instance.f_bIsDebuff)
        {
            return;
        }
        // Invoke with a 0 delay runs the handling later instead of inside the UI click callback.
        Invoke("HandFightClick", 0);
    }

    private void HandFightClick()
    {
        // Auto guide and guide marks are cleared before the hero check, so this happens even when
        // the hero is dead.
        CSCommunication._isAutoGuide = false;
        SCR_GuideMgr.DestroyGuideMark();

        CSBaseAttacker manPlayer = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan;
        if (manPlayer != null && !manPlayer.f_bIsDie)
        {
            I_Unity2Dll.PlaySound("点击界面正确响应");
            m_bInitAutoFight = true;
            PlayHeroChangeBtnAni(false);
        }
    }

    private void AutoFight(GameObject go)
    {
        if (CSSuperMan.ms_Instance.f_bIsDebuff)
        {
            return;
        }
        Invoke("AutoFightClick", 0);
    }

    private void AutoFightClick()
    {
        CSBaseAttacker manPlayer = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan;
        if (manPlayer != null && !manPlayer.f_bIsDie)
        {
            I_Unity2Dll.PlaySound("点击界面正确响应");
            m_bInitAutoFight = true;

            PlayHeroChangeBtnAni(true);
        }
    }

    /// <summary>
    /// 播放英雄切换按钮动画
    /// </summary>
    /// <param name="bIsHand"></param>
    public void PlayHeroChangeBtnAni(bool bIsHand)
    {
        if (bIsHand)
        {
            // Playing in reverse from the clip's end: true runs "Change" backward, false runs it
            // forward from 0.
            m_AutoAni["Change"].time = m_fClipLength;
            m_AutoAni["Change"].speed = -1f;
            m_AutoAni.Play("Change");
        }
        else
        {
            m_AutoAni["Change"].time = 0;
            m_AutoAni["Change"].speed = 1f;
            m_AutoAni.Play("Change");
        }
    }

    /// <summary>
    /// This returns the instance stored by the most recent Awake.
    /// </summary>
    public static SCR_HeroChangeFight f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    private Animation m_AutoAni;
    private float m_fClipLength;

    private bool m_bInitAutoFight; //  是否初始化自动普攻，做碰到变色guide时，刚跳到下一步但该animation未来得及初始化为false，因此做这条控制
}
