/*
 * Runs the race animation that picks a winner among five drawn cards. RiseAni lifts and shuffles
 * the cards. One second later FallInRace opens the race window, builds the lanes and moves the
 * cards onto their rows. After another second InitGame starts the per-frame race in Update. Each
 * frame, RemoveRule moves every card at a speed looked up for its track segment, while Update
 * scrolls the camera container and the sea. When the winner comes within 40 units of the finish,
 * or skip is pressed, a reveal fades in a mask, enlarges the winner's card, and InvokeShowWinner
 * shows the reward.
 */
using GameLogic.Framework;
using GameLogic.Scene.selectLevelScene.card;
using UnityEngine;

using System.Collections.Generic;



public class SCR_RaceMgr : MonoBehaviour 
{
    public GameObject _raceWnd;
    public SCR_CardWndMgr _csCardWndMgr;
    public GameObject _drawCardWnd;
    public List<GameObject> _track = null;             
    public GameObject _maskObj = null;            
    public GameObject _skipBtn = null;
    public GameObject _finishLine = null;
    public UILabel _ShowDistance = null;
    public GameObject _parentObj = null;

    /// <summary>
    /// Set in Start so other code can reach the race manager without holding a reference.
    /// </summary>
    public static SCR_RaceMgr f_instance = null;

    private List<GameObject> m_displayMemberList = null;
    private GameObject m_TopFiveObj = null;
    private GameObject m_winnerObj = null;
    private GameObject m_trackObj = null;

    /// <summary>
    /// Units per track segment, read in InitRance. Together with m_uMultiple it places the finish
    /// seven segments from the start.
    /// </summary>
    private int m_uStageLen = 0;
    /// <summary>
    /// True from InitGame until the winner nears the finish or skip is pressed. While true, Update
    /// calls RemoveRule and scrolls the camera container and the sea.
    /// </summary>
    private bool m_bToMove = false;
    private float m_finishPoint = 0;
    /// <summary>
    /// Reference point for the camera-follow offset; InitGame sets it to zero.
    /// </summary>
    private Vector3 m_changeShotPoint = new Vector3();
    
    /// <summary>
    /// Container found by name. Update shifts it left so that the leading card stays in view.
    /// </summary>
    private GameObject m_moveObj = null;
    private Vector3 m_targetPoint = new Vector3();
    private Vector3 m_targetDir = new Vector3();
    private int m_uMultiple = 0;
    /// <summary>
    /// The negative of the finish point. The camera container and the sea stop once the container
    /// passes this x.
    /// </summary>
    private float m_fShotToStopX = 0;
    /// <summary>
    /// Number of tiles created per lane in InitTrack, derived from how far the sea scrolls before
    /// the winner finishes.
    /// </summary>
    private int m_needSplitCount = 0;
    private List<GameObject> m_trackList;

    private float m_fHideOrShowTime = 0.5f;
    /// <summary>
    /// Converts remaining track units into displayed metres. A value of 0 means it is not yet
    /// computed, so RemoveRule works it out on its next call.
    /// </summary>
    private float m_fShowRaceScale = 0;

    /// <summary>
    /// True during the reveal after the race. m_bIsNext splits the reveal into the mask fade and
    /// the winner zoom, and m_fTimeCount times each half.
    /// </summary>
    private bool m_bIsStart = false;
    private float m_fTimeCount = 0;
    private bool m_bIsNext = false;
    private float m_fGraduallySpeed = 0;
    private float m_fWinnerNeedTime = 0;
    private float m_fSeaMoveSpeed = 0;
    /// <summary>
    /// False until RemoveRule's first moving frame, so the cards switch to leaning waves only once
    /// per race.
    /// </summary>
    private bool m_bIsFalg = false;

    /// <summary>
    /// Set when the race ends, either by skip or by the winner reaching the finish. Cleared on
    /// return to the main city or on disconnection.
    /// </summary>
    private bool m_bIsClickSkipBtn = false;
    private float m_fScreenWidth = 0;
    private float m_shotSpeed = 300f;

