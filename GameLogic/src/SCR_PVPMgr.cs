/*
 * Runs the PVP lobby panel: Awake registers the last instance in a static field, and Start wires
 * buttons and reads the stamina cost from config. SetPVPPanel fills score, experience bar, rank
 * line and match history, taking the history from four static parallel lists. SetGuidePVPPanel is
 * used instead for the placement guide and sets m_bIsPVPGuide, which ResetCanClick honours.
 * PVPFight checks stamina, destroys the panel's parent and starts matching through _scrPVPBtn.
 * ClosePVP tears the panel down the same way, then fires at most one pending guide event.
 */
using System;
using UnityEngine;
using GameLogic.InitData;
using GameLogic.Config;

using System.Collections.Generic;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Rpc;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.BattleScene.PVP.PlayerTeam;
using GameLogic.Scene.MainlineScene.Shop;
using GameLogic.UI.MainlineScene.PVP;
using GameLogic.Framework;

public class SCR_PVPMgr : MonoBehaviour
{
    /// <summary>
    /// Points to the most recently awakened instance; it is never cleared here.
    /// </summary>
    public static SCR_PVPMgr _instace = null;

    public static string _sPVPEnemyHeroName = "";
    public static bool _bOpenPVPGM = false;

    public SCR_PVPBtn _scrPVPBtn;

    public SCR_PVP3DUIMgr _scrPVP3DUIMgr;
    public UIGrid _Event;
    public UILabel _Score;
    public UILabel _Num;
    public UILabel _Time;
    public UILabel _GuidePVP;
    public UILabel _AwardPosLabel;
    public UILabel _HeroLabel;
    public UILabel _AwardLabel;
    public UILabel _AllPos;
    public UILabel _PVPTitle;
    public UILabel _GuideInfo;
    public UILabel _AwardInfo;
    public UILabel _LevelLine;

    public UISprite _FightSp;
    public UISprite _HeroSp;
    public UISprite _AwardLevelSp;
    public UISprite __PVPAwardBtn;
    public UISprite _LevelLineSp;

    public GameObject _NeedStamina;
    public GameObject _Fight;
    public GameObject _Member;

    public GameObject _Close;
    public GameObject _goHideMembersBtn;

    public TweenScale m_TweenScale;                             //定级赛OK图标
    public UISprite _PVPExpBar;
    public UILabel _PVPLevelLabel;
    /// <summary>
    /// Indexed by level minus one in SetCurPvPLevelState.
    /// </summary>
    public UILabel[] _PVPPos = new UILabel[4]; 
    public UILabel _PVPWinNum;
    public UILabel _PVPLoseNum;
    public GameObject[] _arrGOPVPLevelBtn = new GameObject[4];              //青铜-钻石 4个级别btn

    public GameObject[]  _arrGoPVPSelected = new GameObject[4];                //青铜-钻石 4个级别旗帜
    public GameObject []_arrGoPVPTips = new GameObject[4];                     //青铜-星钻 4个级别tips
    public TweenScale[] _tsAwardSp = new TweenScale[4];                        //青铜-星钻 4个级别特效
    public TweenPosition[] _tpAwardSp = new TweenPosition[4];                       //青铜-星钻 4个级别特效
    public GameObject _DayAward;
    public GameObject _DayAwardUnable;
    public GameObject _goPVPAwardBtn;

    public GameObject _goIntegralShop;

    public GameObject _goWinAndLose;

    /// <summary>
    /// Set by SetCurPvPLevelState to the position label of the current level.
    /// </summary>
    private UILabel m_PVPPos;

    private Vector3 m_vecAwordPos = new Vector3(0, 149, 0);

    /// <summary>
    /// Created on the first award-panel click, then reactivated instead of rebuilt.
    /// </summary>
    private GameObject m_goPvpAwardPanel;

    /// <summary>
    /// All level flags start hidden; SetCurPvPLevelState later shows one.
    /// </summary>
    void Awake()
    {
        _instace = this;
        for (int i = 0; i < _arrGoPVPSelected.Length; i++)
        {
            _arrGoPVPSelected[i].SetActive(false);
        }
    }

