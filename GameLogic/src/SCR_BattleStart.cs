/*
 * Plays the battle-start banner once, stepping its animation by real time so it runs whatever the
 * time scale. The start sound plays once after a configured delay. When the clip ends, the banner
 * hides its pre-start object and destroys itself; for PVP it also clears the start flag and
 * resumes the clock through SCR_BattleDuration.StopPVPRest.
 */
using UnityEngine;

public class SCR_BattleStart : MonoBehaviour {
    private Animation   m_aniBattleStart;

    private float       m_fStartTime;
    private float       m_fTimeCount;
    private float m_fPlayTime;
    private bool        m_bShowTips;
    private bool        m_bPlayStartSound;

    private bool m_bIsPVP;
    public bool f_bIsPVP
    {
        set
        {
            m_bIsPVP = value;
        }
    }

    // Use this for initialization
    void Awake()
    {
        m_aniBattleStart = GetComponent<Animation>();
        m_aniBattleStart.Play("NGUI_BattleStart");

        m_fPlayTime = m_aniBattleStart["NGUI_BattleStart"].clip.length;
        m_aniBattleStart["NGUI_BattleStart"].enabled = true;

        m_fStartTime = Time.realtimeSinceStartup;
        m_bShowTips = true;

        m_fPlaySoundTime = GameLogic.Framework.I_Unity2Dll.RetBattleValueCfgFloatNum("战斗开始音效播放时间");
    }

    private float m_fPlaySoundTime = 0f;
    // Update is called once per frame
    void Update()
    {
        if (m_bShowTips)
        {
            m_fTimeCount = Time.realtimeSinceStartup - m_fStartTime;
            // Sets the clip time from real elapsed seconds and samples it by hand, instead of
            // letting the animation advance on scaled time.
            m_aniBattleStart["NGUI_BattleStart"].time = m_fTimeCount;
            m_aniBattleStart.Sample();

            if (m_fTimeCount > m_fPlaySoundTime && !m_bPlayStartSound)
            {
                m_bPlayStartSound = true;
                GameLogic.Framework.I_Unity2Dll.PlaySound("战斗开始");
            }

            if(m_fTimeCount > m_fPlayTime)
            {
                m_bShowTips = false;
                m_aniBattleStart["NGUI_BattleStart"].enabled = false;
                SCR_Demo2SceneObj.f_instance._scrBattleStartPre.DoHide(m_bIsPVP);
                // Destroy takes effect at the end of the frame, so the PVP steps below still run;
                // f_bIsPVP must be set before this point.
                Destroy(gameObject);

                if (m_bIsPVP) 
                {
                    GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_bPVPStartPre = false;
                    SCR_BattleDuration.f_instance.StopPVPRest();
                }
            }
        }
    }
}
