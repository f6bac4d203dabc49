/*
 * Animates a highlight frame from its starting size and position toward a target rect in
 * m_uScaleCount - 1 steps, one per configured interval. It then holds for a pause, snaps back to
 * the start and repeats without end. SetWireFrame starts the loop and hands the target to
 * CSCommuicationPosMgr. The same step logic runs in Update only while Time.timeScale is 0 and in
 * FixedUpdate otherwise, since FixedUpdate is not called while paused; realtimeSinceStartup keeps
 * the timing independent of the time scale.
 */
using UnityEngine;
using GameLogic.Framework;

public class SCR_WireFrame : MonoBehaviour
{
    public UILabel _Tip;
    public Transform _Particle;

    private Vector3 m_vecInitPos;
    private Vector3 m_vecDeltaPos;

    private Vector3 m_vecInitScale;
    private Vector3 m_vecDeltaScale;
    private Vector3 m_vecTempScale;

    private UISprite m_spriteWire;

    private float m_fInitWidth;
    private float m_fInitHeight;

    private float m_fStartTime;
    private float m_fTimeCount;
    private float m_fPauseTime;
    private float m_fDeltaTime;

    private bool m_bWireScale;
    private bool m_bPause;

    private int m_uCount;
    private int m_uScaleCount;
    

    void Awake()
    {
        m_bWireScale = false;
        m_bPause = false;

        m_fDeltaTime = I_Unity2Dll.RetMainLineValueCfgFloatNum("线框缩放频率");

        m_fPauseTime = I_Unity2Dll.RetMainLineValueCfgFloatNum("线框停顿时间");

        m_uScaleCount = I_Unity2Dll.RetMainLineValueCfgNum("线框显示次数");

        // Captured once, and restored after every pause.
        m_vecInitPos = transform.localPosition;
        m_vecInitScale = Vector3.one;

        m_spriteWire = GetComponent<UISprite>();
    }

    public void SetWireFrame(Vector3 targetPos, float fWidth, float fHeight, float fInitWidth, float fInitHeight)
    {
        m_fInitWidth = fInitWidth;
        m_fInitHeight = fInitHeight;

        m_spriteWire.width = (int)m_fInitWidth;
        m_spriteWire.height = (int)m_fInitHeight;

        Vector3 vecTargetScale = new Vector3(fWidth / m_fInitWidth, fHeight / m_fInitHeight, 1.0f);

        // Example: initial 100x50, target 300x150 and a count of 5 give a scale step of 0.5, so
        // the widths go 150, 200, 250, 300.
        m_vecDeltaScale = (vecTargetScale - m_vecInitScale) / (float)(m_uScaleCount - 1);
        
        // Spread over the same steps, so the frame lands on targetPos with the last step.
        m_vecDeltaPos = (targetPos - m_vecInitPos) / (float)(m_uScaleCount - 1);

        m_bWireScale = true;

        m_fStartTime = Time.realtimeSinceStartup;

        // Counting from 1 makes the first step apply one delta over the initial size.
        m_uCount = 1;


        CSCommuicationPosMgr.SetWireFrame(this,targetPos, fWidth, fHeight);
    }

    void Update()
    {
       
        if (Time.timeScale != 0)
        {
            return;
        }

        if (m_bWireScale)
        {
            m_fTimeCount = Time.realtimeSinceStartup - m_fStartTime;

            if (m_fTimeCount >= m_fDeltaTime)
            {
                m_fTimeCount = 0.0f;

                m_vecTempScale = m_vecInitScale + m_vecDeltaScale * m_uCount;

                m_spriteWire.width = (int)(m_vecTempScale.x * m_fInitWidth);
                m_spriteWire.height = (int)(m_vecTempScale.y * m_fInitHeight);

                transform.localPosition += m_vecDeltaPos;

                m_uCount ++;
                m_fStartTime = Time.realtimeSinceStartup;

                // Stops after m_uScaleCount - 1 steps, when the frame matches the target, and
                // starts the pause.
                if (m_uCount == m_uScaleCount)
                {
                    m_bWireScale = false;
                    m_bPause = true;
                }
            }
        }

        if (m_bPause)
        {
            m_fTimeCount = Time.realtimeSinceStartup - m_fStartTime;

            if (m_fTimeCount >= m_fPauseTime)
            {
                // Returns to the starting rect and restarts the steps from the first.
                transform.localPosition = m_vecInitPos;
                m_spriteWire.width = (int)m_fInitWidth;
                m_spriteWire.height = (int)m_fInitHeight;

                m_bWireScale = true;
                m_bPause = false;
                m_uCount = 1;
                m_fStartTime = Time.realtimeSinceStartup;
            }
        }
    }

    void FixedUpdate()
    {
       
        // Paused time is handled by Update instead.
        if (Time.timeScale == 0)
        {
            return;
        }

        if (m_bWireScale)
        {
            m_fTimeCount = Time.realtimeSinceStartup - m_fStartTime;

            if (m_fTimeCount >= m_fDeltaTime)
            {
                m_fTimeCount = 0.0f;

                m_vecTempScale = m_vecInitScale + m_vecDeltaScale * m_uCount;

                m_spriteWire.width = (int)(m_vecTempScale.x * m_fInitWidth);
                m_spriteWire.height = (int)(m_vecTempScale.y * m_fInitHeight);

                transform.localPosition += m_vecDeltaPos;

                m_uCount ++;
                m_fStartTime = Time.realtimeSinceStartup;

                if (m_uCount == m_uScaleCount)
                {
                    m_bWireScale = false;
                    m_bPause = true;
                }
            }
        }

        if (m_bPause)
        {
            m_fTimeCount = Time.realtimeSinceStartup - m_fStartTime;

            if (m_fTimeCount >= m_fPauseTime)
            {
                transform.localPosition = m_vecInitPos;
                m_spriteWire.width = (int)m_fInitWidth;
                m_spriteWire.height = (int)m_fInitHeight;

                m_bWireScale = true;
                m_bPause = false;
                m_uCount = 1;
                m_fStartTime = Time.realtimeSinceStartup;
            }
        }
    }

    void OnDestroy()
    {
        CSCommuicationPosMgr.SetNull();
    }
}
