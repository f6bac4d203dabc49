/*
 * Counts the wave labels currently alive in a static counter so each new label tweens from and to
 * a lower position than the previous one; OnDestroy unregisters from CSShowWaveLabelMgr and
 * decrements the counter, never below zero.
 */
using UnityEngine;
using GameLogic.InitData;
public class SCR_WaveLabel : MonoBehaviour {
    private static int ms_uCurCount = 0;
    TweenPosition m_tweenPosition;
    void Awake()
    {
        ms_uCurCount++;
        m_tweenPosition = GetComponent<TweenPosition>();
    }
    public void InitPosition()
    {
        // The third live label gives iCount 2, tweening from y -200 to y 10; the cap of 10 limits
        // it to -1000 and -230.
        int iCount = Mathf.Min(ms_uCurCount - 1, 10);
        if (m_tweenPosition != null)
        {
            m_tweenPosition.from = new Vector3(0, -iCount * 100, 0);
            m_tweenPosition.to = new Vector3(0, 70 - iCount * 30, 0);
        }

    }

    void OnDestroy()
    {
        
            CSShowWaveLabelMgr.RemoveTo(gameObject);
            CSShowWaveLabelMgr.ReSetDepth();
            ms_uCurCount--;
            if (ms_uCurCount < 0)
            {
                ms_uCurCount = 0;
            }
        
    }

}
