/*
 * Flies a life ring to its landing point, pushes nearby cards outward, then hands the results to
 * the card manager. SCR_HelpBtn sets the time, source, target and winner, then calls Init, which
 * solves constant accelerations for a fixed-time arc. Update then runs three phases on one timer.
 * The first is the flight until m_fTime. The second is one second of pushing, with a splash sound,
 * shadow removal and a bubble effect. The last is a one-time pass that gives each card a stage
 * count and asks the manager for the top four and the winner.
 */
using UnityEngine;

public class SCR_LifeRing : MonoBehaviour
{
    //生命光环移动总时间
    private float m_fTime;

    //是否初始化
    bool m_bIsInit = true;

    //计时器计数值
    private float m_fTimeCount;

    //获胜者
    private GameObject m_winObj;

    //索引卡牌管理物体
    private GameObject m_cardWndMgr;

    //卡牌管理类
    private SCR_CardWndMgr m_csCardWndMgr;

    //推动标记
    bool m_bFlag = false;

    //目标推动位置
    private Vector3 m_gameObjTargetPos;

    //起始位置
    private Vector3 m_sourcePos;

    //初始速度X
    private float m_fInitialSpeedX = 20f;

    //初始速度Y
    private float m_fInitialSpeedY = 500f;

    //x加速度
    private float m_fAccelerationX;

    //y加速度
    private float m_fAccelerationY;

    //游戏对象目标位置
    public Vector3 f_gameObjTargetPos
    {
        get { return m_gameObjTargetPos; }
        set { m_gameObjTargetPos = value; }
    }

    //每步的长度
    private int m_uStageLen;

    //能否推动
    private bool m_bIsToMove;

    //执行激活禁用
    bool m_bCanActive = true;

    //推动时间
    private float m_fPushTime = 1f;
    bool m_bIsFallInWater;

    //是否移动，设置对象移动 
    public bool f_bIsToMove
    {
        get { return m_bIsToMove; }
        set { m_bIsToMove = value; }
    }

    //设置总时间
    public float f_fTime
    {
        set { m_fTime = value; }
    }

    //设置起始位置
    public Vector3 f_sourcePos
    {
        set { m_sourcePos = value; }
    }

    //获取获胜者
    public GameObject f_winnerObj
    {
        set { m_winObj = value; }
    }

    bool flag = true;

    /// <summary>
    /// 初始化类
    /// </summary>
    public void Init()
    {
        m_cardWndMgr = GameObject.Find("CardWndMgr");
        m_csCardWndMgr = m_cardWndMgr.GetComponent<SCR_CardWndMgr>();
        float fDistX = m_gameObjTargetPos.x - m_sourcePos.x;
        // Signed distances are used, so the ring travels toward the target in its parent's
        // space, whatever side the target is on.
        m_fAccelerationX = GetAcceleration(fDistX, m_fInitialSpeedX, m_fTime);
        float fDistY = m_gameObjTargetPos.y - m_sourcePos.y;
        // Y starts at 500 upward against X's 20, so the solved acceleration bends Y into an arc.
        // With T = 1.5 and no height change, a = 2(0 − 750)/2.25 ≈ −666.7, so the ring peaks 187.5
        // up at 0.75 s and is back at its start height at 1.5 s.
        m_fAccelerationY = GetAcceleration(fDistY, m_fInitialSpeedY, m_fTime);
        m_uStageLen = GameLogic.Framework.I_Unity2Dll.RetMainLineValueCfgNum("救人范围的单位格子数");
        // Setting this flag starts the timer in Update.
        m_bIsToMove = true;

        GameLogic.Framework.I_Unity2Dll.PlaySound("抛下救生圈");
    }

