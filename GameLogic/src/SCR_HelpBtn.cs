/*
 * Drives the salvage screen's throw button and the life-ring landing. Init caches the card manager
 * and derives landing bounds from the configured cell count, and a click opens the prompt box
 * through that manager. When SCR_Dll2Unity raises its winner event, SetWinner flags the winning
 * card. Create then places the ring already spawned by CreateLifeRing, picks a landing point,
 * marks nearby cards for pushing and starts the ring and shadow tweens. The needed order is Init,
 * then CreateLifeRing, then the winner event, because SetWinner reads m_csCardWndMgr and Create
 * reads m_liferingObj without null checks.
 */
using UnityEngine;

public class SCR_HelpBtn : MonoBehaviour
{

    //卡牌管理
    public GameObject _cardWndMgr;

    //生命光环父物体
    public GameObject _lifeParent;

    //卡牌管理脚本
    private SCR_CardWndMgr m_csCardWndMgr;

    //窗口
    private GameObject m_cardWnd;

    //生命光环物体
    private GameObject m_liferingObj;

    //获胜者
    private GameObject m_winnerObj;

    //边界值左
    private int m_uLeft;

    //边界值右
    private int m_uRight;

    //边界值上
    private int m_uTop;

    //边界值下
    private int m_uBottom;

    //7步
    private int m_uSevenStage;
     
    //9步
    private int m_uNineStage;

    //单个格子边长
    private int m_uStageLen;

    //点击间隔不能小于m_fClickInterval
    private float m_fClickInterval = 0.1f;

    //影子
    private GameObject m_shadow;

    //引导面板的宽
    private BoxCollider m_sprite;

    //点击间隔时间
    private float m_fOldStartTime;

    //引导面板宽
    private float m_fWidth;

    //引导面板高 
    private float m_fHeight;

    /// <summary>
    /// Caches the collider size so the guide wire frame drawn by CaptainWireFrame matches the
    /// button's hit area; OnDestroy removes both event handlers added here and in Start.
    /// </summary>
    void Awake()
    {
        SCR_Dll2Unity.CaptainWireFrameEvent += new SCR_Dll2Unity.CaptainWireFrameDelegate(CaptainWireFrame);
        m_sprite = transform.GetComponent<BoxCollider>();
        m_fWidth = m_sprite.size.x;
        m_fHeight = m_sprite.size.y;
    }

    void Start()
    {
        // This handler is added in Start, so a winner event raised before this object's Start runs
        // is not received.
        SCR_Dll2Unity.SetWinnerEvent += new SCR_Dll2Unity.SetWinnerDelegate(SetWinner);
    }

