/*
 * Sways one wave sprite back and forth along x. Each wave waits _uIndex × 1.5 s before it moves,
 * so waves with higher indexes start later. Speed is 40 units over 1.5 s, about 26.7 units a
 * second, and the wave swings between roughly 0 and 40.
 */
using UnityEngine;

/// <summary>
/// 结算条小浪的动画实现
/// </summary>
public class SCR_WaveMove : MonoBehaviour 
{
    /// <summary>
    /// 道具索引
    /// </summary>
    public int _uIndex;

    /// <summary>
    /// 浪跟随的间隔时间
    /// </summary>
    private float m_fFollowTime = 1.5f;
    
    /// <summary>
    /// 移动间隔
    /// </summary>
    private float m_fIntervalTime;

    /// <summary>
    /// 指定位移距离
    /// </summary>
    private float m_fMoveDistance = 40f;
    
    /// <summary>
    /// 固定消耗时间
    /// </summary>
    private float m_fConsumeTime = 1.5f;

    /// <summary>
    /// 移动速度
    /// </summary>
    private float m_fSpeed;
   
    /// <summary>
    /// 延时计算
    /// </summary>
    private float m_fFollowTimeCount;

    /// <summary>
    /// 移动间隔计算
    /// </summary>
    private float m_fIntervalTimeCount;

    /// <summary>
    /// 是否左移动
    /// </summary>
    private bool m_bDir;

    /// <summary>
    /// 首次参与移动
    /// </summary>
    private bool m_bIsFirst = true;

    void Start()
    {
        m_fSpeed = m_fMoveDistance / m_fConsumeTime;
    }

	void Update () 
    {
        m_fFollowTimeCount += Time.deltaTime;
        
        // The wait grows with the index: a wave with index 2 starts after 3 s.
        if (m_fFollowTimeCount >= _uIndex * m_fFollowTime)
        {
            // On its first run, a wave left of x = 40 moves right up to it; a wave starting at 40
            // or more skips this.
            if (this.gameObject.transform.localPosition.x - m_fMoveDistance < 0 && m_bIsFirst)
            {
                ToMove(true);
            }
            else
            {
                m_bIsFirst = false;
                m_fIntervalTimeCount += Time.deltaTime;
                // m_fIntervalTime has no initializer and is not assigned here, so it stays 0 and
                // this gate passes every frame.
                if (m_fIntervalTimeCount >= m_fIntervalTime)
                {
                    // From here on, m_bDir false means x falls toward 0 and true means x rises
                    // toward 40, so each leg covers about 40 units in about 1.5 s.
                    if (this.gameObject.transform.localPosition.x >= 0 && m_bDir == false)
                    {
                        ToMove(false);
                    }
                    else
                    {
                        if (m_bDir == false)
                        {
                            // The counter is reset only on the turn from falling to rising.
                            m_fIntervalTimeCount = 0;
                        }
                        m_bDir = true;
                        if (this.gameObject.transform.localPosition.x - m_fMoveDistance < 0 && m_bDir == true)
                        {
                            ToMove(true);
                        }
                        else
                        {
                            // Reaching 40 switches the wave back to falling.
                            m_bDir = false;
                            m_fIntervalTimeCount = 0;
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// 浪的移动时间
    /// </summary>
    /// <param name="bIsRight"></param>
    private void ToMove(bool bIsRight)
    {
        Vector3 tempVec = this.gameObject.transform.localPosition;
        if (bIsRight)
        {
            // true raises x by one frame's step.
            tempVec.x = tempVec.x + m_fSpeed * Time.deltaTime;
        }
        else
        {
            tempVec.x = tempVec.x - m_fSpeed * Time.deltaTime;
        }
        this.gameObject.transform.localPosition = tempVec;
    }

}