    /// <summary>
    /// 禁用光环
    /// </summary>
    void InvokeSetActive()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    void Update()
    {   //判断是否移动
        if (m_bIsToMove)
        {
            //时间计数累加
            m_fTimeCount = m_fTimeCount + Time.deltaTime;
            //判断时间计数是否到总时间
            if (m_fTimeCount < m_fTime)
            {
                //移动光环
                float fxdistance = GetDistance(m_fInitialSpeedX, m_fAccelerationX, m_fTimeCount);
                float fydistance = GetDistance(m_fInitialSpeedY, m_fAccelerationY, m_fTimeCount);
                // Each frame sets the position from the closed-form displacement rather than
                // adding steps, so frame rate does not drift the path. The last frame before
                // m_fTime leaves the ring near the target rather than exactly on it, and z is held
                // at 0.
                gameObject.transform.localPosition = new Vector3(m_sourcePos.x + fxdistance, m_sourcePos.y + fydistance, 0);

            }
            // Both bounds are strict, so a frame whose count equals m_fTime exactly runs neither
            // the flight nor the push.
            if (m_fTimeCount > m_fTime && m_fTimeCount < m_fTime + m_fPushTime)
            {
                if (!m_bIsFallInWater)
                {
                    // This flag makes the splash sound and the shadow removal happen only once.
                    m_bIsFallInWater = true;
                    GameLogic.Framework.I_Unity2Dll.PlaySound("救生圈入水");
                    m_csCardWndMgr.DelShadow();
                }
                //推动附近物体
                Push();
                //光环下泡泡特效
                if (m_bCanActive)
                {
                    // m_bCanActive limits the bubble child to a single showing, and
                    // InvokeSetActive hides it again 0.8 s later.
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    Invoke("InvokeSetActive", 0.8f);
                    m_bCanActive = false;
                }
            }
            //推动结束给其他物体设置值
            if (m_fTimeCount >= m_fTime + m_fPushTime && !m_bFlag && m_winObj != null)
            {
                if (m_bIsInit)
                {
                    // The ring center is its local position plus its parent's, the same sum Push
                    // compares against card local positions; m_bIsInit makes this run once.
                    InitValue(gameObject.transform.localPosition + gameObject.transform.parent.localPosition);
                }
                // m_bFlag is not set in this class, so this call repeats every frame after the
                // push, and the flag inside GetTopFourAndWinner limits the manager call to one.
                GetTopFourAndWinner();
            }
        }
    }

    void GetTopFourAndWinner()
    {
        // While the skip flag is set the call is held back but flag stays true, so the manager
        // call can still happen once on a later frame.
        if (m_csCardWndMgr.f_bIsClickSkipBtn)
        {
            return;
        }
        if (flag)
        {
            m_csCardWndMgr.GetTopFourAndWinner();
        }
        flag = false;
    }

    //根据公式求取路程
    /// <summary>
    ///根据公式求取路程
    /// </summary>
    /// <param name="finitialSpeed">初始速度</param>
    /// <param name="acceleration">加速度</param>
    /// <param name="time">时间</param>
    /// <returns></returns>
    float GetDistance(float finitialSpeed, float acceleration, float time)
    {
        float result = 0;
        // s = v0·t + a·t²/2, the displacement from the start point at time t under constant
        // acceleration.
        result = finitialSpeed * time + acceleration * time * time / 2;
        return result;
    }

    //根据公式求取加速度
    /// <summary>
    /// 根据公式求取加速度
    /// </summary>
    /// <param name="fDistance">路程</param>
    /// <param name="finitialSpeed">初始速度</param>
    /// <param name="time">时间</param>
    /// <returns></returns>
    float GetAcceleration(float fDistance, float finitialSpeed, float time)
    {
        float result = 0;
        // Solves s = v0·T + a·T²/2 for a, so the displacement equals fDistance exactly at time T;
        // for example, distance 100, v0 20 and T 1.5 give 2(100 − 30)/2.25 ≈ 62.2. T must not be
        // zero.
        result = 2 * (fDistance - finitialSpeed * time) / (time * time);
        return result;
    }