    /// <summary>
    /// 获取是否点击跳过按钮
    /// </summary>
    public bool f_bIsClickSkipBtn
    {
        get { return m_bIsClickSkipBtn; }
    }
    void Start()
    {
        // Unsubscribed in OnDestroy, since this static event would otherwise keep calling a
        // destroyed object.
        SCR_Dll2Unity.RaceDisconnectionEvent                +=RaceDisconnection;
        UIEventListener.Get(_skipBtn).onClick               += OnclickSkip;
        // Skip stays disabled until InitGame, when the cards start to move.
        _skipBtn.GetComponent<UIButton>().isEnabled          = false;
        _ShowDistance.text                                   = "";
        f_instance                                           = this;

        // The label starts at the configured total in metres; RemoveRule counts it down.
        _ShowDistance.text = GameLogic.Config.CSMainLineValueCfg.GetData("打捞显示的总米数").f_fNum + "  M";

        UIRoot uiRoot                                        = SCR_MainLineRoot.f_instance.f_transfrom.GetComponent<UIRoot>();
        // Screen width in UI units. For example, an active height of 640 on a 1280x720 screen
        // gives a factor of 640/720 ≈ 0.889, so the width is about 1138.
        float fSource                                        = uiRoot.activeHeight / (float)Screen.height;
        m_fScreenWidth                                       = Screen.width * fSource;
    }
    /// <summary>
    /// 抽上来的五个属性赛船浮起
    /// </summary>
    /// <param name="topFive">将要进赛道比赛的宠物</param>
    /// <param name="liferingObj">获胜者头像的生命环</param>
    public void RiseAni(List<GameObject> topFive, GameObject liferingObj)
    {
        // The mask starts fully transparent; the reveal in Update fades it in.
        Color color         = _maskObj.GetComponent<UISprite>().color;
        color.a             = 0;
        _maskObj.GetComponent<UISprite>().color = color;            // 需要在抽卡的时候还原
        m_displayMemberList = new List<GameObject>();
        // Moves five cards out of topFive into m_displayMemberList in random order, so those
        // entries are removed from the caller's list.
        RandomOrder(topFive);
     
        for (int i = 0; i < m_displayMemberList.Count; i++)
        {
            GameObject go       = m_displayMemberList[i];
            // Each card rises 40 units and grows to 1.4x over half a second before the race opens.
            TweenPosition.Begin(go, 0.5f, go.transform.localPosition + Vector3.up * 40);
            TweenScale.Begin(go, 0.5f, Vector3.one * 1.4f);
            SCR_CardItem scrCardItem    = go.GetComponent<SCR_CardItem>();
            GameObject tmpCardObj       = scrCardItem._goCard;
            if (tmpCardObj != null)
            {
                tmpCardObj.transform.parent.FindChild("Wave").gameObject.SetActive(false);      // 需要在抽卡的时候还原
            }

        }
        // FallInRace runs one second later; CancelSomeInvoke can stop it.
        Invoke("FallInRace", 1.0f);
    }

    /// <summary>
    /// 被抽上来的卡片入水
    /// </summary>
    private void FallInRace()
    {
        // If skip was already pressed in the card window, the race is never shown.
        if (_csCardWndMgr.f_bIsClickSkipBtn)
        {
            return;
        }
        _raceWnd.SetActive(true);
        // Relies on m_displayMemberList having been filled by RiseAni.
        InitRance();

        for (int i = 0; i < m_displayMemberList.Count; i++)
        {
            GameObject displayMember = m_displayMemberList[i];
            displayMember.transform.parent = m_TopFiveObj.transform;
            // Rows are 124 units apart, from y = 193 for the first card down to y = -303 for the
            // fifth.
            TweenPosition.Begin(displayMember, 0.5f, new Vector3(0, 285 - i * 124 - 92, 0));
            TweenScale.Begin(displayMember, 0.5f, Vector3.one * 1.1f);
            // Turning the object off and on again runs its components' disable and enable handlers
            // after the reparenting.
            displayMember.SetActive(false);
            displayMember.SetActive(true);
        }

        // InitGame starts the race one second later, once the cards have settled on their rows.
        Invoke("InitGame", 1.0f);
    }