    /// <summary>
    /// Pool of history rows, reused across SetPVPPanel calls instead of recreated.
    /// </summary>
    private List<GameObject> m_lstEventItem = new List<GameObject>();

    /// <summary>
    /// True while the guide panel is shown; SetPVPPanel resets it to false.
    /// </summary>
    private bool m_bIsPVPGuide;
    private int m_uPVPCount;
    private int m_uPVPPos;
    private int m_uPVPLevel;
    private List<CSPVPAwardCfg> m_lstPVPAward = new List<CSPVPAwardCfg>();
    /// <summary>
    /// PVPFight compares this cost with the player's current stamina.
    /// </summary>
    private int m_uStaminaLimit ;

    void Start()
    {
        UIEventListener.Get(_Close).onClick = ClosePVP;
        UIEventListener.Get(_Fight).onClick = PVPFight;
        UIEventListener.Get(_DayAward).onClick = OnClickDayAward;
        UIEventListener.Get(_goPVPAwardBtn).onClick = PVPAwardInfoPanel;
        UIEventListener.Get(__PVPAwardBtn.gameObject).onClick = PVPAwardInfoPanel;
        UIEventListener.Get(_Member).onClick = ShowMembers;
        UIEventListener.Get(_goHideMembersBtn).onClick = HideMembers;

        // The float config value is truncated by the cast, so 5.9 becomes 5.
        m_uStaminaLimit = (int)CSPVPValueCfg.GetData("PVP消耗点数").f_fPVPValue;

        // onPress fires on press and on release, so each tip stays visible only while its button
        // is held.
        UIEventListener.Get(_arrGOPVPLevelBtn[0]).onPress = DoClickLevel1Btn;       //按 - 显示
        UIEventListener.Get(_arrGOPVPLevelBtn[1]).onPress = DoClickLevel2Btn;
        UIEventListener.Get(_arrGOPVPLevelBtn[2]).onPress = DoClickLevel3Btn;
        UIEventListener.Get(_arrGOPVPLevelBtn[3]).onPress = DoClickLevel4Btn;

        UIEventListener.Get(_goIntegralShop).onClick = DoOpenIntegralShop;

        // The press target is the experience bar's parent, so the award info shows while the bar
        // area is held.
        UIEventListener.Get(_PVPExpBar.transform.parent.gameObject).onPress = DoLevelSpPress;
    }
    private void DoLevelSpPress(GameObject go, bool state)
    {
        _AwardInfo.gameObject.SetActive(state);
    }

    private void DoClickLevel1Btn(GameObject go, bool bPressed)
    {
        _arrGoPVPTips[0].GetComponent<UILabel>().text = CSPVPValueCfg.GetData("1INFO").s_sPVPValue;
        _arrGoPVPTips[0].SetActive(bPressed);
    }
    private void DoClickLevel2Btn(GameObject go, bool bPressed)
    {
        _arrGoPVPTips[1].GetComponent<UILabel>().text = CSPVPValueCfg.GetData("2INFO").s_sPVPValue;
        _arrGoPVPTips[1].SetActive(bPressed);
    }
    private void DoClickLevel3Btn(GameObject go, bool bPressed)
    {
        _arrGoPVPTips[2].GetComponent<UILabel>().text = CSPVPValueCfg.GetData("3INFO").s_sPVPValue;
        _arrGoPVPTips[2].SetActive(bPressed);
    }
    private void DoClickLevel4Btn(GameObject go, bool bPressed)
    {
        // The fourth tip gets empty text rather than a config entry.
        _arrGoPVPTips[3].GetComponent<UILabel>().text = "";
        _arrGoPVPTips[3].SetActive(bPressed);
    }
    public void DoOpenIntegralShop(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        CSShopMgr.f_instance.CreateShopWnd("PVP商店");
    }