    /// <summary>
    /// 推动光环内的小奖品
    /// </summary>
    void Push()
    {
        for (int i = 0; i < m_csCardWndMgr.f_cardObj.Count; i++)
        {
            SCR_CardItem csCardItem = m_csCardWndMgr.f_cardObj[i].GetComponent<SCR_CardItem>();
            float fDis = Vector3.Distance(gameObject.transform.localPosition + gameObject.transform.parent.localPosition, m_csCardWndMgr.f_cardObj[i].transform.localPosition);
            float fX = m_csCardWndMgr.f_cardObj[i].transform.localPosition.x;
            float fY = m_csCardWndMgr.f_cardObj[i].transform.localPosition.y;
            // A card moves only while it is flagged in range, nearer than its push target and
            // inside the -530..530 by -200..200 area. It therefore stops when it reaches its
            // target distance, when it leaves the area or when the push phase ends.
            if (csCardItem.f_bIsInRange && fDis < csCardItem.f_fPushTargetDis && fX > -530 && fX < 530 && fY > -200 && fY < 200)
            {
                Vector3 fRow = m_csCardWndMgr.f_cardObj[i].transform.localPosition - (gameObject.transform.localPosition + gameObject.transform.parent.localPosition);
                // Speed is f_fPushTargetDis per m_fPushTime seconds, so a target of 80 with a 1 s
                // push moves 80 units a second straight away from the center. A card exactly on
                // the center has a zero normalized direction and stays put.
                m_csCardWndMgr.f_cardObj[i].transform.localPosition = m_csCardWndMgr.f_cardObj[i].transform.localPosition + Time.deltaTime * fRow.normalized * (csCardItem.f_fPushTargetDis / m_fPushTime);
            }
        }
    }

    /// <summary>
    /// 设置新生成的光环及其中的对象的数值
    /// </summary>
    /// <param name="goalVec">目标落点</param>
    public void InitValue(Vector3 goalVec)
    {
        if (m_bIsInit)
        {
            InitCardItemValue(goalVec);
        }
        m_bIsInit = false;
    }

    /// <summary>
    /// 初始化CardItem的数值
    /// </summary>
    /// <param name="helpVec">中心点的位置</param>
    private void InitCardItemValue(Vector3 helpVec)
    {
        SCR_CardItem csWinCardItem = m_winObj.GetComponent<SCR_CardItem>();
        // The winner gets a fixed seven stages, and its project and stage speed are filled first.
        csWinCardItem.f_uAllStage = 7;
        csWinCardItem.f_fProjectIndex = GameLogic.Framework.I_Unity2Dll.GetProjectByType("C");
        csWinCardItem.f_fStageSpeed = GameLogic.Framework.I_Unity2Dll.GetStageSpeed(csWinCardItem.f_fProjectIndex, 1);
        for (int i = 0; i < m_csCardWndMgr.f_cardObj.Count; i++)
        {
            //获取对象CardItem脚本
            SCR_CardItem csCardItem = m_csCardWndMgr.f_cardObj[i].GetComponent<SCR_CardItem>();
            //判断其中是否已有获胜者小奖品
            bool bIsWinner = m_csCardWndMgr.f_cardObj[i].GetComponent<SCR_CardItem>().f_bIsWinner;
            // Winner cards keep the values set above.
            if (!bIsWinner)
            {
                Vector3 vecToHelpDis = m_csCardWndMgr.f_cardObj[i].transform.localPosition;
                float fdis = Vector3.Distance(vecToHelpDis, helpVec);
                // The cast binds before the division, so the truncated distance is divided as
                // integers: L = 10 and a distance of 57.9 give 57 / 10 = 5. A zero cell count
                // would throw here.
                csCardItem.f_uAllStage = (int)fdis / m_uStageLen;
                // Each other card's project is derived from the winner's stage count and project,
                // which is why the winner is filled before this loop.
                csCardItem.f_fProjectIndex = GameLogic.Framework.I_Unity2Dll.GetProjectByTime(csWinCardItem.f_uAllStage, csWinCardItem.f_fProjectIndex);
                csCardItem.f_fStageSpeed = GameLogic.Framework.I_Unity2Dll.GetStageSpeed(csCardItem.f_fProjectIndex, 1);
            }
        }
    }
}