    /// <summary>
    /// 初始化赛道界面
    /// </summary>
    private void InitRance()
    {
        m_fSeaMoveSpeed                                     = I_Unity2Dll.RetMainLineValueCfgFloatNum("整个海浪赛道的移动速度");
        m_uStageLen                                         = I_Unity2Dll.RetMainLineValueCfgNum("救人范围的单位格子数");
        m_uMultiple                                         = I_Unity2Dll.RetMainLineValueCfgNum("赛道扩大倍数");
        m_fHideOrShowTime                                   = I_Unity2Dll.RetMainLineValueCfgFloatNum("抽卡界面的渐隐渐现时间");
        m_fTimeCount                                        = 0;
        // Alpha change per second, so a fade from 0 to 1 takes m_fHideOrShowTime seconds.
        m_fGraduallySpeed                                   = 1 / m_fHideOrShowTime;
        // With a segment of 100 and a multiple of 2, the finish sits at x = 1400 and the camera
        // stop at x = -1400.
        m_finishPoint                                       = m_uStageLen * 7 * m_uMultiple;
        m_fShotToStopX                                      = -m_finishPoint;
        // GameObject.Find only returns active objects, so these must be active when the race
        // opens.
        m_moveObj                                           = GameObject.Find("MoveObj");
        m_moveObj.transform.localPosition                   = Vector3.zero;
        m_trackObj                                          = GameObject.Find("trackObj");
        m_trackObj.transform.localPosition                  = Vector3.zero;
        m_TopFiveObj                                        = GameObject.Find("topFiveObj");
        //终点线
        _finishLine.transform.localPosition                 = new Vector3(m_finishPoint, 0, 0);        
        _finishLine.SetActive(true);
        //浇铸单位长度
        int _widthCount                                     = (int)_track[0].GetComponent<UIGrid>().cellWidth;
        // 初始化宠物位置 并计算浪头冲过终点所需时间
        InitMember();
        // 计算胜利宠物速度变为1时冲过终点的时间 赛道只初始化到这个时间长度 其他时间重复使用初始化的赛道

        if (m_fWinnerNeedTime * m_fSeaMoveSpeed % _widthCount == 0)     // 多分割几条赛道 防止出现黑边
        {
            m_needSplitCount = (int)(m_fWinnerNeedTime * m_fSeaMoveSpeed) / _widthCount + 2;
        }
        else
        {
            m_needSplitCount = (int)(m_fWinnerNeedTime * m_fSeaMoveSpeed) / _widthCount + 3;
        }
        InitTrack();

        m_bIsFalg                                           = false;
    }
    /// <summary>
    /// 初始化参与赛船位置
    /// </summary>
    private void InitMember()
    {
        for (int i = 0; i < m_displayMemberList.Count; i++)
        {
            GameObject go                                   = m_displayMemberList[i];
            SCR_CardItem scrCardItem                        = go.GetComponent<SCR_CardItem>();
            scrCardItem.f_bIsAlterDepth                     = false;
            //需要更改Layer 让赛船卡片显示在上面
            ResetDepth(scrCardItem);
            scrCardItem.ShowOrHideName(true);
            // If several cards are flagged as winner, the last one is kept. If none is flagged,
            // m_winnerObj and m_fWinnerNeedTime keep their earlier values.
            if (scrCardItem.f_bIsWinner)
            {
                m_winnerObj                                 = go;
                m_fWinnerNeedTime                           = I_Unity2Dll.GetWinnerNeedTime(scrCardItem.f_uAllStage, scrCardItem.f_fProjectIndex);
            }
        }
    }
    /// <summary>
    /// 初始化赛道
    /// </summary>
    private void InitTrack()
    {
        m_trackList = new List<GameObject>();
        // Six lanes, so _track needs at least six entries.
        for (int u = 1; u <= 6; u++)
        {
            for (int i = 0; i < m_needSplitCount; i++)
            {
                // Lanes 1 to 5 use prefabs Tack1 to Tack5, and lane 6 reuses Tack3.
                GameObject go                               = I_Unity2Dll.CreateGameObject("Tack" + (u > 5 ? u - 3 : u)); ;
                go.transform.parent                         = _track[u - 1].transform;
                go.transform.localScale                     = new Vector3(1, 1, 1);
                go.transform.name                           = "tack" + u + i;
                // Tiles overlap by 2 units, and each tile after the first is shifted 8 units back
                // toward the first, so no gaps show between tiles.
                float fWidth                                = go.GetComponent<UISprite>().width - 2;
                if (i == 0)
                {
                    go.transform.localPosition              = new Vector3(0, 0, 0);
                }
                else if (u % 2 == 0)
                {
                    go.transform.localPosition              = new Vector3(-(i * fWidth) + 8, 0, 0);
                }
                else
                {
                    go.transform.localPosition              = new Vector3(i * fWidth - 8, 0, 0);
                }
                // Recorded so that Clear can destroy every tile.
                m_trackList.Add(go);
            }
            //给新分离出来的赛道添加自动播放动画效果脚本
            _track[u - 1].GetComponent<SCR_EnterRaceAni>().Init();
        }
    }

