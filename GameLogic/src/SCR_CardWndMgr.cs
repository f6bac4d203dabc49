/*
 * Runs the salvage (card draw) window. InitItem parses a card list, spawns one card per entry at
 * non-overlapping random spots and resets the buttons and cage. Update makes one random card cry
 * now and then, with a cooldown in between. Confirming the single-draw prompt plays Jack's attack,
 * then clicks the help button and shows a mask until the result comes back through RefreshWnd and
 * GetTopFourAndWinner. Skipping, or the race finishing, ends in InvokeShowWinner, which shows the
 * winning hero or item. DoExit and ConnectionInterrupt share the same teardown, and m_bFlag and
 * m_bIsClickSkipBtn must be reset on every way out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Scene;
using GameLogic.InitData;
using GameLogic.Scene.selectLevelScene.card;
using GameLogic.Scene.MainlineScene.Recharge;

public class SCR_CardWndMgr : MonoBehaviour
{
    
    #region 字段

    public GameObject _itemCard;
    public GameObject _helpBtn;
    public GameObject _winGrid;
    public GameObject _Jack;

    public GameObject _cardWnd;
    public GameObject _closeBtn;
    public UILabel _consumeLabel;
    public UILabel _ticketLabel;

    private Animation m_aniPromptBox;
    public SCR_RaceMgr _csRanceMgr;
    public GameObject _parentObj;
    private Animation m_aniJack;
    public GameObject _skipBtn;
    public SCR_Cage scrCage;

    private List<GameObject> m_cardObj;

    private SCR_HelpBtn m_csHelpBtn;

    /// <summary>
    /// Bounds, in _itemCard's local space, for random card positions. Right and top are exclusive
    /// in Random.Range, so x is drawn from -500 to 500 and y from -180 to 180.
    /// </summary>
    private int m_uLeft = -500;
    private int m_uRight = 501;
    private int m_uTop = 181;
    private int m_uBottom = -180;
    private bool m_bCanCry = true; // 能否触发大哭

    public static SCR_CardWndMgr f_instance;
    private float m_fBeginCryRandom; // 开始检测大哭的时间
    private float m_fCryRandom; // 大哭的机率
    private float m_fCryTime; // 大哭所呈现的时间
    private float m_fCryLater; // 大哭后的cd
    private float m_fCryTimer;            // 大哭检测计时器
    private float m_fCryLaterTimer;       // 大哭cd计时器

    private GameObject m_goCry; // 记录大哭的这个卡牌信息
    /// <summary>
    /// False until the first InitItem after opening. Only then is the consume label set from
    /// config, and every exit path sets it back to false.
    /// </summary>
    private bool m_bFlag;

    private int m_uStageLen;
    /// <summary>
    /// The minimum gap between accepted confirm clicks. It equals the length of the Jack_attack01
    /// clip, so a new attack cannot start before the previous one ends.
    /// </summary>
    private float m_fClickInterval;
    private float m_fOldStartTime; //单击时的初始时间

    /// <summary>
    /// Duration used by the skip tweens and by the delay before the winner is shown.
    /// </summary>
    private float m_fHideOrShowTime;

    /// <summary>
    /// The winning card passed in by RefreshWnd. OnclickSkip and InvokeShowWinner read it.
    /// </summary>
    private GameObject m_winnerObj;

    /// <summary>
    /// While true, GetTopFourAndWinner returns at once so the race animation is not started over
    /// the skip.
    /// </summary>
    private bool m_bIsClickSkipBtn;

    private bool m_bIsFinishedGuide;
    private bool m_bTriggerMainline;
    GameObject m_palyerInfo;
    SCR_PlayerInfo m_scrPlayerInfo;

    public GameObject _goTenTimesBtn;
    /// <summary>
    /// Guards OnClickTenTimes against opening a second ten-draw prompt. Both prompt buttons clear
    /// it.
    /// </summary>
    private bool m_bIsClickTenTimes;
    /// <summary>
    /// Created once and then only shown or hidden, so repeated prompts reuse the same object.
    /// </summary>
    private GameObject m_promptBoxWnd;

    UIButton m_tenTimesBtn;

    #endregion

    #region 属性
    /// <summary>
    /// Returns the live list itself, so callers see the cards InitItem spawned and can change that
    /// list.
    /// </summary>
    public List<GameObject> f_cardObj 
    {
        get { return m_cardObj; }
    }
    public SCR_HelpBtn f_csHelpBtn 
    {
        get { return m_csHelpBtn; }
    }
    public Animation f_aniPromptBox 
    {
        get { return m_aniPromptBox; }
    }
    public bool f_bFlag 
    {
        set { m_bFlag = value; }
    }
    public bool f_bIsClickSkipBtn 
    {
        get{ return m_bIsClickSkipBtn;}
    }
    public bool f_bIsFinishedGuide 
    {
        get { return m_bIsFinishedGuide;        }
        set { m_bIsFinishedGuide = value;       }
    }
    public bool f_bTriggerMainline
    {
        get { return m_bTriggerMainline; }
        set { m_bTriggerMainline = value; }
    }
    public bool f_bIsClickTenTimes 
    {
        get{ return m_bIsClickTenTimes;}
        set{ m_bIsClickTenTimes = value;}
    }
    #endregion

    /// <summary>
    /// Sets the static instance in Awake so other scripts can use it before or during Start. A
    /// later instance would replace it.
    /// </summary>
    void Awake()
    {
        SCR_CardWndMgr.f_instance = this;
    }

    void Start()
    {
        // Cry settings read from config: the check interval, the chance, how long a cry shows, and
        // the cooldown after it.
        this.m_fBeginCryRandom = I_Unity2Dll.RetMainLineValueCfgFloatNum("大哭检测");
        this.m_fCryRandom = I_Unity2Dll.RetMainLineValueCfgFloatNum("大哭随机");
        this.m_fCryTime = I_Unity2Dll.RetMainLineValueCfgFloatNum("大哭时间");
        this.m_fCryLater = I_Unity2Dll.RetMainLineValueCfgFloatNum("大哭CD");
        this.m_uStageLen = I_Unity2Dll.RetMainLineValueCfgNum("救人范围的单位格子数");
        this.m_fHideOrShowTime = I_Unity2Dll.RetMainLineValueCfgFloatNum("抽卡界面的渐隐渐现时间");
        // Both countdowns start full, so the first cry check happens one full interval after
        // Start.
        this.m_fCryTimer = m_fBeginCryRandom;
        this.m_fCryLaterTimer = m_fCryLater;

        m_aniJack = _Jack.GetComponent<Animation>();
        m_fClickInterval = m_aniJack["Jack_attack01"].length;
        m_tenTimesBtn = _goTenTimesBtn.GetComponent<UIButton>();

        // Subscribes to a static event. OnDestroy removes the handler so a destroyed window is not
        // called on disconnect.
        SCR_Dll2Unity.DrawCardDisconnectionEvent += ConnectionInterrupt;        // 断开时刷新界面
        UIEventListener.Get(_closeBtn).onClick = DoExit;
        UIEventListener.Get(_skipBtn).onClick += OnclickSkip;
        UIEventListener.Get(_goTenTimesBtn).onClick = OnClickTenTimes;

        m_palyerInfo = GameObject.Find("PlayerInfo");
        if(m_palyerInfo != null)
        {
            m_scrPlayerInfo = m_palyerInfo.GetComponent<SCR_PlayerInfo>();
        }
    }

    public void GuideCloseDrawCard() 
    {
        DoExit();
    }

    //关闭卡牌界面时
    public void DoExit(GameObject go = null)
    {
        // 强制关闭卡牌界面并删除游戏对象(在创建出来打捞了丽奥然后强制关掉界面时需要删除对应的游戏对象)
        if (f_bTriggerMainline)
        {
            SCR_GuideMgr.DestroyGuideMark();
            SCR_GuideMgr.TriggerEvent("主界面");
            f_bTriggerMainline = false;
        }
        // Runs in both guide cases. When the mainline guide was triggered, the mark is destroyed
        // twice and the "主界面" event fires before the flag is cleared.
        SCR_GuideMgr.DestroyGuideMark();
        I_Unity2Dll.StopUIBgAudioSound();
        m_bFlag = false;
        m_bIsClickSkipBtn = false; // 解除点击跳过的锁定
        // Clear reads m_csHelpBtn, which InitItem assigns, so DoExit expects InitItem to have run
        // at least once.
        Clear();

        CSSceneMgr.ShowMainCity(true);

        GameLogic.Item.Hero.CSHeroMain.RetCanEquip();
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
        if (m_palyerInfo != null)
        {
            m_scrPlayerInfo.SetMaskState(false);
        }
        _cardWnd.SetActive(false);
        // go is null when called from GuideCloseDrawCard and set when the close button is clicked,
        // so only a real click fires this guide event.
        if (go != null)
        {
            SCR_GuideMgr.TriggerEvent("主界面");
        }
        // 点击退出按钮，要是有正在执行的动画，需要取消相关动画的invoke
        if (_csRanceMgr != null)
        {
            _csRanceMgr.CancelSomeInvoke();
        }

        // 删除第一次打捞界面游戏对象
        GameObject.Destroy(_parentObj);
        // 设置灯塔按钮状态
        if (SCR_LightTowerWireFrame.ms_dictMainCityName.ContainsKey("打捞"))
        {
            SCR_LightTowerWireFrame.ms_dictMainCityName["打捞"].RefreshSalvageBtn();
        }
        // 刷新返回按钮时，只有在抽卡界面和抽卡界面关闭且主界面刷新时才重新播放音效
        I_Unity2Dll.PlaySound("返回关闭按钮");
        SCR_MainLineRoot.f_instance.f_bCanPlaySound = true;
    }

    /// <summary>
    /// sNeedLoadItem holds comma-separated "index*star" pairs. For example "3*2,7*1" creates two
    /// cards: index 3 at star 2 and index 7 at star 1. uCount and uGive go straight to the cage.
    /// </summary>
    public void InitItem(string sNeedLoadItem, int uCount, int uGive)
    {
        // 初始化擂台笼子数字 这里注意调用顺序
        _goTenTimesBtn.SetActive(!CSCardMgr.f_instance.f_bIsFirstDrawCard);
        CSSceneMgr.ShowMainCity(false);

        // Destroys the previous round's cards before the list is replaced, so repeated draws do
        // not pile up objects.
        if (m_cardObj != null)
        {
            for(int j=0;j<m_cardObj.Count;++j)
            {
                GameObject.Destroy(m_cardObj[j]);
            }
        }
        m_cardObj = new List<GameObject>();
        string[] sItemStr = sNeedLoadItem.Split(',');
        m_csHelpBtn = _helpBtn.GetComponent<SCR_HelpBtn>();
        m_csHelpBtn.Init();
        m_csHelpBtn.CreateLifeRing();

        for (int i = 0; i < sItemStr.Length; ++i)
        {
            string[] sItemArr = sItemStr[i].Split('*');
            // Each position is drawn before the card joins m_cardObj, so IsCoincide keeps it at
            // least 90 units from every card already placed this round.
            Vector3 vPos = this.RandomPos(m_uLeft, m_uRight, m_uTop, m_uBottom, 90);
            GameObject go = I_Unity2Dll.CreateGameObject("CardItem");
            go.name = "item" + i;
            go.transform.parent = _itemCard.transform;
            go.transform.localPosition = vPos;
            go.transform.localScale = new Vector3(1, 1, 1);
            m_cardObj.Add(go);
            // 给卡牌赋值
            SCR_CardItem csCardItem = go.GetComponent<SCR_CardItem>();
            // int.Parse throws if a pair is missing its '*' part or holds a non-number, and the
            // window is then left half built.
            csCardItem.f_uIndex = int.Parse(sItemArr[0]);
            csCardItem.f_uStarLevel = int.Parse(sItemArr[1]);
            csCardItem.RandomRotate();
            csCardItem.RandomPosition();
            csCardItem.Init();
        }
        if (!m_bFlag)//判断是否首次打开界面
        {
            SetConsumeValue(I_Unity2Dll.RetMainLineValueCfgNum("钻石抽消耗"));
        }
        m_bFlag = true;

        // The button can still be null if InitItem runs before Start.
        if(m_tenTimesBtn == null)
        {
            m_tenTimesBtn = _goTenTimesBtn.GetComponent<UIButton>();
        }
        m_tenTimesBtn.isEnabled = true;
        
        _skipBtn.GetComponent<UIButton>().isEnabled = true;
        // The skip button stays hidden until RefreshWnd reports a winner, and it is re-enabled
        // here because OnclickSkip disables it.
        _skipBtn.SetActive(false);
        scrCage.Init(uCount, uGive);
        if (m_palyerInfo != null)
        {
            m_scrPlayerInfo.SetMaskState(false);
        }
    }

    /// <summary>
    /// The cry check only runs after InitItem has built the card list. The cooldown below runs
    /// whenever crying is blocked, and it unblocks crying when it reaches zero.
    /// </summary>
    void Update()
    {
        if (m_cardObj != null)
        {
            if (m_bCanCry)
            {
                // 大哭检测、触发大哭
                m_fCryTimer -= Time.deltaTime;
                if (m_fCryTimer <= 0)
                {
                    // Turns a percentage into an upper bound. For example, a chance of 25 gives
                    // 100/25 = 4. Range(1, 4) then returns 1, 2 or 3, so about one check in three
                    // triggers a cry.
                    int uRandomNum = (int)(100 / m_fCryRandom);
                    int uLucky = UnityEngine.Random.Range(1, uRandomNum);
                    if (uLucky == 1)
                    {
                        int uIndex;
                        SCR_CardItem csCard = null;
                        // Draws a card again while the chosen card is the winner. Random.Range
                        // excludes its upper bound, so uIndex - 1 runs from 0 to Count - 2.
                        do
                        {
                            uIndex = UnityEngine.Random.Range(1, m_cardObj.Count);
                            if (m_cardObj[uIndex - 1] != null)
                            {
                                csCard = m_cardObj[uIndex - 1].GetComponent<SCR_CardItem>();
                            }
                        } while (csCard != null && csCard.f_bIsWinner);
                        DoCry(uIndex - 1);
                        m_bCanCry = false; //不允许哭
                    }
                    // The timer is reset whether or not the roll succeeded, so checks happen once
                    // per interval rather than every frame.
                    m_fCryTimer = m_fBeginCryRandom;//重置计时器
                }
            }
        }

        // 大哭cd
        if (!m_bCanCry)
        {
            // The cooldown starts the same frame the cry begins. It overlaps the cry's display
            // time and is not added after it.
            m_fCryLaterTimer -= Time.deltaTime;
            if (m_fCryLaterTimer <= 0)
            {
                m_bCanCry = true;
                m_fCryLaterTimer = m_fCryLater;
            }
        }
    }

    /// <summary>
    /// 大哭
    /// </summary>
    /// <param name="Index">哭的卡牌,传进来的是索引(从0开始)</param>
    private void DoCry(int Index)
    {
        // Child 1 of a card is its crying visual. It is hidden again after m_fCryTime through
        // InVokeSetSprite, using the stored m_goCry.
        m_goCry = m_cardObj[Index];
        m_goCry.transform.GetChild(1).gameObject.SetActive(true);
        Invoke("InVokeSetSprite", m_fCryTime);
    }

    /// <summary>
    /// 引导接口：大哭。
    /// </summary>
    /// <param name="scrCard">哭的卡牌对象</param>
    public void DoCry(GameObject scrCard)
    {
        scrCard.transform.GetChild(1).gameObject.SetActive(true);
        // The guide version always ends after 5 seconds, and it clears every card rather than just
        // this one.
        Invoke("InvokeEndCry", 5);
    }

    /// <summary>
    /// 引导接口：结束大哭。
    /// </summary>
    /// <param name="scrCard">哭的卡牌对象</param>
    public void EndCry(GameObject scrCard)
    {
        scrCard.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Skips null entries because cards may already have been destroyed by Clear.
    /// </summary>
    void InvokeEndCry()
    {
        for (int i = 0; i < m_cardObj.Count; ++i)
        {
            GameObject go = m_cardObj[i];
            if (go != null)
            {
                go.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    private void InVokeSetSprite()
    {
        if (m_goCry != null)
        {
            m_goCry.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Draws integer points until one is outside the lower-left area (x &lt; -300 with y &lt; 15)
    /// and passes IsCoincide. The loop has no other exit.
    /// </summary>
    public Vector3 RandomPos(int uLeft, int uRight, int uTop, int uBottom, int uRange, bool bIsLife = false)
    {
        Vector3 pos = Vector3.zero;
        while (true)
        {
            int uX = UnityEngine.Random.Range(uLeft, uRight);
            int uY = UnityEngine.Random.Range(uBottom, uTop);
            // 控制左下角不显示
            if (uX < -300)
            {
                if (uY < 15)
                {
                    continue;
                }
            }
            pos = new Vector3(uX, uY, 0);
            bool bIsCoincide = this.IsCoincide(pos, uRange, bIsLife);
            if (!bIsCoincide)
            {
                break;
            }
        }
        return pos;
    }

    /// <summary>
    /// Returns true when the point is within uRange of any placed card or, when bIsLife is set, too
    /// far from the help button's winner object.
    /// </summary>
    private bool IsCoincide(Vector3 pos, int uRange, bool bIsLife)
    {
        bool bFlag = false;
        // 检测其他的卡是否重叠
        if (m_cardObj != null)
        {
            if (!bFlag)
            {
                // Reads every entry's transform, so the list must hold no destroyed cards while
                // positions are being picked.
                for (int i = 0; i < m_cardObj.Count; ++i)
                {
                    // 检测卡牌相互之间是否相交
                    if (Vector3.Distance(pos, m_cardObj[i].transform.localPosition) < uRange)
                    {
                        bFlag = true;
                        break;
                    }
                }
            }
        }
        // 检测此卡是否超出救人范围
        if (bIsLife)
        {
            // The allowed rescue radius is nine times the configured number of grid units. For
            // example, 10 units gives a maximum distance of 90.
            float fDis = Vector3.Distance(m_csHelpBtn.f_winnerObj.transform.localPosition, pos);
            // 计算出距离的最大值(单位格子数的9倍)
            if (fDis > m_uStageLen * 9)
            {
                bFlag = true;
            }
        }
        return bFlag;
    }

    // 关闭按钮之前删除对应的游戏对象
    public void Clear()
    {
        // Destroys the cards but leaves the list in place. Destroy takes effect at the end of the
        // frame, so the entries are still readable for the rest of it.
        if (m_cardObj != null)
        {
            for (int i = 0; i < m_cardObj.Count; ++i)
            {
                GameObject.Destroy(m_cardObj[i]);
            }
        }
        // Also removes the life ring and shadow made by the help button, so none of them survive
        // after the window closes.
        if (m_csHelpBtn.f_liferingObj != null)
        {
            GameObject.Destroy(m_csHelpBtn.f_liferingObj);
        }

        DelShadow();
    }

    public void DelShadow()
    {
        if (m_csHelpBtn.f_shadow != null)
        {
            GameObject.Destroy(m_csHelpBtn.f_shadow);
        }
    }

    /// <summary>
    /// Builds the prompt on first use and reparents it beside this window at the origin with unit
    /// scale, then wires its buttons for single or ten draws.
    /// </summary>
    public void CreatePromptBoxWnd(bool bIsTenTimes = false)
    {
        if(m_promptBoxWnd == null)
        {
            m_promptBoxWnd = CSPrefabMgr.CreateGameObject("PromptBoxWnd");
        }
        m_promptBoxWnd.SetActive(true);
        Transform promptBox = m_promptBoxWnd.transform;
        promptBox.parent = this.transform.parent;
        promptBox.localPosition = Vector3.zero;
        promptBox.localScale = Vector3.one;
        SCR_PromptBoxWnd script = m_promptBoxWnd.GetComponent<SCR_PromptBoxWnd>();
        script.OpenPromptBoxWnd(bIsTenTimes);
        InitPromptBoxWndFunc(script, bIsTenTimes);
    }

    /// <summary>
    /// 初始化弹出框的公用功能
    /// </summary>
    public void InitPromptBoxWndFunc(SCR_PromptBoxWnd csPromptBoxWnd, bool bIsTenTimes = false)
    {
        // Stores the prompt's animation so that both the OK and cancel handlers can play "Die" on
        // it and time its hiding.
        m_aniPromptBox = csPromptBoxWnd.f_aniPromptBox;
        if (bIsTenTimes)//如果是十连抽
        {
            csPromptBoxWnd.InitFunc(PromptBoxOkBtnTen, PromptBoxNoBtn);
        }
        else//单抽
        {
            csPromptBoxWnd.InitFunc(PromptBoxOkBtn, PromptBoxNoBtn);
        }
    }

    /// <summary>
    /// 点击单发打捞弹出框确定的函数
    /// </summary>
    public void PromptBoxOkBtn()
    {
        I_Unity2Dll.PlaySound("弹出二级菜单");

        // Only the "进入打捞" guide step reacts here. It locks the close button and completes the
        // guide before the draw goes on.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            // 触发进入打捞
            case "进入打捞":
                {
                    this.CloseBtnState(false);
                    SCR_GuideMgr.DestroyGuideMark();
                    SCR_GuideMgr.CanFinishGuide();
                    SCR_GuideMgr.FinishedGuide();
                    SCR_CardWndMgr.f_instance.f_bIsFinishedGuide = true;
                }
                break;
        }
        // Jack攻击逻辑
        if (m_fOldStartTime != 0)
        {
            // 防止点击激活double响应
            if (Time.realtimeSinceStartup - m_fOldStartTime < m_fClickInterval)
            {
                return;
            }
        }
        // m_fOldStartTime stays 0 until the first accepted click, so the first click is never
        // rejected.
        m_fOldStartTime = Time.realtimeSinceStartup;
        m_aniJack.Play("Jack_attack01");
        m_aniPromptBox.Play("Die");
        // The help button is clicked only after the attack clip ends, and the prompt is hidden
        // after its own "Die" clip. The two delays are independent.
        Invoke("InvokeClickHelpBtn", m_aniJack["Jack_attack01"].length);
        Invoke("InvokePromptBox", m_aniPromptBox["Die"].length);
        // Blocks further help clicks until the result comes back. NotHaveEnoughTicket turns the
        // collider back on when the draw cannot be paid.
        _helpBtn.GetComponent<BoxCollider>().enabled = false;
        //十连抽按钮失效
        m_tenTimesBtn.isEnabled = false;
        if (m_palyerInfo != null)
        {
            m_scrPlayerInfo.SetMaskState(true);
        }
    }

    /// <summary>
    /// 设置关闭按钮状态(true,可用。false,禁用,但是可以有遮罩)
    /// </summary>
    /// <param name="isOpen"></param>
    public void CloseBtnState(bool isOpen)
    {
        // Only the collider is switched, so the button stays visible while it cannot be clicked.
        _closeBtn.GetComponent<BoxCollider>().enabled = isOpen;
    }

    public void CreateCloseBtnWireFrame()
    {
        // Converts the close button's world position into UIRoot local space so the wire frame
        // matches the button's size and position.
        Vector3 localPos = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(_closeBtn.transform.position);
        UISprite closeBtn = _closeBtn.GetComponent<UISprite>();
        CSWireFrame.CreateWireFrame(localPos, closeBtn.width, closeBtn.height, CSWireFrame.TipPos.Center);
    }

    /// <summary>
    /// 点击单发打捞弹出框取消的函数
    /// </summary>
    public void PromptBoxNoBtn()
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");
        m_aniPromptBox.Play("Die");
        Invoke("InvokePromptBox", m_aniPromptBox["Die"].length);
        // Clears the ten-draw guard so that cancelling either kind of prompt allows a new ten-draw
        // click.
        m_bIsClickTenTimes = false;
    }

    /// <summary>
    /// Runs after the attack clip. It starts the real draw through the help button and returns Jack
    /// to his idle pose.
    /// </summary>
    void InvokeClickHelpBtn()
    {
        m_csHelpBtn.ClickHelpBtn();
        m_aniJack.Play("Jack_stand01");
    }

    void InvokePromptBox()
    {
        m_promptBoxWnd.SetActive(false);
    }

    void OnClickTenTimes(GameObject go)
    {
        if (m_bIsClickTenTimes)
        {
            return;
        }
        // Set before the prompt opens so that a second click during the prompt's animation is
        // ignored.
        m_bIsClickTenTimes = true;
        CreatePromptBoxWnd(true);
    }

    /// <summary>
    /// 十连抽下的弹出对话框内容
    /// </summary>
    void PromptBoxOkBtnTen()
    {
        m_bIsClickTenTimes = false;
        I_Unity2Dll.PlaySound("弹出二级菜单");
        m_aniPromptBox.Play("Die");
        Invoke("InvokePromptBox", m_aniPromptBox["Die"].length);
        // Saves the ten-draw request at the moment of confirming. The prompt is hidden later by
        // the invoke.
        CSCardMgr.f_instance.SaveTenTimesDrawCard();
    }

    //设置消耗数值
    public void SetConsumeValue(int uValue)   
    {
        // A ticket in the bag takes precedence over diamonds. The ticket count is shown and uValue
        // is used only when no ticket is held.
        int uTicketNum = CSBagItemData.GetItemCount("打捞券");
        if (uTicketNum > 0)
        {
            _consumeLabel.transform.parent.gameObject.SetActive(false);
            _ticketLabel.transform.parent.gameObject.SetActive(true);
            _ticketLabel.text = "X " + CSBagItemData.GetItemCount("打捞券").ToString();
        }
        else
        {
            _consumeLabel.transform.parent.gameObject.SetActive(true);
            _consumeLabel.text = uValue.ToString();
            _ticketLabel.transform.parent.gameObject.SetActive(false);
        }
    }

    //没有足够的钻石或打捞券，弹出提示框
    public void NotHaveEnoughTicket()
    {
        // Shows static text 10013 in a confirm window whose OK button leads to ClickOkBtn.
        string sStaticText = GameLogic.Config.ExposeToUnity.I_StaticTextCfg.GetStaticText(10013);
        SCR_ConfirmWnd.CreateConfirmWnd(sStaticText, false, ClickOkBtn);
        _helpBtn.GetComponent<BoxCollider>().enabled = true;
    }

    void ClickOkBtn()//转跳到充值界面
    {
        CSRechargeMgr.f_instance.OpenRechargeWnd(); 
    }

    /// <summary>
    /// Called when the draw result arrives. It records the winner for skip handling, shows the skip
    /// button and refreshes the cost display the same way as SetConsumeValue.
    /// </summary>
    public void RefreshWnd(GameObject winnerObj)
    {
        m_winnerObj = winnerObj;
        _skipBtn.SetActive(true);
        int uTicketNum = CSBagItemData.GetItemCount("打捞券");
        if (uTicketNum > 0)
        {
            _consumeLabel.transform.parent.gameObject.SetActive(false);
            _ticketLabel.transform.parent.gameObject.SetActive(true);
            _ticketLabel.text = "X " + CSBagItemData.GetItemCount("打捞券").ToString();
        }
        else
        {
            _consumeLabel.transform.parent.gameObject.SetActive(true);
            _consumeLabel.text = I_Unity2Dll.RetMainLineValueCfgNum("钻石抽消耗").ToString();
            _ticketLabel.transform.parent.gameObject.SetActive(false);
        }
    }

    public void GetTopFourAndWinner()
    {
        // 如果点击过跳过了，就直接取消相关逻辑
        if (m_bIsClickSkipBtn)
        {
            return;
        }
        // Splits the cards into winners, which always go first in the result, and the rest, each
        // keyed by world distance to the life ring.
        Dictionary<GameObject, float> dicTopFour = new Dictionary<GameObject, float>();
        List<GameObject> goTopFour = new List<GameObject>();
        for (int i = 0; i < m_cardObj.Count; ++i)
        {
            GameObject go = m_cardObj[i];
            float uDis = Vector3.Distance(go.transform.position, m_csHelpBtn.f_liferingObj.transform.position);
            SCR_CardItem csCardItem = go.GetComponent<SCR_CardItem>();
            if (csCardItem.f_bIsWinner)
            {
                goTopFour.Add(go);
            }
            else
            {
                dicTopFour.Add(go, uDis);
            }
        }
        // Takes the four nearest non-winners by repeated minimum search. With cards at distances
        // 5, 2, 9, 7 and 3, it picks 2, 3, 5 and 7. If fewer than four remain, a null key is used
        // and Remove throws.
        for (int i = 0; i < 4; ++i)
        {
            GameObject goMinDis = null;
            float fMin = float.MaxValue;
            foreach (KeyValuePair<GameObject, float> pair in dicTopFour)
            {
                if (pair.Value < fMin)
                {
                    fMin = pair.Value;
                    goMinDis = pair.Key;
                }
            }
            goTopFour.Add(goMinDis);
            dicTopFour.Remove(goMinDis);
        }
        // Passes the winners followed by the four closest cards to the race manager, which
        // animates them toward the life ring.
        _csRanceMgr.RiseAni(goTopFour, m_csHelpBtn.f_liferingObj);
    }

    void OnclickSkip(GameObject go)
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");
        // Blocks GetTopFourAndWinner. DoExit, ShowHeroReturnToMainLine and ConnectionInterrupt
        // clear it again.
        m_bIsClickSkipBtn = true;
        // 按下跳过后改为不可点击（需保证界面销毁时 Enabled 为 true）
        _skipBtn.GetComponent<UIButton>().isEnabled = false;
        // Moves the winner to (0, -60, 0) and scales its card to 2 over m_fHideOrShowTime.
        // InvokeShowWinner fires after the same delay, so it starts when both tweens finish.
        TweenPosition.Begin(m_winnerObj, m_fHideOrShowTime, new Vector3(0, -60, 0));
        SCR_CardItem cardItem = m_winnerObj.GetComponent<SCR_CardItem>();
        int uIndex = cardItem.f_uIndex;
        GameObject obj = cardItem._goCard;
        // Hides the "Wave" child next to the card, if there is one, and stops the card's own
        // tweens and script so they do not fight the skip tweens.
        Transform trans = obj.transform.parent.FindChild("Wave");
        if (trans != null)
        {
            trans.gameObject.SetActive(false);
        }
        // 停用TweenPos脚本
        obj.GetComponent<TweenPosition>().enabled = false;
        obj.GetComponent<TweenRotation>().enabled = false;
        cardItem.enabled = false;
        obj.transform.rotation = Quaternion.Euler(Vector3.zero);
        I_Unity2Dll.GetCardName(uIndex);
        TweenScale.Begin(obj, m_fHideOrShowTime, new Vector3(2, 2, 2));
        Invoke("InvokeShowWinner", m_fHideOrShowTime);

        I_Unity2Dll.PlaySound("打捞系统游泳冠军产生");
        if (m_palyerInfo != null)
        {
            m_scrPlayerInfo.SetMaskState(false);
        }
    }

    /// <summary>
    /// Turns the winner card into its reward. A soul-stone swap looks up the exchange name and
    /// count. Otherwise the hero is shown when IsHaveHero returns true, or else the item count
    /// comes from the draw config.
    /// </summary>
    void InvokeShowWinner()
    {
        if (m_winnerObj == null)
        {
            return;
        }
        SCR_CardItem cardItem = m_winnerObj.GetComponent<SCR_CardItem>();
        int uIndex = cardItem.f_uIndex;
        bool IsChangeStone = cardItem.f_bIsChangeStone;
        string sName = I_Unity2Dll.GetCardName(uIndex);

        int uStar = cardItem.f_uStarLevel;
        int uCount = 1;
        cardItem.gameObject.SetActive(false);
        // Looked up three times with the same key. A missing row logs an error and shows nothing,
        // and the winner card is already hidden by then.
        if (IsChangeStone)
        {
            if (CSHeroSoulStoneCfg.GetData(sName, uStar) == null)
            {
                Debug.LogError("在HeroSoulStoneCfg表中未找到 名字:["+sName+"],星级:"+uStar+"的行");
                return;
            }
            uCount = CSHeroSoulStoneCfg.GetData(sName,uStar).f_uExchangeStoneNum;
            sName = CSHeroSoulStoneCfg.GetData(sName, uStar).f_sExchangeStoneName;
            CSCardMgr.f_instance.CreateShowGetItem(sName, uCount, IsChangeStone);
            return;
        }
        if (I_Unity2Dll.IsHaveHero(sName))
        {
            List<Dictionary<string, string>> lmNameList = new List<Dictionary<string, string>>();
            Dictionary<string, string> dicNameType = new Dictionary<string, string>();
            dicNameType[sName] = "Hero";
            uCount = 1;
            lmNameList.Add(dicNameType);
            I_Unity2Dll.ShowHero(lmNameList, uCount, true);
        }
        else
        {
            uCount = CSDrawCardCfg.GetData(uIndex).f_uItemCount;
            CSCardMgr.f_instance.CreateShowGetItem(sName, uCount, IsChangeStone);
        }
    }

    /// <summary>
    /// Shared cleanup before the next draw. It clears the cards, resets the first-open and skip
    /// flags, stops the background audio and asks for a new random card.
    /// </summary>
    public void ShowHeroReturnToMainLine()
    {
        Clear();
        this.f_bFlag = false;
        m_bIsClickSkipBtn = false; // 解除点击跳过的锁定
        I_Unity2Dll.StopUIBgAudioSound();
        I_Unity2Dll.GetRandomCard();
    }

    /// <summary>
    /// Runs the same teardown as DoExit but without guide events or the close sound. It also
    /// cancels a pending InvokeShowWinner, and it does nothing while no "CardWnd" object exists.
    /// </summary>
    void ConnectionInterrupt()
    {
        GameObject go = GameObject.Find("CardWnd");
        if (go != null)
        {
            f_bFlag = false;
            this.Clear();
            // 删除首次打捞对应的游戏对象
            if (_parentObj != null)
            {
                GameObject.Destroy(_parentObj);
            }
            
            _cardWnd.SetActive(false);
            CSSceneMgr.ShowMainCity(true);
            SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
            // 点击退出按钮，要是有正在执行的动画，需要取消相关动画的invoke
            if (_csRanceMgr != null)
            {
                _csRanceMgr.CancelSomeInvoke();
            }
            // 设置灯塔按钮状态
            if (SCR_LightTowerWireFrame.ms_dictMainCityName.ContainsKey("打捞"))
            {
                SCR_LightTowerWireFrame.ms_dictMainCityName["打捞"].RefreshSalvageBtn();
            }
            if (IsInvoking("InvokeShowWinner"))
            {
                CancelInvoke("InvokeShowWinner");
            }
            m_bIsClickSkipBtn = false; // 解除点击跳过的锁定
            if (m_palyerInfo != null)
            {
                m_scrPlayerInfo.SetMaskState(false);
            }
            // 断线时销毁还没弹出的动画
            CSCardMgr.f_instance.DestroyShowWnd();         
        }
    }

    void OnDestroy()
    {
        // Unsubscribing stops the static event from keeping this destroyed component alive and
        // calling it later.
        SCR_Dll2Unity.DrawCardDisconnectionEvent -= ConnectionInterrupt;
    }

}
