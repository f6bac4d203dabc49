/*
 * Drives the elite tournament chapter screen: a chapter picker grid, a field view with one button
 * per level, and the fight, retry, sweep and exit actions for the chosen field. Awake must run
 * before anything else because it caches the panel, grid and tween state that ShowNewChapter and
 * ShiftMap later restore. The usual path is ReturnFinishEliteLevel, which stores the player's
 * progress, builds or refreshes the chapter buttons and calls SetFieldInfo. SetFieldInfo rebuilds
 * the level buttons, and the field data returned to RetTournamentFieldInfo then sets the labels,
 * the stamina cost and the fight button. A skip-to-level mode, entered through RetComplexChapInfo,
 * makes that path mark a target level and show a sweep equipment item until an exit or a normal
 * fight clears it.
 */
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Guide;
using GameLogic.InitData;
using GameLogic.Map;
using GameLogic.Rpc;
using GameLogic.Scene;
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;

/// <summary>
/// 竞技精英章节界面
/// </summary>
public class SCR_TournamentEliteChapMgr : MonoBehaviour
{
    #region public var
    public GameObject _goChapter;
    public GameObject _goField;
    public GameObject _goFieldExit;
    public GameObject _goEliteWnd;
    public GameObject _goChapterExitBtn;
    public GameObject _goFieldGrid;
    public GameObject _goChapterGrid;
    public GameObject _goFightBtn;
    public GameObject _goFieldsScrollView;
    public GameObject _goPage;
    public GameObject _goPreChap;
    public GameObject _goNextChap;
    public GameObject _goBattleAgainBtn;
    public GameObject _goBattleStart;
    public GameObject _goSweepObj;
    public GameObject _goFieldCollider;
    public GameObject _goSweepExitBtn;

    public UIPanel _panelChapter;
    public UISprite _FightIcon;
    public UITexture _spritePlayerIcon;
    public UITexture _spriteEnemyIcon;
    public UILabel _labelChapter;
    public UILabel _labelPlayerName;
    public UILabel _labelEnemyName;
    public UILabel _labelPlayerSkill;
    public UILabel _labelEnemySKill;
    public UILabel _labelChapterName;
    public UILabel _labelTournamentName;
    #endregion

    #region private var
    /// <summary>
    /// Set in Awake, so f_instance gives the most recently awakened instance and stays null until
    /// one exists.
    /// </summary>
    private static SCR_TournamentEliteChapMgr ms_instance;
    private TweenPosition m_tweenPlayerIconPos;
    private TweenPosition m_tweenEnemyIconPos;
    private TweenAlpha m_tweenEnemyIconAlpha;
    private TweenAlpha m_tweenPlayerIconAlpha;
    private Animation m_aniFightBreath;
    /// <summary>
    /// Rebuilt by InitFeildWnd for every shown chapter. Index i holds level i + 1.
    /// </summary>
    private List<SCR_TournamentEliteLevelBtn> m_lstScrLevelBtn = new List<SCR_TournamentEliteLevelBtn>();
    /// <summary>
    /// Filled once by InitSelectChapPanel. Index i holds chapter i + 1.
    /// </summary>
    private List<SCR_SelectChapterBtn> m_lstSelectChapBtn = new List<SCR_SelectChapterBtn>();
    private UIGrid m_gridSelectChap;
    /// <summary>
    /// Indexed directly by chapter number in SetFieldInfo, so only chapters 0 to 15 have a label.
    /// </summary>
    private string[] m_arrChapNameStr = new string[] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二", "十三", "十四", "十五" };
    private Vector3 m_vecInitChapGridPos;
    private Vector3 m_vecInitChapPanelPos;
    private Vector2 m_vecInitChapPanelOffect;
    private Vector4 m_vecInitChapPanelRange;
    private string m_sFieldName;
    private float m_fFlyTime;
    private bool m_bFieldIsEnable;
    private bool m_bCanSweep;
    private bool m_bUnlockedSweep = false;
    private bool m_bInitChapterPanel;
    /// <summary>
    /// m_uCurChapter is the player's furthest chapter from ReturnFinishEliteLevel, and
    /// m_uShowChapter is the chapter on screen. Comparing the two decides completion counts and the
    /// paging buttons.
    /// </summary>
    private int m_uCurChapter;
    private int m_uCurChapCompleteCount;
    private int m_uShowChapter;
    /// <summary>
    /// 1-based index of the selected level button. Both ChoosedMark and EnemyIconFlyOut read it.
    /// </summary>
    private int m_uPreChoosedIndex;
    private int m_uLevelCount;
    private int m_uCompleteCount;
    private int m_uCurFieldNeedHp;
    /// <summary>
    /// Minimum gap in seconds between accepted fight clicks, checked against m_fOldStartTime in
    /// DoFight.
    /// </summary>
    private float m_fClickInterval = 0.1f;
    private GameObject m_goSweepEquip;
    /// <summary>
    /// Set by RetComplexChapInfo. Read and cleared by CreateSkipMark, so the skip marking happens
    /// on one field rebuild only.
    /// </summary>
    private bool m_bIsSkipToLevel = false;
    private int m_uSkipChapter;
    private int m_uSkipIndex;
    private int m_uNeedEquipCount;
    private string m_sSkipFbName;
    private string m_sEquipName;
    private float m_fOldStartTime;
    #endregion
    #region public property
    public List<SCR_TournamentEliteLevelBtn> f_lstScrLevelBtn
    {
        get { return m_lstScrLevelBtn; }
    }
    public int f_uPreChoosedIndex
    {
        set { m_uPreChoosedIndex = value; }
    }
    public int f_uCurShowChapter
    {
        get { return m_uShowChapter; }
    }
    public bool f_bCanSweep
    {
        set { m_bCanSweep = value; }
    }
    public static SCR_TournamentEliteChapMgr f_instance
    {
        get { return ms_instance; }
    }
    #endregion