    /// <summary>
    /// 赛道渐隐渐现
    /// </summary>
    public void InitGame()
    {
        m_changeShotPoint                                   = Vector3.zero;
        // Cards bob quickly while the race runs; the end of the race switches them back to slow
        // bobbing.
        IsShakeSpeedUp(true);
        m_bToMove                                           = true;
        m_bIsNext                                           = false;
        I_Unity2Dll.PlayUIBgAudioSound("游泳时背景音乐");

        // 使跳过按钮在赛船开始移动的时候就可以被点击 为了解除障碍
        _skipBtn.GetComponent<UIButton>().isEnabled          = true;
    }

    /// <summary>
    /// 随机排列抽上来的宠物
    /// </summary>
    private void RandomOrder(List<GameObject> topFive)
    {
        // Always takes five cards, so topFive needs at least five entries. Each pick is removed
        // from the list, so no card repeats.
        for (int i = 0; i < 5; i++)
        {
            int randIndex                                   = Random.Range(0, topFive.Count);
            m_displayMemberList.Add(topFive[randIndex]);
            topFive.RemoveAt(randIndex);
        }
    }

    /// <summary>
    /// 更改宠物和头像的Layer
    /// </summary>
    private void ResetDepth(SCR_CardItem scrCardItem)
    {
        // Resulting order from back to front: quality at 19, stone and wave parts at 20, card and
        // stars at 21, crying parts at 22.
        int depth = 20;
        scrCardItem._goStoneSprite.GetComponent<UISprite>().depth  = depth + 0;
        scrCardItem._goCard.GetComponent<UISprite>().depth         = depth + 1;
        scrCardItem._goQuality.GetComponent<UISprite>().depth      = depth - 1 < 0 ? 1 : depth - 1;
        for (int i = 0; i < scrCardItem._goStar.Length; i++)
        {
            scrCardItem._goStar[i].GetComponent<UISprite>().depth  = depth + 1;
        }
        foreach (Transform tr in scrCardItem._goWave.transform)
        {
            if (tr.name == "1" || tr.name == "2")
            {
                tr.gameObject.GetComponent<UISprite>().depth       = depth + 0;
            }
        }
        foreach (Transform tr in scrCardItem._goCry.transform)
        {
            if (tr.name == "1" || tr.name == "2")
            {
                tr.gameObject.GetComponent<UISprite>().depth       = depth + 2;
            }
        }
    }

