/*
 * Runs the cooldowns of every SCR_ArmsBtnCD registered for one side, player or enemy. Cooldowns
 * are added in order through the write-only f_ArmsBtnCD setter. ClearCD uses a cooldown's list
 * index to reach the button at the same index in SCR_ArmsBtnMgr's list, so the two lists must line
 * up. Awake subscribes to the static clear and berserk events, and OnDestroy removes the same
 * handlers. Each frame Update lowers the fill of every showing cooldown and, once it reaches zero,
 * ClearCD makes the button ready and resets the overlay.
 */
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.UI.Demo2Scene.Guide;
using UnityEngine;

public class SCR_ArmsBtnCDMgr : MonoBehaviour
{
    #region Public fields

    /// <summary>
    /// Each Start writes into the slot for its side, so the last manager started per side wins.
    /// </summary>
    public static SCR_ArmsBtnCDMgr _PlayerInstance;
    public static SCR_ArmsBtnCDMgr _EnemyInstance;

    /// <summary>
    /// 因防止敌人可以通过CD逻辑加载出兵对象，故增加敌我属性
    /// </summary>
    public bool _bIsPlayer;
    #endregion

    #region Private fields

    private SCR_ArmsBtnMgr m_scrArmsBtnMgr;
    private SCR_BerserkBuff m_scrBerserkBuff;

    private List<SCR_ArmsBtn> m_lstArmsBtn = new List<SCR_ArmsBtn>();
    private List<SCR_ArmsBtnCD> m_lstArmsBtnCD = new List<SCR_ArmsBtnCD>();

    /// <summary>
    /// -1 marks the berserk factor as not yet loaded; it is read once, on the first berserk start.
    /// </summary>
    private float m_fBerserkCDFactor = -1f;

    private string m_sFieldType;
    #endregion


    // Use this for initialization
    void Awake()
    {
        SCR_Dll2Unity.ClearAllCDEvent += ClearAllCD;
        // A soldier-CD clear also clears every cooldown, not just one.
        SCR_Dll2Unity.ClearSoldierCDEvent += ClearAllCD;

        SCR_Dll2Unity.BerserkBuffBeginEvent += BerserkBuffBegin;
        SCR_Dll2Unity.BerserkBuffEndEvent += BerserkBuffEnd;
    }

    void Start()
    {
        if (_bIsPlayer)
        {
            _PlayerInstance = this;
        }
        else
        {
            _EnemyInstance = this;
        }

        m_sFieldType = GameLogic.Scene.CSSceneMgr.f_sCurFieldId;

        m_scrArmsBtnMgr = GetComponent<SCR_ArmsBtnMgr>();
        // This shares the button list object of SCR_ArmsBtnMgr instead of holding a separate list.
        m_lstArmsBtn = GetComponent<SCR_ArmsBtnMgr>().f_lstArmsBtn;

        m_scrBerserkBuff = GetComponent<SCR_BerserkBuff>();


    }

    public void BerserkBuffBegin()
    {
        if (m_fBerserkCDFactor < 0)
        {
            m_fBerserkCDFactor = I_Unity2Dll.RetBuffCfgFloatValue("狂暴");
        }

        m_scrBerserkBuff.DoBuffEffect();
        for (int i = 0; i < m_lstArmsBtnCD.Count; i++)
        {
            // The factor is set on every cooldown, whether it is running or idle.
            m_lstArmsBtnCD[i].f_fCDFactor = m_fBerserkCDFactor;
        }
    }

    public void BerserkBuffEnd()
    {
        m_scrBerserkBuff.StopBuffEffect();
        for (int i = 0; i < m_lstArmsBtnCD.Count; i++)
        {
            m_lstArmsBtnCD[i].f_fCDFactor = 1f;
        }
    }

    public void AutoFightBegin()
    {
        for (int i = 0; i < m_lstArmsBtnCD.Count; i++)
        {
            // Only running cooldowns report their time left in milliseconds: an 8 s cooldown at
            // fill 0.25 sends 2000.
            if (m_lstArmsBtnCD[i].f_fCDFillAmount != 1f)
            {
                GameLogic.Framework.I_Unity2Dll.AutoFightBegin(m_lstArmsBtnCD[i].f_sCDName, (int)(m_lstArmsBtnCD[i].f_fCDTime * m_lstArmsBtnCD[i].f_fCDFillAmount * 1000f));
            }
        }
    }