    #region unity
    void Awake()
    {
        // The icons are placed at their tweens' start positions, so the first ShiftMap flies them
        // in from there and not from where they sit in the layout.
        ms_instance = this;
        m_uPreChoosedIndex = 1;
        m_bFieldIsEnable = true;
        m_bCanSweep = true;
        m_bUnlockedSweep = false;
        m_bIsSkipToLevel = false;
        m_bInitChapterPanel = true;
        m_fFlyTime = 0.1f;
        _goPage.SetActive(false);
        _goFieldCollider.SetActive(false);
        _goSweepExitBtn.SetActive(false);
        // Initial grid position, clip offset and clip region, captured before any scrolling, so
        // ShowNewChapter can put the chapter panel back in place before it scrolls to the current
        // chapter.
        m_vecInitChapGridPos = _goChapterGrid.transform.localPosition;
        m_vecInitChapPanelPos = _panelChapter.transform.localPosition;
        m_vecInitChapPanelOffect = _panelChapter.clipOffset;
        m_vecInitChapPanelRange = _panelChapter.finalClipRegion;
        m_tweenPlayerIconPos = _spritePlayerIcon.GetComponent<TweenPosition>();
        m_tweenPlayerIconAlpha = _spritePlayerIcon.GetComponent<TweenAlpha>();
        m_tweenEnemyIconPos = _spriteEnemyIcon.GetComponent<TweenPosition>();
        m_tweenEnemyIconAlpha = _spriteEnemyIcon.GetComponent<TweenAlpha>();
        m_aniFightBreath = _goFightBtn.GetComponent<Animation>();
        // All four icon tweens share m_fFlyTime, so each fly-in or fly-out takes the same 0.1
        // seconds that ShiftMap and EnemyIconFlyOut wait before the enemy icon enters.
        m_tweenPlayerIconPos.duration = m_fFlyTime;
        m_tweenEnemyIconPos.duration = m_fFlyTime;
        m_tweenPlayerIconAlpha.duration = m_fFlyTime;
        m_tweenEnemyIconAlpha.duration = m_fFlyTime;
        _spritePlayerIcon.transform.localPosition = m_tweenPlayerIconPos.from;
        _spriteEnemyIcon.transform.localPosition = m_tweenEnemyIconPos.from;
    }
    void Start()
    {
        m_gridSelectChap = _goChapterGrid.GetComponent<UIGrid>();
        // The field exit and the sweep exit both go to DoFieldExit, so leaving sweep mode follows
        // the same path as leaving the field.
        UIEventListener.Get(_goFightBtn).onClick = this.DoFight;
        UIEventListener.Get(_goBattleAgainBtn).onClick = this.DoBattle;
        UIEventListener.Get(_goChapterExitBtn).onClick = this.DoChapterExit;
        UIEventListener.Get(_goFieldExit).onClick = this.DoFieldExit;
        UIEventListener.Get(_goSweepExitBtn).onClick = this.DoFieldExit;
    }