    void Update()
    {
        if (m_bToMove)
        {
            RemoveRule();

            // Finds the card furthest right relative to m_changeShotPoint. With no cards, distance
            // stays at float.MinValue and nothing moves.
            float distance          = float.MinValue;
            int distanceIndex       = 0;
            for (int i = 0; i < m_displayMemberList.Count; i++)
            {
                float tmp           = m_displayMemberList[i].transform.localPosition.x - m_changeShotPoint.x;
                if (tmp > distance)
                {
                    distance        = tmp;
                    distanceIndex   = i;
                }
            }
            if (distance > 0 && m_moveObj.transform.localPosition.x >= m_fShotToStopX)
            {
                //将要赶到的点
                m_targetPoint       = new Vector3(m_changeShotPoint.x - m_displayMemberList[distanceIndex].transform.localPosition.x, m_moveObj.transform.localPosition.y, 0);
                //方向
                m_targetDir         = m_targetPoint - m_moveObj.transform.localPosition;

                SCR_CardItem cardItem = m_displayMemberList[distanceIndex].GetComponent<SCR_CardItem>();
                // The container follows at the leader's current segment speed.
                m_shotSpeed           = cardItem.f_fStageSpeed;

                // The container only moves left; it never moves back to the right.
                if (m_targetPoint.x - m_moveObj.transform.localPosition.x < 0)
                {
                    m_moveObj.transform.localPosition += m_shotSpeed * Time.deltaTime * m_targetDir.normalized;
                }
            }
        }

        /////////////////////////////////
        //当赛船速度慢下来以后使赛道向前继续运动一段时间（抵消之前赛船移动到赛道中间的那段offset的位移）
        /////////////////////////////////
        if (m_moveObj != null && m_bToMove && m_moveObj.transform.localPosition.x >= m_fShotToStopX)
        {
            // Sea tiles scroll left at a constant speed until the container reaches
            // m_fShotToStopX.
            m_trackObj.transform.localPosition += m_fSeaMoveSpeed * Time.deltaTime * Vector3.left;
        }

        /////////////////////////////////
        //宠物赶到赛道中央之后，进行赛道渐隐 赢得权宠物渐显 头像渐隐 赢得宠物右边框渐显
        /////////////////////////////////
        if (m_bIsStart)
        {
            bool isInit = true;
            m_fTimeCount += Time.deltaTime;
            if (!m_bIsNext)
            {
                if (isInit)
                {
                    isInit                  = false;
                    _maskObj.SetActive(true);
                    SetPropertyWinner();
                    DelSpray();
                }
                // Mask alpha rises from 0 by 1/m_fHideOrShowTime per second, reaching 1 when this
                // half ends.
                GraduallyShow(_maskObj.GetComponent<UISprite>());
                if (m_fTimeCount >= m_fHideOrShowTime)
                {
                    m_bIsNext               = true;
                    // Resetting the counter times the second half from zero.
                    m_fTimeCount            = 0;
                    return;
                }
            }
            else if (m_bIsNext)
            {
                //把胜利方放大，显示信息 1 往下滑动
                bool isInit1 = true;

                if (isInit1)
                {
                    isInit1                 = false;
                    //放大之前把头像弄上去，要不会突兀
                    TweenPosition.Begin(m_winnerObj, m_fHideOrShowTime, new Vector3(0, -60, 0));
                }

                if (m_fTimeCount >= m_fHideOrShowTime)
                {
                    // Clearing m_bIsStart ends the reveal, so the zoom and the Invoke below are
                    // scheduled once.
                    m_bIsStart              = false;
                    GameObject tmpCardObj   = m_winnerObj.GetComponent<SCR_CardItem>()._goCard;

                    int tmpIndex            = m_winnerObj.GetComponent<SCR_CardItem>().f_uIndex;
                    I_Unity2Dll.GetCardName(tmpIndex);
                    //卡片放大
                    TweenScale.Begin(tmpCardObj, m_fHideOrShowTime, new Vector3(2, 2, 2));

                    // InvokeShowWinner runs once the doubling of the card has had
                    // m_fHideOrShowTime to finish.
                    Invoke("InvokeShowWinner", m_fHideOrShowTime);
                }
            }
        }
    }