    private void Update()
    {
        for (int i = 0; i < m_lstArmsBtnCD.Count; i++)
        {
            if ((m_lstArmsBtnCD[i].f_bCDIsShow) && (m_lstArmsBtnCD[i].f_fCDFillAmount > 0))
            {
                // With the time scale at 0, deltaTime is 0, so half a fixed step is used to keep
                // cooldowns draining while paused.
                float t = Time.timeScale == 0 ? Time.fixedDeltaTime * 0.5f : Time.deltaTime;

                // While the player's battery is open and active, the step is 0 and every cooldown
                // freezes.
                if (GameLogic.Scene.BattleScene.CSBattleMgr.f_instance != null && GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_playerTeam != null && GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_playerTeam.GetBatteryIsOpen() && GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_playerTeam.GetBatteryState())
                {
                    t = 0f;
                }
                if (CSSceneMgr.f_bPVPRefreshStyle && CSPVPMgr.ms_bPVPStartPre)
                {
                    // During the PVP pre-start phase, cooldowns run ten times faster.
                    t = t*10;
                }
                if (SCR_GameMain.f_instance.f_bCheckTimeZero)
                {
                    // This return ends the whole loop for the frame, so later cooldowns are not
                    // drained either.
                    return;
                }
                // The fill drops by 1 / time / factor per second. With time 5, factor 1 and t
                // 0.02, it drops 0.004 per frame and empties in 5 s; factor 0.5 empties it in 2.5
                // s. A zero time makes the step non-finite, so the check below clears the cooldown
                // at once.
                m_lstArmsBtnCD[i].f_fCDFillAmount -= (1f / (m_lstArmsBtnCD[i].f_fCDTime) / m_lstArmsBtnCD[i].f_fCDFactor) * t;

                // The negated test also catches a fill that is NaN or has gone below zero.
                if (!(m_lstArmsBtnCD[i].f_fCDFillAmount > 0))
                {
                    ClearCD(i);
                }
            }
        }
    }

    public void ClearAllCD()
    {
        for (int i = 0; i < m_lstArmsBtnCD.Count; i++)
        {
            ClearCD(i);
        }
    }

    /// <summary>
    /// 清理冷却
    /// </summary>
    private void ClearCD(int uIndex)
    {
        
        m_lstArmsBtnCD[uIndex].f_goCDObj.SetActive(false);
        // The icon turns colored only when the current magic covers this soldier's cost; otherwise
        // it stays grey even though the cooldown has ended.
        if (m_scrArmsBtnMgr.f_uCurMagic >= m_lstArmsBtn[uIndex].f_uMagicConsume)
        {
            m_lstArmsBtnCD[uIndex]._scrArmsBtn._goArmsIcon.SetActive(true);

            switch (SCR_GuideMgr.m_sCurGuide)
            {
                case "Woodcutting1战斗":
                case "普通1_1战斗":
                case "普通1_2战斗":
                    // In these guide battles, a ready button also gets the waiting wireframe hint.
                    CreateWireFrameClearCD(uIndex, 3);
                    break;
            }
            m_lstArmsBtnCD[uIndex]._scrArmsBtn._goArmsIconGrey.SetActive(false);
        }
        
        m_lstArmsBtn[uIndex].WarmClick("cd");
        m_lstArmsBtn[uIndex].f_bIsEnable = true;
        // The fill goes back to full for the next use, and clearing the flag stops Update from
        // draining it.
        m_lstArmsBtnCD[uIndex].f_fCDFillAmount = 1;
        m_lstArmsBtnCD[uIndex].f_bCDIsShow = false;
    }

    public void CreateWireFrameClearCD(int uIndex, float fTime)
    {
        // The wait time is read from the battle value config, not taken from fTime.
        float t = CSBattleValueCfg.GetData("指引出兵时间").f_fNum;
        CSSoldierClickGuide.ArmsBtnCreateWireFrameWaiting(uIndex, t);
    }

    public void RestSetArmCD(bool bIsRest)
    {
        for (int i = 0; i < m_lstArmsBtnCD.Count; i++)
        {
            if (bIsRest)
            {
                // Each assignment goes through the setter, which also refreshes the button's blood
                // display. Restoring puts back the preset that Start saved after PVP scaling.
                m_lstArmsBtnCD[i].f_fCDTime = 0;
            }
            else
            {
                m_lstArmsBtnCD[i].f_fCDTime = m_lstArmsBtnCD[i].f_fPreCDTime;
            }
        }
    }


    #region Public methods
    public SCR_ArmsBtnCD f_ArmsBtnCD
    {
        set
        {
            // Each assignment appends, with no duplicate check; order decides which button index a
            // cooldown maps to.
            m_lstArmsBtnCD.Add(value); 
        }
    }

    public List<SCR_ArmsBtnCD> f_lstArmsBtnCD
    {
        get
        {
            return m_lstArmsBtnCD; 
        }
    }

    void OnDestroy()
    {
        // These removals match the Awake subscriptions, so the static events stop calling this
        // manager once it is destroyed.
        SCR_Dll2Unity.ClearAllCDEvent -= ClearAllCD;
        SCR_Dll2Unity.ClearSoldierCDEvent -= ClearAllCD;

        SCR_Dll2Unity.BerserkBuffBeginEvent -= BerserkBuffBegin;
        SCR_Dll2Unity.BerserkBuffEndEvent -= BerserkBuffEnd;
    }
    #endregion

}