    /// <summary>
    /// 创建开始战斗按钮线框
    /// </summary>
    public void CreateFightWireFrame()
    {
        Vector3 vecFrameCenter = _goFightBtn.transform.localPosition;
        UISprite sprt = _goFightBtn.GetComponent<UISprite>();
        // Moves the frame 50 units above the button's local position. Its size is taken from the
        // button sprite.
        vecFrameCenter += 50f * Vector3.up;
        CSWireFrame.CreateWireFrame(vecFrameCenter, sprt.width, sprt.height, CSWireFrame.TipPos.Right, "开始战斗");
    }

    /// <summary>
    /// 点击按钮切换章节
    /// </summary>
    /// <param name="uChapter"></param>
    public void ChangeChapterByClickBtn(int uChapter)
    {
        SetFieldInfo(uChapter);
    }
    /// <summary>
    /// Enters skip-to-level mode. The values stored here take effect only on the next
    /// ReturnFinishEliteLevel, which opens m_uSkipChapter, and on InitFeildWnd, which marks the
    /// level whose ID equals sFbName.
    /// </summary>
    public void RetComplexChapInfo(int uChapter, string sFbName, string sEquipName, int uNeedItemCount)
    {
        _goBattleAgainBtn.SetActive(false);
        // The field collider and the hidden retry button are set back by CancleSweepState when
        // skip mode ends.
        _goFieldCollider.SetActive(true);
        m_bIsSkipToLevel = true;
        m_uSkipChapter = uChapter;
        m_sSkipFbName = sFbName;
        m_sEquipName = sEquipName;
        m_uNeedEquipCount = uNeedItemCount;
    }
    private void CreateSkipMark()
    {
        if(!m_bIsSkipToLevel)
        {
            return;
        }
        // Compares every level button ID with the stored field name. The matching one shows the
        // skip guide mark and records its index, and every other button loses its chosen mark. If
        // nothing matches, m_uSkipIndex keeps its old value.
        for (int i = 0; i < m_lstScrLevelBtn.Count; i++)
        {
            if (m_lstScrLevelBtn[i].f_sLevelBtnID == m_sSkipFbName)
            {
                m_lstScrLevelBtn[i].ShowSkipGuideMark();
                m_uSkipIndex = i;
            }
            else
            {
                m_lstScrLevelBtn[i].DeleteChoosedMark();
            }
        }
        m_bIsSkipToLevel = false;
    }
    private void DestroySkipGuideMark()
    {
        for (int i = 0; i < m_lstScrLevelBtn.Count; i++)
        {
            m_lstScrLevelBtn[i].DestroySkipGuideMark();
        }
    }
    private void CreateEquipItem()
    {
        // Creates at most one sweep item at a time and none when no equipment name was given. The
        // same name and count are also passed to the sweep manager.
        if (m_sEquipName == "" || m_goSweepEquip != null)
        {
            return;
        }
        m_goSweepEquip = CSPrefabMgr.CreateGameObject("SweepEquip");
        m_goSweepEquip.transform.parent = _goField.transform;
        m_goSweepEquip.transform.localPosition = Vector3.zero;
        m_goSweepEquip.transform.localScale = Vector3.one;
        SCR_SweepEquip scr = m_goSweepEquip.GetComponent<SCR_SweepEquip>();
        scr.SetSweepEquip(m_sEquipName, m_uNeedEquipCount);
        SCR_SweepMgr.f_instance.SetSweepEquip(m_sEquipName, m_uNeedEquipCount);
    }
    public void SweepAnimantionEnd(Dictionary<string, int> dicAwardItem)
    {
        
        // The sweep manager's count and the sweep exit button are updated only when the sweep
        // awards include the tracked equipment.
        if (!string.IsNullOrEmpty(m_sEquipName) && dicAwardItem.ContainsKey(m_sEquipName))
        {
            SCR_SweepMgr.f_instance.SetEquipCount(dicAwardItem[m_sEquipName], m_uNeedEquipCount);
            _goSweepExitBtn.SetActive(true);
        }
    }
    public void DestorySweepEquip()
    {
        // Both cleanups are guarded, so this can be called whether or not an item or sweep manager
        // exists, as DoFieldExit and DoFight do.
        if (m_goSweepEquip != null)
        {
            Destroy(m_goSweepEquip);
        }
        if (SCR_SweepMgr.f_instance != null)
        {
            SCR_SweepMgr.f_instance.ClearSweepEquip();
        }
    }
    private void CancleSweepState()
    {
        // Leaves skip mode in the UI: the retry button again follows the sweep unlock state, and
        // the collider, sweep exit and function buttons return to normal.
        _goBattleAgainBtn.SetActive(m_bUnlockedSweep);
        _goFieldCollider.SetActive(false);
        _goSweepExitBtn.SetActive(false);
        if (SCR_ShiftBtn.f_instance != null)
        {
            SCR_ShiftBtn.f_instance.ShowOrHideFuncBtn(true);
        }
    }
    /// <summary>
    /// 关卡退出功能
    /// </summary>
    /// <param name="go"></param>
    private void DoFieldExit(GameObject go)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        // Skip mode with a hero name set: skip state is cleared, then the screen either reloads
        // the mainline scene or redraws the current chapter, and the hero main window or hero list
        // is shown. Any other exit reloads the mainline scene and shows its menu when that root
        // exists.
        if (SCR_ShiftBtn.ms_bIsSkip && SCR_ShiftBtn.ms_sSkipHeroName != "")
        {
            SCR_ShiftBtn.ms_bIsSkip = false;
            CancleSweepState();
            DestorySweepEquip();
            DestroySkipGuideMark();
            if (SCR_HeroBtn.ms_bClickMainHero)
            {
                SCR_InitGame.LoadedLevelName = "mainlineScene";
                CSLoadSceneUIRoot.LoadSceneUIRoot();
            }
            else
            {
                SetFieldInfo(m_uCurChapter);
            }
            if (SCR_ShiftBtn.ms_bFromHeroMain)
            {
                SCR_HeroMainMgr.ShowHeroMainWnd(SCR_ShiftBtn.ms_sSkipHeroName);
            }
            else
            {
                SCR_HeroListWnd.ShowHeroListWnd("");
            }
        }
        else
        {
            SCR_InitGame.LoadedLevelName = "mainlineScene";
            CSLoadSceneUIRoot.LoadSceneUIRoot();
            if (SCR_MainLineRoot.f_instance)
            {
                SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
            }
        }
    }
    /// <summary>
    /// 章节面板退出功能
    /// </summary>
    /// <param name="go"></param>
    private void DoChapterExit(GameObject go)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        SCR_InitGame.LoadedLevelName = "mainlineScene";
        CSLoadSceneUIRoot.LoadSceneUIRoot();
    }

    private void DoFight(GameObject go)
    {
        // The guide step is completed before the click-interval check, so even a click rejected as
        // too fast still finishes the guide.
        if (SCR_GuideMgr.m_sCurGuide == "精英本")
        {
            SCR_GuideMgr.DestroyGuideMark();
            SCR_GuideMgr.CanFinishGuide();
            SCR_GuideMgr.FinishedGuide();
            SCR_ShiftBtn.ms_instance.CheckGuideOfHeroBtn();
        }
        // A zero start time means no click yet, so the first click always passes. After that,
        // clicks less than 0.1 seconds apart are ignored.
        if (m_fOldStartTime != 0 && Time.realtimeSinceStartup - m_fOldStartTime < m_fClickInterval)
        {
            return;
        }
        m_fOldStartTime = Time.realtimeSinceStartup;
        // When the field's elite completion count has reached the allowed count, no fight or sweep
        // starts and the buy-more-attempts flow is opened.
        if (CSMapInfo.GetEliteCompleteCount(m_sFieldName) >= CSMapInfo.f_uEliteCount)
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            CSGac2GasShellCall.PrepareBuyEliteCount();
            return;
        }
        //体力充足，允许扫荡
        if (m_bUnlockedSweep && m_uCurFieldNeedHp <= CSInitIntegral.f_uPhysical && m_bCanSweep)
        {
            m_bCanSweep = false;
            CSAudioMgr.PlaySound("点击界面正确响应");
            CSGac2GasShellCall.FbWinAward(m_sFieldName, "扫荡", 0);
        }
        //体力不足，不允许扫荡
        else if (m_bUnlockedSweep && m_uCurFieldNeedHp > CSInitIntegral.f_uPhysical)
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            SCR_TipsLabel.CreateTipsWnd("体力");
        }
        //非扫荡状态
        else if (!m_bUnlockedSweep)
        {
            if (!m_bFieldIsEnable)
            {
                I_Unity2Dll.PlaySound("点击界面正确响应");
                CSShowWaveLabel.ShowWaveLabel("当前关卡尚未开启", Vector3.zero);
                return;
            }
            if (m_uCurFieldNeedHp <= CSInitIntegral.f_uPhysical)
            {
                CSAudioMgr.PlaySound("点击界面正确响应");
                SCR_GuideMgr.DestroyGuideMark();
                SCR_ShiftBtn.ms_bIsSkip = false;
                DestorySweepEquip();
                DestroySkipGuideMark();
                SCR_SelectLevelRoot.f_instance.ShowSelectHeroWnd(m_sFieldName);
                CancleSweepState();
            }
            else
            {
                CSAudioMgr.PlaySound("点击界面错误反馈");
                SCR_TipsLabel.CreateTipsWnd("体力");
            }
        }
    }

    /// <summary>
    /// 选择指定英雄后按下再打一次按钮
    /// </summary>
    private void DoBattle(GameObject go = null)
    {
        // Same attempt-limit and stamina checks as DoFight, but it opens hero selection straight
        // away, with no sweep, lock or debounce check.
        if (CSMapInfo.GetEliteCompleteCount(m_sFieldName) >= CSMapInfo.f_uEliteCount)
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            CSGac2GasShellCall.PrepareBuyEliteCount();
            return;
        }
        if (m_uCurFieldNeedHp <= CSInitIntegral.f_uPhysical)
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            SCR_GuideMgr.DestroyGuideMark();
            SCR_SelectLevelRoot.f_instance.ShowSelectHeroWnd(m_sFieldName);
        }
        //体力不足
        else
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            SCR_TipsLabel.CreateTipsWnd("体力");
        }
    }

    /// <summary>
    /// 通关之后返回章节选择界面
    /// </summary>
    public void ReturnFinishEliteLevel(int uCurChapter, int uCompleteCount)
    {
        // The progress values must be stored before InitSelectChapPanel, because the chapter
        // buttons and the scroll position are computed from m_uCurChapter.
        m_uCurChapter = uCurChapter;
        m_uCurChapCompleteCount = uCompleteCount;
        InitSelectChapPanel();
        // In skip mode the stored skip chapter is opened with the skip flag and the sweep item is
        // created. Otherwise the player's current chapter is opened.
        if (m_bIsSkipToLevel)
        {
            SetFieldInfo(m_uSkipChapter, true);
            CreateEquipItem();
        }
        else
        {
            SetFieldInfo(uCurChapter);
        }
    }
    /// <summary>
    /// 初始化章节选择界面
    /// </summary>
    private void InitSelectChapPanel()
    {
        // The first call builds one button for each configured chapter, named by its 1-based
        // number. Later calls only refresh the existing buttons with the new current chapter.
        if (m_bInitChapterPanel)
        {
            m_bInitChapterPanel = false;
            int chapterSum = CSTournamentEliteMapCfg.RetChapterSum();
            for (int i = 0; i < chapterSum; i++)
            {
                GameObject go = I_Unity2Dll.CreateGameObject("SelectChapterBtn");
                go.transform.parent = _goChapterGrid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.name = (i + 1).ToString();
                SCR_SelectChapterBtn scr_SelectChapBtn = go.GetComponent<SCR_SelectChapterBtn>();
                scr_SelectChapBtn.InitChapBtnInfo(i + 1, m_uCurChapter, true);
                m_lstSelectChapBtn.Add(scr_SelectChapBtn);
                m_gridSelectChap.repositionNow = true;
            }
        }
        else
        {
            for (int i = 0; i < m_lstSelectChapBtn.Count;i++)
            {
                m_lstSelectChapBtn[i].InitChapBtnInfo(i + 1, m_uCurChapter, true);
            }
        }
        ShowNewChapter();
    }
    /// <summary>
    /// 显示当前章节
    /// </summary>
    public void ShowNewChapter()
    {
        // The spring target is reset so a running spring motion does not pull the panel away from
        // the restored position.
        SpringPanel scr = _panelChapter.GetComponent<SpringPanel>();
        if (scr != null)
        {
            scr.target = Vector3.zero;
        }
        Vector2 vecPanelOffset = m_vecInitChapPanelOffect;
        Vector4 vecPanelRange = m_vecInitChapPanelRange;
        _panelChapter.clipOffset = vecPanelOffset;
        _panelChapter.SetRect(vecPanelRange.x, vecPanelRange.y, vecPanelRange.z, vecPanelRange.w);
        _goChapterGrid.transform.localPosition = m_vecInitChapGridPos;
        _panelChapter.transform.localPosition = m_vecInitChapPanelPos;

        // Integer division gives three chapters per grid row. For chapter 7, (7 - 1) / 3 = 2, so
        // the grid is moved up two cell heights. m_uCurChapter must be at least 1 and no more than
        // the number of chapter buttons for the index below.
        float fOffPos = ((m_uCurChapter - 1) / 3) * m_gridSelectChap.cellHeight;
        Vector3 vecNewPostion = m_vecInitChapGridPos;
        vecNewPostion.y += fOffPos;
        _goChapterGrid.transform.localPosition = vecNewPostion;
        m_lstSelectChapBtn[m_uCurChapter - 1].SetSelectedMark();
    }
    /// <summary>
    /// 设置场地信息
    /// </summary>
    /// <param name="uChapter">章节数</param>
    public void SetFieldInfo(int uChapter, bool bIsSkip = false)
    {
        // Leaves chapter mode for the field view when the elite tournament flag is set.
        if (SCR_TournamentShiftBtn.ms_bIsTournametElite)
        {
            SCR_TournamentShiftBtn.ms_bIsChapter = false;
        }
        _goChapter.SetActive(false);
        _goField.SetActive(true);
        _labelChapter.text = "第" + m_arrChapNameStr[uChapter] + "章";
        _labelChapterName.text = CSTournamentEliteMapCfg.GetData(uChapter).f_sChapName;
        _FightIcon.spriteName = CSTournamentEliteMapCfg.GetData(uChapter).f_sColorIcon;
        m_uShowChapter = uChapter;
        m_uLevelCount = CSTournamentEliteMapCfg.GetData(uChapter).f_uChapterLevelCount;
        // Chapters before the player's current one count as fully complete, the current one uses
        // the stored count, and later ones have zero. For example, with current chapter 3 and 2
        // levels done, chapter 2 shows all its levels complete and chapter 4 shows none.
        if (uChapter < m_uCurChapter)
        {
            m_uCompleteCount = m_uLevelCount;
        }
        else if (uChapter == m_uCurChapter)
        {
            m_uCompleteCount = m_uCurChapCompleteCount;
        }
        else
        {
            m_uCompleteCount = 0;
        }
        // Chapter 1 is usable only once the first elite field is unlocked, and every later chapter
        // is treated as usable. This flag decides whether InitFeildWnd requests the first field's
        // info.
        m_bFieldIsEnable = CSMapInfo.RetUnlockState("竞技精英1_1") || uChapter > 1;
        InitFeildWnd(bIsSkip);
        SetPageBtnState();
        PlayerLevelUp();
    }
    private void PlayerLevelUp()
    {
        if (CSUserData.f_bPlayerUpLevel && SCR_TournamentShiftBtn.ms_bIsTournametElite)
        {
            CSUserData.PlayerUpLevelShow();
        }
    }
    /// <summary>
    /// 初始化场地面板
    /// </summary>
    public void InitFeildWnd(bool bIsSkip)
    {
        // The old level buttons are destroyed before new ones are made, so the list only ever
        // holds the shown chapter's buttons.
        UIGrid grid = _goFieldGrid.GetComponent<UIGrid>();
        float fCellWidth = grid.cellWidth;
        for (int i = 0; i < m_lstScrLevelBtn.Count; i++)
        {
            Destroy(m_lstScrLevelBtn[i].gameObject);
        }
        m_lstScrLevelBtn.Clear();
        for (int i = 1; i <= m_uLevelCount; i++)
        {
            GameObject goLevelBtn = CSPrefabMgr.CreateGameObject("TournamentEliteBtn");
            goLevelBtn.transform.parent = _goFieldGrid.transform;
            // Centers the row on the grid origin: x = (i - (n + 1) / 2) * cellWidth. With 3 levels
            // the buttons sit at -1, 0 and +1 cell widths, and with 4 at -1.5, -0.5, 0.5 and 1.5.
            goLevelBtn.transform.localPosition = Vector3.zero + Vector3.right * ((float)(i - (m_uLevelCount + 1) * 0.5) * fCellWidth);
            goLevelBtn.transform.localScale = Vector3.one;
            goLevelBtn.name = m_uShowChapter + "_" + i;
            SCR_TournamentEliteLevelBtn scr_TournamentBtn = goLevelBtn.GetComponent<SCR_TournamentEliteLevelBtn>();
            m_lstScrLevelBtn.Add(scr_TournamentBtn);
            scr_TournamentBtn.InitTournamentLevelBtn(this, m_uShowChapter, i, m_uCompleteCount, m_uLevelCount, m_bFieldIsEnable, bIsSkip);
        }
        // When the field is locked, the field name is set to the first elite field and its info is
        // requested, so the labels and fight button still get values.
        if (!m_bFieldIsEnable)
        {
            m_sFieldName = "竞技精英1_1";
            CSTournamentEliteChap.GetTournamentEliteFieldInfo(m_sFieldName, false);
        }
        CreateSkipMark();
    }
    /// <summary>
    /// 设置翻页按钮状态
    /// </summary>
    public void SetPageBtnState()
    {
        // Nothing changes while the elite window is hidden. With current chapter 1 there is
        // nowhere to page, so both buttons are hidden.
        if (!_goEliteWnd.activeSelf)
        {
            return;
        }
        if (m_uCurChapter == 1)
        {
            _goPreChap.SetActive(false);
            _goNextChap.SetActive(false);
            return;
        }
        // When viewing an earlier chapter, "next" is shown and "previous" is shown unless that
        // chapter is 1. Otherwise only "previous" is shown.
        if (m_uShowChapter < m_uCurChapter)
        {
            _goPreChap.SetActive(m_uShowChapter == 1 ? false : true);
            _goNextChap.SetActive(true);
        }
        else
        {
            _goPreChap.SetActive(true);
            _goNextChap.SetActive(false);
        }
    }

    /// <summary>
    /// 返回场地信息
    /// </summary>
    /// <param name="sFieldName">场地名称</param>
    /// <param name="bEnable">是否开启</param>
    /// <param name="uConsumePower">通关要求体力</param>
    /// <param name="sEnemyIcon">敌方图标</param>
    /// <param name="sEnemyName">敌方名字</param>
    /// <param name="sEnemySkillDesc">敌方技能</param>
    /// <param name="sPlayerIcon">玩家图标</param>
    /// <param name="sPlayerName">玩家名称</param>
    /// <param name="sPlayerSkillDesc">玩家技能</param>
    public void RetTournamentFieldInfo(string sFieldName, bool bEnable, int uConsumePower, string sEnemyIcon, string sEnemyName,
        string sEnemySkillDesc, string sPlayerIcon, string sPlayerName, string sPlayerSkillDesc)
    {
        // Receives a field's data and refreshes this screen. The stamina cost falls back to 0 when
        // the field has no cost config row, and the fight button's animation and sweep state are
        // refreshed last because both depend on m_sFieldName and m_uCurFieldNeedHp set here.
        m_bFieldIsEnable = bEnable;
        m_sFieldName = sFieldName;
        _labelEnemyName.text = sEnemyName;
        _labelEnemySKill.text = sEnemySkillDesc;
        _labelPlayerName.text = sPlayerName;
        _labelPlayerSkill.text = sPlayerSkillDesc;
        _labelTournamentName.text = I_Unity2Dll.RetFieldShowName(sFieldName);
        // Loads the enemy half-body picture from Resources by name. If no texture exists at that
        // path, the result is null.
        string path = "Textures/NGUIBigIcon/HalfCharacter/" + sEnemyIcon;
        Texture pic = Resources.Load(path, typeof(Texture)) as Texture;
        _spriteEnemyIcon.mainTexture = pic;
        m_uCurFieldNeedHp = CSPlayerUseHPCfg.GetData(sFieldName) == null ? 0 : CSPlayerUseHPCfg.GetData(sFieldName).f_uWinNeedHPValue;
        SetFightBtnAni();
        SetFightBtnState();
    }
    /// <summary>
    /// 设置挑战按钮动画
    /// </summary>
    public void SetFightBtnAni()
    {
        // The breathing animation stops when there is no field, the field is not open, or no
        // attempts are left. It plays only when the field is enabled and the player has enough
        // stamina.
        if (m_sFieldName == null || !CSActionOpen.IsOpenField(m_sFieldName) || CSMapInfo.GetEliteCompleteCount(m_sFieldName) >= CSMapInfo.f_uEliteCount)
        {
            m_aniFightBreath.Stop();
            return;
        }
        if (m_bFieldIsEnable && m_uCurFieldNeedHp <= CSInitIntegral.f_uPhysical)
        {
            m_aniFightBreath.Play("FightBtnBreath_Ani");
        }
        else
        {
            m_aniFightBreath.Stop();
        }
    }
    /// <summary>
    /// 设置挑战按钮状态
    /// </summary>
    public void SetFightBtnState()
    {
        if (m_sFieldName == null)
        {
            return;
        }
        // Sweep is unlocked for a field only when it has star info and the player owns the sweep
        // unlock. This switches the button set between sweep and battle start, and the result
        // decides which branch DoFight takes.
        if (SCR_AccountDataMgr.f_dicStarInfo != null && SCR_AccountDataMgr.f_dicStarInfo.ContainsKey(m_sFieldName) && SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("解锁扫荡"))
        {
            m_bUnlockedSweep = true;
            _goSweepObj.SetActive(true);
            _goBattleStart.SetActive(false);
        }
        else
        {
            m_bUnlockedSweep = false;
            _goSweepObj.SetActive(false);
            _goBattleStart.SetActive(true);
        }
        // The retry button appears only in sweep mode and never during a skip.
        _goBattleAgainBtn.SetActive(m_bUnlockedSweep && !SCR_ShiftBtn.ms_bIsSkip);
    }
    /// <summary>
    /// 刷新地图
    /// </summary>
    public void ShiftMap()
    {
        // All four tweens are reset first, so the player icon can fly in at once and the enemy
        // icon one m_fFlyTime later. The enemy step is called by its method name, so renaming that
        // method breaks it.
        m_tweenPlayerIconPos.ResetToBeginning();
        m_tweenEnemyIconPos.ResetToBeginning();
        m_tweenEnemyIconAlpha.ResetToBeginning();
        m_tweenPlayerIconAlpha.ResetToBeginning();
        PlayerIconFlyIn();
        Invoke("EnemyIconFlyIn", m_fFlyTime);
    }
    private void PlayerIconFlyIn()
    {
        m_tweenPlayerIconPos.PlayForward();
        m_tweenPlayerIconAlpha.PlayForward();
    }
    private void EnemyIconFlyIn()
    {
        m_tweenEnemyIconPos.PlayForward();
        m_tweenEnemyIconAlpha.PlayForward();
    }
    public void EnemyIconFlyOut(int uIndex)
    {
        // Selecting the level that is already selected does nothing. Because it compares with the
        // stored previous index, f_uPreChoosedIndex must still hold the old selection when this is
        // called.
        if (uIndex == m_uPreChoosedIndex)
        {
            return;
        }
        // Plays the enemy tweens backward to fly the icon out, then flies it back in after
        // m_fFlyTime.
        m_tweenEnemyIconPos.PlayReverse();
        m_tweenEnemyIconAlpha.PlayReverse();
        Invoke("EnemyIconFlyIn", m_fFlyTime);
    }

    /// <summary>
    /// 选择标记
    /// </summary>
    /// <param name="uIndex"></param>
    public void ChoosedMark(int uIndex)
    {
        // Both indices are 1-based. The previous selection's mark is removed before the new level
        // is marked.
        m_lstScrLevelBtn[m_uPreChoosedIndex - 1].DeleteChoosedMark();
        m_lstScrLevelBtn[uIndex - 1].SetChoosedMark();
    }
    #endregion
    #region create wire
    public void CreateSelectChapterWireFrame(int chapterNum)
    {
        Transform trsCurChapter = m_lstSelectChapBtn[chapterNum - 1].transform;
        // Converts the chapter button's world position into UIRoot local space, which is the space
        // the frame is placed in, and sizes the frame to the button's sprite.
        Vector3 v3FrameCenter = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(trsCurChapter.position);
        UISprite spriteWheel = m_lstSelectChapBtn[chapterNum - 1].GetComponent<UISprite>();
        // Disabling the chapter scroll view keeps the grid still, so the button stays under the
        // frame.
        _goChapterGrid.transform.parent.GetComponent<UIScrollView>().enabled = false;
        float width = spriteWheel.width;
        float height = spriteWheel.height;
        CSWireFrame.CreateWireFrame(v3FrameCenter, width, height, CSWireFrame.TipPos.Right, "选择章节");
    }
    #endregion
}