    void ShowMembers(GameObject go)
    {
        I_Unity2Dll.PlaySound("组内成员");
        _goHideMembersBtn.GetComponent<UISprite>().depth = 100;
        // ShowMembers disables Member and Fight; ResetCanClick turns them back on outside the
        // guide.
        SetCanotClick();
        _scrPVP3DUIMgr.SetPVPPos(_scrPVPBtn._sLevel, _scrPVPBtn._sName, _scrPVPBtn._sScore);
    }
    void HideMembers(GameObject go)
    {
        // Only undoes the depth change when Member is disabled, as ShowMembers leaves it, and the
        // player has a level of at least 1.
        if (_Member.GetComponent<UIButton>().isEnabled == false && m_uPVPLevel >= 1)
        {
            _goHideMembersBtn.GetComponent<UISprite>().depth = 0;
            I_Unity2Dll.PlaySound("组内成员列表关闭");
        }
    }

    public void OnClickDayAward(GameObject go)
    {
        I_Unity2Dll.PlaySound("领取宝箱时");
        I_Unity2Dll.PVPDayAward(CSPVPMgr.ms_sDayAward);
        _DayAward.SetActive(false);
    }

    /// <summary>
    /// The default null argument lets code call this without a click source. Flags are reset and
    /// the main city is shown before the panel is destroyed.
    /// </summary>
    public void ClosePVP(GameObject go = null)
    {
        CSInitHeroData.ms_bReallyEnemmy = false;
        CSHeroSkillData.ms_bPveEnemySkill = false;
        I_Unity2Dll.PlaySound("返回关闭按钮");
        GameLogic.Scene.CSSceneMgr.ShowMainCity(true);
        _scrPVPBtn._BtnMenu.SetActive(true);
        _scrPVPBtn._PVPPanelBg.SetActive(false);
        // Unity's Destroy takes effect at the end of the frame, so the guide checks below still
        // run.
        Destroy(transform.parent.gameObject);

        // The first-charge guide has priority. Each branch returns, so one close fires at most one
        // guide event, and a pending m_sPVPGuide is cleared only when it fires.
        if (!I_Unity2Dll.CheckFinished("PVP首充"))
        {
            SCR_GuideMgr.TriggerEvent("PVP首充");
            return;
        }
        if (SCR_GuideMgr.m_sPVPGuide == "掠夺")
        {
            SCR_GuideMgr.TriggerEvent("掠夺");
            SCR_GuideMgr.m_sPVPGuide = "";
            return;
        }
        if (SCR_GuideMgr.m_sPVPGuide == "羁绊")
        {
            SCR_GuideMgr.TriggerEvent("羁绊");
            SCR_GuideMgr.m_sPVPGuide = "";
            return;
        }
    }