    /// <summary>
    /// 更改赛道速度
    /// </summary>
    private void RemoveRule()
    {
        // The winner's remaining distance to the finish. The race ends when it drops below 40.
        float distance  = m_finishPoint - m_winnerObj.transform.localPosition.x;
        //算出初始化时候使用的缩放倍数
        if (m_fShowRaceScale == 0)
        {
            float fNum = GameLogic.Config.CSMainLineValueCfg.GetData("打捞显示的总米数").f_fNum;
            // Computed on the first call only, so the label starts near the configured total. For
            // example, 500 m over a distance of 1000 gives a scale of 0.5, and 600 units left then
            // shows (600 - 40) * 0.5 = 280 M.
            m_fShowRaceScale = fNum / distance;
        }
        /////////////////////////////////
        //算出胜利宠物所处的级别 并且设置 以及修改速度
        /////////////////////////////////
        if (distance < 40)
        {
            _skipBtn.GetComponent<UIButton>().isEnabled  = false;
            m_fShowRaceScale                 = 0.0f;
            _ShowDistance.text               = 0 + "  M";
            m_bToMove                        = false;
            m_bIsStart                       = true;
            m_bIsClickSkipBtn                = true;
            SetTweenRotation();
            DoCry();
            IsShakeSpeedUp(false);
            I_Unity2Dll.StopUIBgAudioSound();
            I_Unity2Dll.PlaySound("打捞系统游泳冠军产生");
            return;
        }
        else
        {
            _ShowDistance.text               = (int)((distance - 40) * m_fShowRaceScale) + "  M";
            for (int i = 0; i < m_displayMemberList.Count; i++)
            {
                GameObject displayMember                    = m_displayMemberList[i];
                float cold                                  = m_finishPoint - displayMember.transform.localPosition.x;
                SCR_CardItem rscCardItem                    = displayMember.GetComponent<SCR_CardItem>();
                GameObject tmpCardObj                       = rscCardItem._goCard;
                if (tmpCardObj != null && !m_bIsFalg)
                {
                    tmpCardObj.transform.parent.FindChild("LeanWave_L").gameObject.SetActive(true);
                    tmpCardObj.transform.parent.FindChild("LeanWave_R").gameObject.SetActive(false);
                    tmpCardObj.transform.parent.FindChild("Wave").gameObject.SetActive(false);
                }
                // Segment 1 to 7 from the card's distance to the finish. With a segment of 200 and
                // the finish at 1400: x = 0 gives 1, x = 700 gives (int)3.5 + 1 = 4, and x = 1350
                // gives 7. A card past the finish gets 8 and keeps its last speed.
                int projectMember = (int)(7 - (float)cold / (m_uStageLen * m_uMultiple)) + 1;
                if (projectMember <= 7)
                {
                    rscCardItem.f_fStageSpeed = I_Unity2Dll.GetStageSpeed(rscCardItem.f_fProjectIndex, projectMember) * m_uMultiple;
                }
                // -Vector3.left points right, so each card moves toward the finish at its segment
                // speed.
                displayMember.transform.localPosition          += -Vector3.left * (rscCardItem.f_fStageSpeed) * Time.deltaTime;
            }
        }
        m_bIsFalg = true;
    }