    /// <summary>
    /// 帮助初始化
    /// </summary>
    public void Init()
    {
        m_csCardWndMgr = _cardWndMgr.GetComponent<SCR_CardWndMgr>();
        // Turns on the hit area so the button can take clicks from this point on.
        gameObject.GetComponent<BoxCollider>().enabled = true;
        m_uStageLen = GameLogic.Framework.I_Unity2Dll.RetMainLineValueCfgNum("救人范围的单位格子数");
        m_cardWnd = GameObject.Find("CardWnd");
        // With the cell count as L, the ring zone runs from seven to nine cells, and the bounds
        // pull a -530..530 by -200..200 area in by seven cells on each side. For L = 10: seven =
        // 70, nine = 90, left -460, right 461, top 131, bottom -130.
        m_uSevenStage = m_uStageLen * 7;
        m_uNineStage = m_uStageLen * 9;
        m_uLeft = -530 + m_uStageLen * 7;
        m_uRight = 530 - m_uStageLen * 7 + 1;
        m_uTop = 200 - m_uStageLen * 7 + 1;
        m_uBottom = -200 + m_uStageLen * 7;

        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "进入打捞":
                {
                    GameLogic.Framework.I_Unity2Dll.ShowCommunicationWnd("开始打捞");
                    break;
                }
        }
    }

    private void DoGuide(string sGuideName)
    {
        GameLogic.Framework.I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    /// <summary>
    /// 新手引导添加区域限制
    /// </summary>
    private void CaptainWireFrame()
    {
        Vector3 wirVec = SCR_MainLineRoot.f_instance.f_transfrom.InverseTransformPoint(transform.GetChild(0).position);
        CSWireFrame.CreateWireFrame(wirVec, m_fWidth, m_fHeight, CSWireFrame.TipPos.Up, "消耗打捞卷\n进行一次打捞");
    }

    /// <summary>
    /// 打捞按钮点击触发事件
    /// </summary>
    void OnClick()
    {
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "进入打捞":
                {
                    SCR_GuideMgr.DestroyGuideMark();
                    break;
                }
        }

        // The sound plays before the interval check, so a click dropped by the check is still
        // heard.
        GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面正确响应");

        // A zero stamp means no click has been accepted yet, so the first click always passes;
        // later clicks within 0.1 s of the last accepted one return here.
        if (m_fOldStartTime != 0 && Time.realtimeSinceStartup - m_fOldStartTime < m_fClickInterval)
        {
            return;
        }
        m_fOldStartTime = Time.realtimeSinceStartup;

        m_csCardWndMgr.CreatePromptBoxWnd(false);
    }

    /// <summary>
    /// 打捞钻石抽点击触发事件
    /// </summary>
    public void ClickHelpBtn()
    {
        GameLogic.Framework.I_Unity2Dll.SaveCardInfo();
    }

    /// <summary>
    /// 设置获胜者
    /// </summary>
    /// <param name="uWinnerIndex">获胜者索引</param>
    /// <param name="bIsHeroStone">是否是英雄之石</param>
    private void SetWinner(int uWinnerIndex, bool bIsHeroStone)
    {
        // Every card whose f_uIndex matches is flagged, and if several match, m_winnerObj ends on
        // the last one. If none match, m_winnerObj keeps its earlier value, and Create only skips
        // when that value is null.
        for (int i = 0; i < m_csCardWndMgr.f_cardObj.Count; i++)
        {
            SCR_CardItem csCardItem = m_csCardWndMgr.f_cardObj[i].GetComponent<SCR_CardItem>();
            if (csCardItem.f_uIndex == uWinnerIndex)
            {
                csCardItem.f_bIsWinner = true;
                csCardItem.f_bIsChangeStone = bIsHeroStone;
                m_winnerObj = m_csCardWndMgr.f_cardObj[i];
            }
        }
        Create();
        m_csCardWndMgr.RefreshWnd(m_winnerObj);
    }
    
    /// <summary>
    /// 生成并摆设救生光环位置
    /// </summary>
    private void Create()
    {
        // Nothing is spawned when no winner object is set.
        if (m_winnerObj != null)
        {
            m_shadow = GameLogic.Framework.I_Unity2Dll.CreateGameObject("LifeShadow");
            m_shadow.transform.parent = _lifeParent.transform;
            m_shadow.transform.localPosition = Vector3.zero;
            m_shadow.transform.localScale = new Vector3(1f, 1f, 1f);
            // The landing point comes from the card manager's RandomPos, called with the
            // seven-cell bounds computed in Init.
            Vector3 vecLifePos = m_csCardWndMgr.RandomPos(m_uLeft, m_uRight, m_uTop, m_uBottom, 10, true);
            // vecLifePos is in the card manager's space. Subtracting where _lifeParent sits in
            // that space turns it into an offset from _lifeParent, which is the local target for
            // the ring and the shadow, since both start at its origin.
            Vector3 targetPos = vecLifePos - _cardWndMgr.transform.InverseTransformPoint(_lifeParent.transform.position);
            // Cards near the landing point are marked before the ring starts, because
            // SCR_LifeRing.Push moves only marked cards.
            InitInRangeItem(vecLifePos);
            SCR_LifeRing csLifeRing = m_liferingObj.GetComponent<SCR_LifeRing>();
            // All fields are set before Init, which derives the flight accelerations from f_fTime,
            // f_sourcePos and f_gameObjTargetPos.
            csLifeRing.f_fTime = m_fmoveTime;
            csLifeRing.f_winnerObj = m_winnerObj;
            csLifeRing.f_gameObjTargetPos = targetPos;
            csLifeRing.f_sourcePos = m_liferingObj.transform.localPosition;
            csLifeRing.Init();
            SCR_CardItem csCardItem = m_winnerObj.GetComponent<SCR_CardItem>();
            csCardItem.f_bIsWinner = true;
            // The ring and shadow tweens share m_fmoveTime (1.5 s), which is also the ring's
            // flight time, so the shadow slides to the landing point while the ring shrinks to
            // half size.
            TweenScale.Begin(m_liferingObj, m_fmoveTime, new Vector3(0.5f, 0.5f, 0.5f));
            TweenPosition.Begin(m_shadow, m_fmoveTime, targetPos);
            TweenScale.Begin(m_shadow, m_fmoveTime, new Vector3(0.4f, 0.4f, 0.4f));
        }
    }

    /// <summary>
    /// 初始化光环的推动范围中的物体
    /// </summary>
    /// <param name="vecLifePos">生命光环的落点</param>
    private void InitInRangeItem(Vector3 vecLifePos)
    {
        for (int i = 0; i < m_csCardWndMgr.f_cardObj.Count; i++)
        {
            float fDis = Vector3.Distance(m_csCardWndMgr.f_cardObj[i].transform.localPosition, vecLifePos);
            // The first pass flags every card closer than nine cells to the landing point.
            if (fDis < m_uNineStage)
            {
                SCR_CardItem csCardItem = m_csCardWndMgr.f_cardObj[i].GetComponent<SCR_CardItem>();
                csCardItem.f_bIsInRange = true;
            }
        }
        for (int i = 0; i < m_csCardWndMgr.f_cardObj.Count; i++)
        {
            SCR_CardItem csCardItem = m_csCardWndMgr.f_cardObj[i].GetComponent<SCR_CardItem>();
            if (csCardItem.f_bIsInRange)
            {
                float fDis = Vector3.Distance(m_csCardWndMgr.f_cardObj[i].transform.localPosition, vecLifePos);
                // A card already between seven and nine cells gets a push target from its own
                // distance up to nine cells; any other flagged card gets seven to nine. Unity's
                // integer Random.Range excludes its upper bound, so with L = 10 a card at 82 gets
                // 82 to 89 and a card at 40 gets 70 to 89. A card at exactly 70 falls to the else
                // branch.
                if (fDis > m_uSevenStage && fDis < m_uNineStage)
                {
                    csCardItem.f_fPushTargetDis = Random.Range((int)fDis, m_uNineStage);
                }
                else
                {
                    csCardItem.f_fPushTargetDis = Random.Range(m_uSevenStage, m_uNineStage);
                }
            }
        }
    }

    /// <summary>
    /// 创建生命光环
    /// </summary>
    public void CreateLifeRing()
    {
        GameObject go = GameLogic.Framework.I_Unity2Dll.CreateGameObject("Lifering");
        go.transform.parent = _lifeParent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        SCR_LifeRing csLifeRing = go.GetComponent<SCR_LifeRing>();
        // The ring stays still until Init, because SCR_LifeRing.Update does nothing while
        // f_bIsToMove is false.
        csLifeRing.f_bIsToMove = false;
        // Create reads this object, so CreateLifeRing must run before the winner event arrives.
        m_liferingObj = go;
    }

    /// <summary>
    /// 光环移动的总时间，单位：秒
    /// </summary>
    private float m_fmoveTime = 1.5f;

    /// <summary>
    /// 光环生成抛物线移动的对象
    /// </summary>
    public GameObject f_liferingObj
    {
        get { return m_liferingObj; }
    }

    /// <summary>
    /// 获胜者
    /// </summary>
    public GameObject f_winnerObj
    {
        get { return m_winnerObj; }
    }


    public GameObject f_shadow
    {
        get { return m_shadow; }
    }

    void OnDestroy()
    {
        // Removing a new delegate instance works because delegates compare equal by target and
        // method.
        SCR_Dll2Unity.SetWinnerEvent -= new SCR_Dll2Unity.SetWinnerDelegate(SetWinner);
        SCR_Dll2Unity.CaptainWireFrameEvent -= new SCR_Dll2Unity.CaptainWireFrameDelegate(CaptainWireFrame);
    }

}