    void PVPFight(GameObject go)
    {
        // The check is strict: with a cost of 5, stamina 5 passes and stamina 4 shows the stamina
        // tip.
        if (m_uStaminaLimit > CSPVPMgr.ms_uPVPStamina)
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            SCR_TipsLabel.CreateTipsWnd("耐力");
            return;
        }
        // Ends the PVP entry guide before matching starts.
        if (SCR_GuideMgr.m_sCurGuide == "进入PVP")
        {
            SCR_GuideMgr.DestroyGuideMark();
            SCR_GuideMgr.CanFinishGuide();
            SCR_GuideMgr.FinishedGuide();
        }
        CSAudioMgr.PlaySound("开始匹配");
        Destroy(transform.parent.gameObject);
        CSSceneMgr.ShowMainCity(true);
        // Passes the guide flag so matching can tell a placement match from a normal one.
        _scrPVPBtn.StartPVPCheck(m_bIsPVPGuide);
        _scrPVPBtn._PVPPanelBg.SetActive(false);
    }



    public void SetCanotClick()
    {
        _Member.GetComponent<UIButton>().isEnabled = false;
        _Fight.GetComponent<UIButton>().isEnabled = false;
    }

    /// <summary>
    /// Has no effect while the guide panel is shown, so buttons disabled by SetGuidePVPPanel or
    /// SetCanotClick stay off.
    /// </summary>
    public void ResetCanClick()
    {
        if (!m_bIsPVPGuide)
        {
            _Member.GetComponent<UIButton>().isEnabled = true;
            _Fight.GetComponent<UIButton>().isEnabled = true;
        }
    }

    public void SetGuidePVPPanel()
    {
        if (SCR_GuideMgr.m_sCurGuide == "进入PVP")
        {
            I_Unity2Dll.ShowCommunicationWnd("pvp1");
        }
        m_bIsPVPGuide = true;
        _Score.text = "0";
        _GuidePVP.gameObject.SetActive(true);
        _Member.GetComponent<UIButton>().isEnabled = false;
        _GuidePVP.gameObject.SetActive(true);


        // Level 1 at position 201 is used to reach the highest-tier award entry.
        string sPVPNextAward = CSPVPMgr.GetPVPNextAward(1, 201);        //用于显示最高那个级别的配表    
        _AwardPosLabel.text = sPVPNextAward;
        // Takes the first two characters of the award text, so that text must be at least two
        // characters long.
        _AwardLevelSp.spriteName = sPVPNextAward.Substring(0, 2) + "级";
        GetPVPNextAward(1, 201);
        _NeedStamina.SetActive(false);
        _DayAward.transform.parent.gameObject.SetActive(false);
        _Event.transform.parent.parent.gameObject.SetActive(false);
        _PVPLevelLabel.transform.parent.gameObject.SetActive(false);

        _goPVPAwardBtn.transform.gameObject.SetActive(false);
        __PVPAwardBtn.gameObject.SetActive(false);
        _goIntegralShop.gameObject.SetActive(false);
        _GuideInfo.transform.gameObject.SetActive(true);

        _goWinAndLose.gameObject.SetActive(false);

        _PVPTitle.text = "考核比赛";
    }
    /// <summary>
    /// Maps levels 1 to 4 to group names; any other value gives an empty string.
    /// </summary>
    private string GetGroupName(int uPVPLevel)
    {
        string sGroupName = "";
        switch (uPVPLevel)
        {
            case 1:
                sGroupName = "青铜";
                break;
            case 2:
                sGroupName = "白银";
                break;
            case 3:
                sGroupName = "黄金";
                break;
            case 4:
                sGroupName = "钻石";
                break;
        }
        return sGroupName;
    }

    /// <summary>
    /// Activates only the entry whose index is level minus one, so level 3 uses index 2. Levels
    /// outside 1 to 4 change nothing, and m_PVPPos keeps its previous value.
    /// </summary>
    private void SetCurPvPLevelState(int uPVPLevel)
    {
        for (int i = 0; i < 4; i++)
        {
            if (i + 1 == uPVPLevel)
            {
                m_PVPPos = _PVPPos[i];
                _PVPPos[i].transform.parent.gameObject.SetActive(true);
                _arrGoPVPSelected[i].SetActive(true);
                _tsAwardSp[i].ResetToBeginning();
                _tpAwardSp[i].ResetToBeginning();
                _tsAwardSp[i].PlayForward();
                _tpAwardSp[i].PlayForward();
                return;
            }
        }
    }

    /// <summary>
    /// Stores level, position and count for the award panel and HideMembers, then redraws every
    /// part of the regular panel.
    /// </summary>
    public void SetPVPPanel(int uPVPScore, int uPVPLevel, int uPVPPos, int uPVPCount,
        int uPVPDiffTime, bool bShowAllPos, int uAllPos, int uWinNum, int uLoseNum)
    {
       m_uPVPPos = uPVPPos;
       m_uPVPLevel = uPVPLevel;
       m_uPVPCount = uPVPCount;

        _Score.text = uPVPScore.ToString();

        string sPVPNextAward = CSPVPMgr.GetPVPNextAward(uPVPLevel, uPVPPos);
        _AwardPosLabel.text = sPVPNextAward;
        // The "无" result gets the fixed top sprite, because taking two characters of it would not
        // give a valid sprite name.
        _AwardLevelSp.spriteName = sPVPNextAward == "无" ? "钻石级" : sPVPNextAward.Substring(0, 2) + "级";
        // Always scans from level 1, position 201, whatever the arguments are.
        GetPVPNextAward(1, 201);
        m_bIsPVPGuide = false;
        _GuidePVP.gameObject.SetActive(false);
        // Member is re-enabled only when Fight is enabled, so a disabled state set by
        // SetCanotClick stays in place.
        if (_Fight.GetComponent<UIButton>().isEnabled)
        {
            _Member.GetComponent<UIButton>().isEnabled = true;
        }

        SetCurPvPLevelState(uPVPLevel);

        int iLevel = 0;
        float fillAmount = 0;
        // Fills iLevel and fillAmount through ref from the score; the level is then shared through
        // CSPVPMgr and sent to the guide and the server call.
        CSPVPMgr.GetExpFillAmount(uPVPScore, ref iLevel, ref fillAmount);
        CSPVPMgr.ms_uPVPExpLevel = iLevel;
        SCR_GuideMgr.CheckPVPGuide(iLevel);
        _PVPExpBar.fillAmount = fillAmount;
        _PVPLevelLabel.text = iLevel.ToString();
        CSPVPMgr.ms_uPreScore = uPVPScore;
        CSGac2GasShellCall.UpdateHeighestLevel(iLevel);

        // The count comes from the score list. The enemy, time and win lists are read at the same
        // index, so each must be at least as long.
        int iEventCount = _lstPVPEventScore.Count;

        // With 3 pooled rows and 5 events, rows 0 to 2 are refreshed and 2 new rows are created.
        // With 5 rows and 3 events, rows 0 to 2 are refreshed and rows 3 and 4 are hidden.
        if (iEventCount >= m_lstEventItem.Count)
        {
            for (int i = 0; i < m_lstEventItem.Count; i++)
            {
                GameObject eventItem = m_lstEventItem[i];
                SetPVPEvent(eventItem, i);
                eventItem.SetActive(true);
            }
            for (int i = m_lstEventItem.Count; i < iEventCount; i++)
            {
                // New rows are parented to the grid with unit scale, so they lay out like the
                // existing rows.
                GameObject newEventItem = I_Unity2Dll.CreateGameObject("PVPEvent");
                newEventItem.transform.parent = _Event.transform;
                newEventItem.transform.localScale = Vector3.one;
                SetPVPEvent(newEventItem, i);
                m_lstEventItem.Add(newEventItem);
            }
        }
        else
        {
            for (int i = 0; i < iEventCount; i++)
            {
                GameObject eventItem = m_lstEventItem[i];
                SetPVPEvent(eventItem, i);
                eventItem.SetActive(true);
            }
            for (int i = iEventCount; i < m_lstEventItem.Count; i++)
            {
                GameObject eventItem = m_lstEventItem[i];
                eventItem.SetActive(false);
            }
        }
        // Makes the UIGrid re-lay out its children after rows are added or hidden.
        _Event.repositionNow = true;
        _HeroSp.gameObject.SetActive(false);
        _HeroLabel.gameObject.SetActive(false);
        __PVPAwardBtn.gameObject.SetActive(false);
        _FightSp.transform.parent.GetComponent<UISprite>().spriteName = "PvP匹配_正常";
        _FightSp.transform.parent.GetComponent<UIButton>().normalSprite = "PvP匹配_正常";
        _FightSp.transform.parent.GetComponent<UIButton>().pressedSprite = "PvP匹配_按下";

        // Without a world rank from the caller, fixed text is shown instead of uAllPos.
        if (!bShowAllPos)
        {
            _AllPos.text = "世界排名大于300名";
        }
        else
        {
            _AllPos.text = "世界排名: " + uAllPos;
        }
        _PVPTitle.text = CSPlayerTeam.ms_CurPlayerTeamName;

        _LevelLine.text = GetLevelLine(iLevel);
        _LevelLineSp.spriteName = GetLevelLineSp(iLevel);
        _PVPWinNum.text = "Win:" + uWinNum;
        _PVPLoseNum.text = "Lose:" + uLoseNum;
    }

    /// <summary>
    /// The checks run in order: a player without a team name gets the team window, a pending state
    /// change is shown next, and only then is an award claimed.
    /// </summary>
    public void PVPAction()
    {
        if (CSPlayerTeam.ms_CurPlayerTeamName == "")
        {
            CreatePlayerTeamWnd();
            return;
        }
        if (CSPVPMgr._uPlayerPVPState != -1)
        {
            ShowPVPChangeState();
            return;
        }
        GetPVPAward();
    }

    public void ShowPVPChangeState()
    {
        // Needs an object tagged "PVP". Unlike CreatePlayerTeamWnd, there is no fallback, so the
        // lookup throws without one.
        Transform tran = GameObject.FindGameObjectWithTag("PVP").transform;
        GameObject go = CSPrefabMgr.CreateGameObject("PVPStatePanel");
        go.transform.parent = tran;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.GetComponent<SCR_PVPStatePanel>().Init(CSPVPMgr._uPlayerPVPState);
        // Resetting to -1 makes each state change show once.
        CSPVPMgr._uPlayerPVPState = -1;
    }

    /// <summary>
    /// With thresholds 30, 20 and 10, level 25 gives index 1 and returns "黄金级".
    /// </summary>
    private string GetLevelLineSp(int uPVPLevel)
    {
        int iLevelIndex = GetLevelIndex(uPVPLevel);
        switch (iLevelIndex)
        {
            case 0: return "白银级";
            case 1: return "黄金级";
            case 2: return "钻石级";
            // Index -1, meaning the level is below every threshold, falls to the default.
            default: return "青铜级";
        }
    }

    /// <summary>
    /// Returns the number of thresholds at or below the level, less one, so -1 if the level is below
    /// every threshold. The list is sorted high to low: with thresholds 30, 20, 10 and level 15, only
    /// 10 matches, giving 0.
    /// </summary>
    private int GetLevelIndex(int uPVPLevel)
    {
        List<int> lstLevel = CSPVPLevelGuideCfg.f_LstLevel;
        int count = lstLevel.Count;
        int iLevelIndex = -1;
        for (int i = 0; i < count; i++)
        {
            if (uPVPLevel >= lstLevel[i])
            {
                iLevelIndex++;
            }
        }
        return iLevelIndex;
    }

    /// <summary>
    /// Uses the same index as GetLevelLineSp. With thresholds 30, 20 and 10, level 5 gives -1 and
    /// falls to the default, and level 35 gives 2.
    /// </summary>
    private string GetLevelLine(int uPVPLevel)
    {
        int iLevelIndex = GetLevelIndex(uPVPLevel);
        switch (iLevelIndex)
        {
            case 0: return "三线队员";
            case 1: return "二线队员";
            case 2: return "一线队员";
            default: return "四线队员";
        }
    }

    private void CreatePlayerTeamWnd()
    {
        GameObject go = CSPrefabMgr.CreateGameObject("PlayerTeamWnd");
        GameObject parent = GameObject.FindGameObjectWithTag("PVP");
        if (parent == null)
        {
            parent = GameObject.FindGameObjectWithTag("UIRoot");
        }
        go.transform.parent = parent.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        I_Unity2Dll.ShowPlayerTeamOrder();
        CSPVPMgr.ms_bIsFirstPVP = false;
    }

    #region 封装的获取PVP奖励函数

    /// <summary>
    /// The flag is cleared before sending, so an award is claimed once per grant. Items [3, 7] are
    /// sent as "3,7", and an empty list skips the loop and sends an empty string.
    /// </summary>
    public void GetPVPAward()
    {
        if (CSPVPMgr.ms_bCanAward == true)
        {
            CSPVPMgr.ms_bCanAward = false;
            string sAward = string.Empty;
            int count = CSPVPMgr.ms_lstAward.Count;
            for (int i = 0; i < count; i++)
            {
                sAward = sAward + CSPVPMgr.ms_lstAward[i];
                if (i < count - 1)
                {
                    sAward = sAward + ",";
                }
            }
            I_Unity2Dll.PVPAward(sAward);
        }
    }

    #endregion


    private void SetPVPWinEvent(GameObject goPVPEvent, int uIndex)
    {
        UILabel label = goPVPEvent.GetComponent<UILabel>();
        label.text = "【" + _lstPVPEventTime[uIndex] + "】你击败了" + _lstPVPEventEnemy[uIndex] + ",获得了" + _lstPVPEventScore[uIndex] + "分";
        label.color = Color.green;
    }
    private void SetPVPLoseEvent(GameObject goPVPEvent, int uIndex)
    {
        UILabel label = goPVPEvent.GetComponent<UILabel>();
        // Loss scores are stored negative and negated for display, so -15 reads as 15 lost points.
        label.text = "【" + _lstPVPEventTime[uIndex] + "】你被" + _lstPVPEventEnemy[uIndex] + "击败,损失了" + (-_lstPVPEventScore[uIndex]) + "分";
        label.color = Color.red;
    }

    private void SetPVPEvent(GameObject goPVPEvent, int uIndex)
    {
        if (_lstPVPEventbIsWin[uIndex] == true)
        {
            SetPVPWinEvent(goPVPEvent, uIndex);
        }
        else
        {
            SetPVPLoseEvent(goPVPEvent, uIndex);
        }
    }

    /// <summary>
    /// Four parallel lists, one entry per past match at the same index. They are static, so they
    /// outlive the panel and are shared by every instance.
    /// </summary>
    public static List<int> _lstPVPEventScore = new List<int>();
    public static List<string> _lstPVPEventEnemy = new List<string>();
    public static List<string> _lstPVPEventTime = new List<string>();
    public static List<bool> _lstPVPEventbIsWin = new List<bool>();

    void PVPAwardInfoPanel(GameObject go)
    {
        #region 奖励面板逻辑
        // A cached panel is reopened without repeating the level check.
        if (m_goPvpAwardPanel != null)
        {
            m_goPvpAwardPanel.SetActive(true);
            return;
        }

        // A level below 1 means no placement match has been played yet.
        if (m_uPVPLevel < 1)
        {
            I_Unity2Dll.PlaySound("点击界面错误反馈");
            CSShowWaveLabel.ShowWaveLabel("请先进行定级赛", Vector3.zero, false, 1f);
            return;
        }

        I_Unity2Dll.PlaySound("点击界面正确响应");
        m_goPvpAwardPanel = CSPrefabMgr.CreateGameObject("PVPAwardPanel");
        m_goPvpAwardPanel.transform.parent = GameObject.FindGameObjectWithTag("PVP").transform;
        m_goPvpAwardPanel.transform.localPosition = Vector3.zero;
        m_goPvpAwardPanel.transform.localScale = Vector3.one;
        // The group name is empty when the level is outside 1 to 4.
        m_goPvpAwardPanel.GetComponent<SCR_PVPAwardPanel>().InitPVPAwardPanel(GetGroupName(m_uPVPLevel),
            m_uPVPPos, 1000);
        #endregion
    }

    /// <summary>
    /// Scans levels from uPVPLevel up to 9, and positions from high to low within each level,
    /// keeping the last non-null list found. The result is therefore the entry with the lowest
    /// position at the highest level that has data.
    /// </summary>
    private void GetPVPNextAward( int uPVPLevel, int uPVPPos)
    {
        int iLevel = uPVPLevel;
        for (int i = iLevel; i < 10; i++ )
        {
             // The first level starts one below the given position and later levels start at 200,
             // so the call with (1, 201) scans positions 200 down to 1 at every level.
             int iPVPPos = i == iLevel ? uPVPPos-1 : 200;
            for (int j = iPVPPos; j > 0;j--)
            {
                string sPVPLvl = CSPVPMgr.GetAwardLevel(i);
                // A level with no award name is skipped one position at a time, since continue
                // only leaves the inner loop's current pass.
                if (sPVPLvl == string.Empty)
                {
                    continue;
                }
                List<CSPVPAwardCfg> lstTemp = CSPVPAwardCfg.GetLstData(sPVPLvl, j);
                if (lstTemp == null)
                {
                    continue;
                }
                m_lstPVPAward = lstTemp;
            }
        }
    }

    void OnDestroy()
    {
        // Cancels any pending Invoke calls on this component when the panel is destroyed, for
        // example by ClosePVP or PVPFight.
        CancelInvoke();
    }
}