    /// <summary>
    /// 当跳过按钮点击时，由远动转为赢权动
    /// </summary>
    private void SetTweenRotation()
    {
        // Switches every card from the leaning waves used during the race back to the plain wave.
        for (int i = 0; i < m_displayMemberList.Count; i++)
        {
            GameObject displayMember               = m_displayMemberList[i];
            SCR_CardItem scrCardItem               = displayMember.GetComponent<SCR_CardItem>();
            GameObject tmpCardObj                  = scrCardItem._goCard;
            tmpCardObj.transform.parent.FindChild("LeanWave_L").gameObject.SetActive(false);
            tmpCardObj.transform.parent.FindChild("LeanWave_R").gameObject.SetActive(false);
            tmpCardObj.transform.parent.FindChild("Wave").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 给每个落水宠物 播放哭泣动画
    /// </summary>
    private void DoCry()
    {
        for (int i = 0; i < m_displayMemberList.Count; i++)
        {
            GameObject displayMember = m_displayMemberList[i];
            // Only losing cards cry.
            if (!displayMember.GetComponent<SCR_CardItem>().f_bIsWinner)
            {
                _csCardWndMgr.DoCry(displayMember);
            }
        }
    }
    /// <summary>
    /// 删除浪花
    /// </summary>
    private void DelSpray()
    {
        foreach (Transform child in m_winnerObj.transform)
        {
            if (child.name == "Item")
            {
                foreach (Transform child1 in child)
                {
                    if (child1.name == "Wave")
                    {
                        child1.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 给胜利的赛船设置属性
    /// </summary>
    private void SetPropertyWinner()
    {
        // Reparenting to the race window takes the winner out of the row container. Its bobbing
        // tweens and SCR_CardItem are switched off, it is drawn at depth 91 above the mask, and
        // its rotation is squared up.
        m_winnerObj.transform.parent                               = _raceWnd.transform;
        GameObject tmpCardObj                                      = m_winnerObj.GetComponent<SCR_CardItem>()._goCard;
        tmpCardObj.GetComponent<TweenPosition>().enabled           = false;
        tmpCardObj.GetComponent<TweenRotation>().enabled           = false;
        tmpCardObj.GetComponent<UISprite>().depth                  = 91;
        m_winnerObj.GetComponent<SCR_CardItem>().enabled           = false;
        tmpCardObj.transform.rotation                              = Quaternion.Euler(Vector3.zero);
    }

    /// <summary>
    /// 延时逻辑方法
    /// </summary>
    private void InvokeShowWinner()
    {
        // Returns when no winner was set or the winner object has been destroyed.
        if (m_winnerObj == null)
        {
            return;
        }
        SCR_CardItem scrCardItem    = m_winnerObj.GetComponent<SCR_CardItem>();
        int uIndex                  = scrCardItem.f_uIndex;
        bool uIsStone               = scrCardItem.f_bIsChangeStone;
        string sName                = I_Unity2Dll.GetCardName(uIndex);
        int uStarCount              = scrCardItem.f_uStarLevel;
        int uCount                  = 1;
        // The winner card is hidden before the reward display appears.
        scrCardItem.gameObject.SetActive(false);
        // 碎片
        if (uIsStone)
        {
            // Soul-stone reward: the config row for name and star level gives the item name and
            // count. A missing row logs an error and shows nothing.
            if (GameLogic.Config.CSHeroSoulStoneCfg.GetData(sName, uStarCount) == null)
            {
                Debug.LogError("在HeroSoulStoneCfg表中未找到 名字:[" + sName + "],星级:" + uStarCount + "的行");
                return;
            }
            uCount                  = GameLogic.Config.CSHeroSoulStoneCfg.GetData(sName, uStarCount).f_uExchangeStoneNum;
            sName                   = GameLogic.Config.CSHeroSoulStoneCfg.GetData(sName, uStarCount).f_sExchangeStoneName;
            CSCardMgr.f_instance.CreateShowGetItem(sName, uCount, uIsStone);
        }
        // 完整宠物
        else
        {
            // 武将已经拥有 通过原来的获取物品进行一定的显示 没有这样的这么个武将了
            if (I_Unity2Dll.IsHaveHero(sName))
            {
                List<Dictionary<string, string>> tmpInfoList    = new List<Dictionary<string, string>>();
                Dictionary<string, string> tmpDic               = new Dictionary<string, string>();
                tmpDic[sName]                                   = "Hero";
                uCount                                          = 1;
                tmpInfoList.Add(tmpDic);
                I_Unity2Dll.ShowHero(tmpInfoList, uCount, true);
            }
            // 武将未拥有，赋给他相应的信息
            else
            {
                // The count comes from the draw config row for the card's index.
                uCount                  = GameLogic.Config.CSDrawCardCfg.GetData(uIndex).f_uItemCount;
                CSCardMgr.f_instance.CreateShowGetItem(sName, uCount, uIsStone);
            }
        }

    }

    /// <summary>
    /// 渐现 根据物体所带的UISprite的组件的color属性的alpha值决定它的透明度
    /// </summary>
    /// <param name="sprite">想要渐现的物体所带的UISprite值</param>
    private void GraduallyShow(UISprite sprite)
    {
        if (sprite != null)
        {
            Color color                                              = sprite.color;
            // Alpha is not clamped here; the caller stops calling after m_fHideOrShowTime seconds.
            color.a                                                  = color.a + m_fGraduallySpeed * Time.deltaTime;
            sprite.color                                             = color;
        }
    }

    /// <summary>
    /// 渐隐
    /// </summary>
    /// <param name="sprite">想要渐隐的物体所带的UISprite值</param>
    private void GraduallyHide(UISprite sprite)
    {
        if (sprite != null)
        {
            Color color                                              = sprite.color;
            color.a                                                  = color.a - m_fGraduallySpeed * Time.deltaTime;
            sprite.color                                             = color;
        }
    }

    /// <summary>
    /// 当赛道移动时，宠物头像加速摇晃或者减速摇晃
    /// </summary>
    /// <param name="bIsSpeedUp">是否加速摇晃</param>
    private void IsShakeSpeedUp(bool bIsSpeedUp)
    {
        for (int i = 0; i < m_displayMemberList.Count; i++)
        {
            GameObject displayMember                                 = m_displayMemberList[i];
            SCR_CardItem scrCardItem                                 = displayMember.GetComponent<SCR_CardItem>();
            GameObject tmpCardObj                                    = scrCardItem._goCard;
            // Speeding up shortens the card's bob and sway cycles to 0.2 s and 0.3 s; slowing down
            // sets them to 1 s and 1.5 s.
            tmpCardObj.GetComponent<TweenPosition>().duration        = bIsSpeedUp == true ? 0.2f : 1f;
            tmpCardObj.GetComponent<TweenRotation>().duration        = bIsSpeedUp == true ? 0.3f : 1.5f;
        }
    }

    /// <summary>
    /// 重置赛道界面 将赛道动态创建的Gameojct销毁掉
    /// </summary>
    private void Clear()
    {
        // Destroys every tile InitTrack created, so m_trackList must have been built first.
        for (int i = 0; i < m_trackList.Count; i++)
        {
            Destroy(m_trackList[i]);
        }
    }

    /// <summary>
    /// 从赛道界面返回到主城界面
    /// </summary>
    public void ShowHeroReturnToMainLine()
    {
        // Tears down the lanes and the card window, resets both skip flags and stops the race
        // music.
        Clear();
        _csCardWndMgr.f_bFlag                        = false;
        m_bIsClickSkipBtn                            = false;

        _csCardWndMgr.Clear();

        _raceWnd.SetActive(false);

        I_Unity2Dll.StopUIBgAudioSound();
        I_Unity2Dll.GetRandomCard();
    }

    /// <summary>
    /// 添加点击跳过按钮的的事件
    /// </summary>
    /// <param name="go">想按钮所绑定的物体自身</param>
    void OnclickSkip(GameObject go)
    {
        // Stopping m_bToMove freezes the cards, the camera container and the sea where they are,
        // and the reveal starts from those positions.
        m_bIsClickSkipBtn                        = true;
        _skipBtn.GetComponent<UIButton>().isEnabled           = false;
        m_bToMove                                = false;
        m_bIsStart                               = true;
        SetTweenRotation();
        DoCry();
        IsShakeSpeedUp(false);
        I_Unity2Dll.StopUIBgAudioSound();
        I_Unity2Dll.PlaySound("打捞系统游泳冠军产生");
    }

    /// <summary>
    /// 当退出赛道界面时，取消界面开启后所有可能是用到的切换显示的Invoke方法
    /// </summary>
    public void CancelSomeInvoke()
    {
        // Each pending delayed step is cancelled so it cannot fire after the race window closes.
        if (IsInvoking("FallInRace"))
        {
            CancelInvoke("FallInRace");
        }
        if (IsInvoking("InitGame"))
        {
            CancelInvoke("InitGame");
        }
        if (IsInvoking("InvokeShowWinner"))
        {
            CancelInvoke("InvokeShowWinner");
        }
    }
    
    /// <summary>
    /// 宠物赛道界面的断线重连方法
    /// </summary>
    void RaceDisconnection()
    {
        // GameObject.Find returns only active objects, so this tear-down runs only while an active
        // object named RaceWnd exists.
        GameObject go = GameObject.Find("RaceWnd");
        if (go != null)
        {
            m_bIsClickSkipBtn = false;
            m_bToMove = false;
            Clear();
            if (_parentObj != null)
            {
                Destroy(_parentObj);
            }
            _csCardWndMgr.f_bFlag = false;
            _csCardWndMgr.Clear();
            if (_raceWnd != null)
            {
                _raceWnd.SetActive(false);
            }
            GameLogic.Scene.CSSceneMgr.ShowMainCity(true);
            SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
            // The salvage button is refreshed only if its entry is registered.
            if (SCR_LightTowerWireFrame.ms_dictMainCityName.ContainsKey("打捞"))
            {
                SCR_LightTowerWireFrame.ms_dictMainCityName["打捞"].RefreshSalvageBtn();
            }
            CancelSomeInvoke();
            CSCardMgr.f_instance.DestroyShowWnd();
        }
    }
    private void OnDestroy()
    {
        SCR_Dll2Unity.RaceDisconnectionEvent                -= RaceDisconnection; 
    }
}
