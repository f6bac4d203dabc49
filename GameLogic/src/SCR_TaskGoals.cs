/*
 * Shows the task goal panel and holds it for 2 seconds or until it is clicked. It then moves and
 * shrinks the panel over 0.5 seconds to a fixed corner position. After arriving, a countdown runs
 * before it shows the battle start tips and clears all arms-button cooldowns on the
 * ArmsBtnMgr-tagged object. The phases are tracked by m_bStop, m_bFly and m_bStart, entered in
 * that order.
 */
using UnityEngine;
using GameLogic.Config.ExposeToUnity;
using GameLogic.Framework;

public class SCR_TaskGoals : MonoBehaviour
{
    public UILabel _labelDesc;
    public UILabel _labelGoal;

    private Vector3 m_vecDeltaPos;
    private Vector3 m_vecBeginPos;
    private Vector3 m_vecEndPos;

    private float m_fDeltaScale;
    private float m_fEndScale;
    private float m_fMoveTime;
    private float m_fStopTime;
    private float m_fStartTime;
    private float m_fTimeCount;

    private bool m_bFly;
    private bool m_bStop;
    private bool m_bStart;
    private float m_fTimer;

    private SCR_ArmsBtnCDMgr m_scrArmsBtnCDMgr;
    
    void Start()
    {
        m_bFly = false;
        m_bStop = false;
        m_bStart = false;

        m_fMoveTime = 0.5f;

        m_fStopTime = 2.0f;

        m_fTimer = I_Unity2Dll.RetMainLineValueCfgFloatNum("任务开始间隔时间");

        m_fEndScale = I_Unity2Dll.RetMainLineValueCfgFloatNum("任务目标缩放比例");

        _labelGoal.text = I_StaticTextCfg.GetStaticText(10007);
        _labelDesc.text = I_StaticTextCfg.GetStaticText(10008);

        m_vecBeginPos = transform.localPosition;
        m_vecEndPos = new Vector3(-250.0f, 290.0f, 0.0f);

        // A per-second velocity, so position is linear in elapsed time and reaches the end at
        // m_fMoveTime.
        m_vecDeltaPos = (m_vecEndPos - m_vecBeginPos) / m_fMoveTime;

        // Example: an end scale of 0.5 gives 1.0 per second, so scale is 0.75 at 0.25 s and 0.5 at
        // 0.5 s.
        m_fDeltaScale = (1 - m_fEndScale) / m_fMoveTime;

        UIEventListener.Get(gameObject).onClick = ClickFunc;

        m_bStop = true;

        m_fStartTime = Time.realtimeSinceStartup;

        m_scrArmsBtnCDMgr = GameObject.FindGameObjectWithTag("ArmsBtnMgr").GetComponent<SCR_ArmsBtnCDMgr>();
    }

    void ClickFunc(GameObject go)
    {
        // Clicking only cuts the hold short; it does nothing once the panel has started moving.
        if (m_bStop)
        {
            Fly();
        }
    }

   
	void Update ()
    {
        if (m_bStop)
        {
            m_fTimeCount = Time.realtimeSinceStartup - m_fStartTime;

            if (m_fTimeCount > m_fStopTime)
            {
                Fly();
            }
        }

        if (m_bFly)
        {
            m_fTimeCount = Time.realtimeSinceStartup - m_fStartTime;

            transform.localPosition = m_vecBeginPos + m_vecDeltaPos * m_fTimeCount;
            transform.localScale = Vector3.one * (1.0f - m_fDeltaScale * m_fTimeCount);

            if (m_fTimeCount >= m_fMoveTime)
            {
                FlyEnd();
            }
        }

        if (m_bStart)
        {
            // Counts frames, not seconds: a timer of 1.0 fires after 50 frames whatever the frame
            // rate.
            m_fTimer -= 0.02f;

            if (m_fTimer <= 0.0f)
            {
                // Reloaded so the countdown is ready again.
                m_fTimer = I_Unity2Dll.RetMainLineValueCfgFloatNum("任务开始间隔时间");

                m_bStart = false;

                I_Unity2Dll.ShowBattleStartTips();
                m_scrArmsBtnCDMgr.ClearAllCD();
            }
        }
	}

    void Fly()
    {
        m_bStop = false;
        m_bFly = true;
        m_fStartTime = Time.realtimeSinceStartup;
    }

    void FlyEnd()
    {
        m_bFly = false;
        // Snaps to the exact end, because the last frame's elapsed time can overshoot m_fMoveTime.
        transform.localPosition = m_vecEndPos;

        transform.localScale = Vector3.one * m_fEndScale;
        m_bStart = true;
    }
}
