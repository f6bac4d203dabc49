/*
 * Drives the tournament chapter and field selection screens. It shows either a grid of chapter
 * buttons or a centred row of field buttons, fills in the selected field's player and enemy panel,
 * and decides whether the fight button starts a battle or sends a sweep request. Outside callers
 * such as ReturnFinishNormalLevel, ChangeChapterByClickBtn and RetComplexChapInfo feed
 * InitFieldInfo and then SetFieldInfo, which rebuilds the field view and chains into cartoon,
 * level-up, end-dialog and guide sequences. State shared across these calls includes the progress
 * pair m_uCurChapter/m_uCurChapCompleteCount, the displayed chapter m_uShowChapter, the selected
 * field and its stamina cost, and m_uFrom, which selects which post-battle sequences run. The
 * guide callbacks and the wire-frame event handler subscribed in Awake are all removed again in
 * OnDestroy.
 */
using GameLogic.Common;
using GameLogic.Framework;
using UnityEngine;
using GameLogic.Scene;
using GameLogic.Rpc;
using GameLogic.Config;
using GameLogic.Map;
using GameLogic.Guide;
using GameLogic.InitData;
using GameLogic.UI.Common;
using GameLogic.Common.Audio;
using GameLogic.Item.Hero;
using System;
using System.Collections.Generic;

public class SCR_TournamentChapMgr : MonoBehaviour 
{
    public GameObject _goChapter;                               //章节选择界面
    public GameObject _goField;                                 //关卡选择界面
    public GameObject _goNormalWnd;
    public GameObject _goFieldExit;
    public GameObject _goChapterExit;
    public GameObject _goChapterPanel;
    public GameObject _goFieldGrid;
    public GameObject _goChapterGrid;
    public GameObject _goFight;
    public GameObject _goFieldsScrollView;
    public GameObject _goPage;
    public GameObject _goPreChap;
    public GameObject _goNextChap;
    public GameObject _goBattleStart;
    public GameObject _goBattleAgainBtn;
    public GameObject _goSweepObj;
    public GameObject _goFieldCollider;
    public GameObject _goSweepExitBtn;

    public UIPanel _panelChapter;
    public UITexture _spritePlayerIcon;
    public UITexture _spriteEnemyIcon;
    public UISprite _FightIcon;
    public UILabel _labelChapter;
    public UILabel _labelPlayerName;
    public UILabel _labelEnemyName;
    public UILabel _labelEnemyFightValue;
    public UILabel _labelPlayerSkill;
    public UILabel _labelEnemySKill;
    public UILabel _labelChapterName;
    public UILabel _labelTournamentName;
    public UILabel _labelSweepPhysical;

    /// <summary>
    /// Assigned in Awake to the most recently awoken instance and read through f_instance.
    /// </summary>
    private static SCR_TournamentChapMgr ms_instance;           
    private List<SCR_TournamentLevelBtn> m_lstScrLevelBtn = new List<SCR_TournamentLevelBtn>();       //普通关卡按钮脚本链表
    private List<SCR_SelectChapterBtn> m_lstSelectChapBtn = new List<SCR_SelectChapterBtn>();         //章节按钮脚本链表
    /// <summary>
    /// Chinese numerals used to build the chapter label in SetFieldInfo. The array is indexed
    /// directly by the chapter number, so only chapters 0 through 15 can be labelled; a larger
    /// chapter number would index past the 16 entries.
    /// </summary>
    private string[] m_arrChapNameStr = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二", "十三", "十四", "十五" };
    /// <summary>
    /// Entry-source code, 3 by default. ShowChapterWnd copies it from the caller, and
    /// ChangeChapterByClickBtn and RetComplexChapInfo reset it to 3. ReturnFinishNormalLevel shows
    /// the chapter panel when it is 1, PlayerLevelUp runs the level-up show only when it is 2, and
    /// FieldStoryLine does nothing when it is 3.
    /// </summary>
    private int m_uFrom = 3;

	private TweenPosition m_tweenPlayerIconPos;                //左侧英雄图片移动Tween
    private TweenPosition m_tweenEnemyIconPos;                 //右侧boss图片移动Tween
    private TweenAlpha m_tweenPlayerIconAlpha;                  //左侧英雄图片透明度
    private TweenAlpha m_tweenEnemyIconAlpha;                   //右侧Boss图片透明度
    private string m_sFieldName;                                //当前选中的副本ID
    /// <summary>
    /// Set to 0.1 in Awake. It serves both as the duration of all four icon tweens and as the delay
    /// before the enemy icon flies in after the player icon.
    /// </summary>
    private float m_fFlyTime;                                   //右侧boss出现的间隔时间
    private UISprite m_spriteFightBtn;                          //挑战按钮
    private UIGrid m_gridSelectChap;                            //章节按钮Grid
    private Animation m_aniFightBreath;                         //挑战按钮的补间
    /// <summary>
    /// Cleared when DoFight sends a sweep request, so extra clicks send nothing more. Only the
    /// f_bCanSweep setter turns it back on.
    /// </summary>
    private bool m_bCanSweep;                                   //是否能扫荡
    /// <summary>
    /// Recomputed by SetFightBtnState; it is true only for a field with three stars once "解锁扫荡" is
    /// owned. It switches DoFight between the sweep path and the normal battle path.
    /// </summary>
    private bool m_bUnlockedSweep;                              //关卡是否解锁扫荡
    private bool m_bIsEnable;                                   //关卡是否已解锁
    private GameObject m_goBgCollider;
    private bool m_bInitChapterPanel;                           //是否初始化章节选择界面
	private bool m_bNormalFieldInit;                            //是否初始化Normal Field

	/// <summary>
	/// All four values are read once in Awake and written back by ShowNewChapter, so the chapter
	/// list always restarts from the scene layout before it is offset to the current chapter.
	/// </summary>
	private Vector3 m_vecInitChapGridPos;                       //章节按钮的初始位置（在场景中设置为合适观察位置）
	private Vector3 m_vecInitChapPanelPos;                      //章节选择界面的UIPanel的初始位置（在场景中设置为合适观察位置）
	private Vector2 m_vecInitChapPanelOffect;                   //章节选择界面的UIPanel的初始位置（在场景中设置为合适观察位置）
	private Vector4 m_vecInitChapPanelRange;                    //章节选择界面的UIPanel的剪裁范围（在场景中设置为合适观察位置）

    private string m_sEquipName = "";                           //扫荡奖励装备的名字
    private int m_uCurChapter;                                  //当前章节数
    private int m_uCurChapCompleteCount;                        //当前章节通关道具的数量
    private int m_uShowChapter;                                 //当前展示的章节数
    /// <summary>
    /// A 1-based field index, since ChoosedMark subtracts 1 from it. It starts at 1, and only Awake
    /// and the f_uPreChoosedIndex setter ever change it.
    /// </summary>
    private int m_uPreChoosedIndex;                             //上一个选中的副本Index
    private int m_uLevelCount;                                  //当前展示的章节的副本数量
    private int m_uCompleteCount;                               //当前展示的章节已通关的副本数量
    private int m_uCurFieldNeedHp;                              //当前副本需要的体力
    private GameObject m_goSweepEquip;
    private string m_sSkipFbName;                               //精英本红色问号跳转FBName
    /// <summary>
    /// Holds the realtimeSinceStartup value of the last accepted fight click. Zero means no click
    /// has been accepted yet, so the first click always passes the check.
    /// </summary>
    private float m_fOldStartTime = 0;                          //旧开始时间
    private float m_fClickInterval = 0.1f;              //连续点击屏蔽时间
    private bool m_bShowSkipMark;
    private int m_uSkipChapter;                                 //精英本红色问号的章节数
    private int m_uNeedEquipCount;                              //扫荡需要的英雄碎片数量
    /// <summary>
    /// Each entry is a one-key dictionary that maps a hero name to "Hero". Fight rebuilds the list,
    /// and AddEventShowHero hands it to CSShowHero.
    /// </summary>
    private List<System.Collections.Generic.Dictionary<string, string>> m_lstEventAddHero = new List<System.Collections.Generic.Dictionary<string, string>>();//事件触发英雄登场
    /// <summary>
    /// Set by SetCanShowHero and cleared right after the heroes are shown. As a result, each
    /// SetCanShowHero call allows at most one hero display.
    /// </summary>
    private bool m_bCanShowHero = false; 


    /// <summary>
    /// Sets up the singleton, the default flags, the tween durations and the saved chapter-panel
    /// geometry. It also subscribes the first-level wire-frame handler and registers the guide
    /// callbacks that OnDestroy later removes one by one.
    /// </summary>
    void Awake()
    {
        ms_instance = this;
        m_fFlyTime = 0.1f;
        m_uPreChoosedIndex = 1;
        m_bCanSweep = true;
        m_bUnlockedSweep = false;
        m_bIsEnable = true; 
        m_bShowSkipMark = false;
        m_bNormalFieldInit = true;
        m_bInitChapterPanel = true;
        // The page object, the field collider and the sweep exit button start hidden.
        // RetComplexChapInfo and SweepAnimantionEnd reveal the collider and the exit button during
        // a skip or sweep, and CancleSweepState hides them again.
        _goPage.SetActive(false);
        _goFieldCollider.SetActive(false);
        _goSweepExitBtn.SetActive(false);
        // The clip offset and final clip region are captured before anything scrolls the panel.
        // ShowNewChapter restores them through SetRect.
        m_vecInitChapGridPos = _goChapterGrid.transform.localPosition;
        m_vecInitChapPanelPos = _panelChapter.transform.localPosition;
        m_vecInitChapPanelOffect = _panelChapter.clipOffset;
        m_vecInitChapPanelRange = _panelChapter.finalClipRegion;
        // This subscription is matched by the removal in OnDestroy. Without that removal, the
        // event would keep calling a destroyed instance.
        SCR_Dll2Unity.CreateFirstLevelWireFrameEvent += new SCR_Dll2Unity.CreateFirstLevelWireFrameDelegate(CreateFirstLevelWireFrame);

        m_aniFightBreath = _goFight.GetComponent<Animation>();
        m_tweenPlayerIconPos = _spritePlayerIcon.GetComponent<TweenPosition>();
        m_tweenPlayerIconAlpha = _spritePlayerIcon.GetComponent<TweenAlpha>();
        m_tweenEnemyIconPos = _spriteEnemyIcon.GetComponent<TweenPosition>();
        m_tweenEnemyIconAlpha = _spriteEnemyIcon.GetComponent<TweenAlpha>();
        // All four tweens share m_fFlyTime, so the fade and the move of each icon finish together.
        m_tweenPlayerIconPos.duration = m_fFlyTime;
        m_tweenEnemyIconPos.duration = m_fFlyTime;
        m_tweenPlayerIconAlpha.duration = m_fFlyTime;
        m_tweenEnemyIconAlpha.duration = m_fFlyTime;
        // Each icon is snapped to its tween start position, so the first ShiftMap moves it from
        // the same place as later calls do.
        _spritePlayerIcon.transform.localPosition = m_tweenPlayerIconPos.from;
        _spriteEnemyIcon.transform.localPosition = m_tweenEnemyIconPos.from;

        // Every registered guide except "退回主界面" opens the communication window named after the
        // guide itself. "退回主界面" goes through DoGuideBack, which may choose a different window.
        SCR_GuideMgr.RegisterGuide("进入普通1_1", DoExit);
        SCR_GuideMgr.RegisterGuide("退回主界面", DoGuideBack);
        SCR_GuideMgr.RegisterGuide("星星商店1", DoExit);
        SCR_GuideMgr.RegisterGuide("英雄技能升级", DoExit);
        SCR_GuideMgr.RegisterGuide("升级穿装备", DoExit);
        SCR_GuideMgr.RegisterGuide("精英本", DoExit);
        SCR_GuideMgr.RegisterGuide("指引Woodcutting", DoGuide);
    }

    void Start()
    {
        // m_spriteFightBtn is first assigned here, so AddWireFrame depends on Start having run.
        // CreateSweepWireFrame looks the sprite up on its own instead.
        m_spriteFightBtn = _goFight.GetComponent<UISprite>();
        m_gridSelectChap = _goChapterGrid.GetComponent<UIGrid>();
        UIEventListener.Get(_goFight).onClick = DoFight;
        UIEventListener.Get(_goBattleAgainBtn).onClick = DoBattleAgain;
        UIEventListener.Get(_goChapterExit).onClick = DoChapterExit;
        UIEventListener.Get(_goFieldExit).onClick = DoFieldExit;
        // The sweep exit button shares the field exit handler. Leaving after a sweep therefore
        // takes the same two-way path through DoFieldExit.
        UIEventListener.Get(_goSweepExitBtn).onClick = DoFieldExit;
    }

    /// <summary>
    /// Only stores the source code and shows nothing itself. The value takes effect the next time
    /// ReturnFinishNormalLevel, PlayerLevelUp or FieldStoryLine runs.
    /// </summary>
    public void ShowChapterWnd(int uFrom)
    {
        m_uFrom = uFrom;
    }

    void OnEnable()
    {
        // Acts only while the "扫荡" guide is current. Both the wire frame and the guide background
        // collider are scheduled with the same 0.1 s delay.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "扫荡":
                Invoke("CreateSweepWireFrame", 0.1f);
                SCR_GuideMgr.CreateBgCollider(0.1f);
                break;
        }
    }

    /// <summary>
    /// Converts the fight button's world position into UIRoot local space and frames it 30 units
    /// larger in each direction. For example, a 120×60 sprite gets a 150×90 frame with the tip
    /// above it.
    /// </summary>
    public void CreateSweepWireFrame()
    {
        UISprite spriteFight = _goFight.GetComponent<UISprite>();
        Transform tranfUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
        Vector3 v3TargePos = tranfUIRoot.InverseTransformPoint(spriteFight.transform.position);
        CSWireFrame.CreateWireFrame(v3TargePos, spriteFight.width + 30, spriteFight.height + 30,
            CSWireFrame.TipPos.Up, "扫荡", false, true, true);
    }

    /// <summary>
    /// Handler for CreateFirstLevelWireFrameEvent. It draws a frame only while the "进入普通1_1" guide
    /// is current and ignores the event otherwise.
    /// </summary>
    void CreateFirstLevelWireFrame()
    {
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "进入普通1_1":
                AddWireFrame(CSWireFrame.TipPos.Up, "参加海选比赛");
                break;
        }
    }

    /// <summary>
    /// Unlike CreateSweepWireFrame, the frame uses the fight sprite's exact width and height with
    /// no padding.
    /// </summary>
    private void AddWireFrame(CSWireFrame.TipPos uTipPos = CSWireFrame.TipPos.Center, string sTip = "")
    {
        Vector3 v3TargePos = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(_goFight.transform.position);
        CSWireFrame.CreateWireFrame(v3TargePos, m_spriteFightBtn.width, m_spriteFightBtn.height,
            uTipPos, sTip, false, true, true);
    }

    /// <summary>
    /// chapterNum is 1-based, so chapter 1 maps to child 0 of the chapter grid. The parent scroll
    /// view is disabled, so dragging cannot move the framed button away from the frame.
    /// </summary>
    public void CreateSelectChapterWireFrame(int chapterNum)
    {
        Transform tranfChapPos = _goChapterGrid.transform.GetChild(chapterNum - 1);
        Vector3 v3TargetPos = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(tranfChapPos.position);
        UISprite spriteChap = tranfChapPos.GetComponent<UISprite>();
        _goChapterGrid.transform.parent.GetComponent<UIScrollView>().enabled = false;
        float fWidth = spriteChap.width;
        float fHeight = spriteChap.height;
        CSWireFrame.CreateWireFrame(v3TargetPos, fWidth, fHeight, CSWireFrame.TipPos.Right, "选择章节", false, true, true);
    }

    public void CreateGoChapterExitWireFrame()
    {
        // Uses the exit button's localPosition directly instead of converting through UIRoot, so
        // the frame is placed in the button parent's coordinate space.
        Vector3 v3Tarpos = _goChapterExit.transform.localPosition;
        UISprite spriteExit = _goChapterExit.GetComponent<UISprite>();
        float fFrameWidth = spriteExit.width;
        float fFrameHeight = spriteExit.height;
        CSWireFrame.CreateWireFrame(v3Tarpos, fFrameWidth, fFrameHeight, CSWireFrame.TipPos.Left, "返回主菜单", false, true, true);
    }

    public void CreateReturnMainLineWireFrame()
    {
        // Placed the same way as CreateGoChapterExitWireFrame, from the field exit button's own
        // localPosition and sprite size.
        Vector3 v3Tarpos = _goFieldExit.transform.localPosition;
        UISprite spriteExit = _goFieldExit.GetComponent<UISprite>();
        float fFrameWidth = spriteExit.width;
        float fFrameHeight = spriteExit.height;
        CSWireFrame.CreateWireFrame(v3Tarpos, fFrameWidth, fFrameHeight, CSWireFrame.TipPos.Left, "返回选章界面", false, true, true);
    }

    void DoExit(string sGuideName)
    {
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    void DoGuideBack(string sGuideName)
    {
        // "Y" means the window named after the guide is opened. Any other value of
        // _sBackCommunication is used as the window name itself.
        if (CSGuideCfg._sBackCommunication == "Y")
        {
            I_Unity2Dll.ShowCommunicationWnd(sGuideName);
            return;
        }
        I_Unity2Dll.ShowCommunicationWnd(CSGuideCfg._sBackCommunication);
    }

    /// <summary>
    /// Takes effect only while the "退回主界面" guide is running. In that case it removes the guide mark
    /// and clears both back-guide values in CSGuideCfg, so DoGuideBack has nothing stale to read.
    /// </summary>
    private void DestroyExitGuide()
    {
        if (SCR_GuideMgr.m_sCurGuide == "退回主界面")
        {
            SCR_GuideMgr.DestroyGuideMark();
            CSGuideCfg._sBackCommunication = "";
            CSGuideCfg._bIsGuideBack = false;
        }
    }

    /// <summary>
    /// 直接点击章节的响应函数
    /// </summary>
    /// <param name="uChapter"></param>
    public void ChangeChapterByClickBtn(int uChapter)
    {
        // Resetting m_uFrom to 3 makes FieldStoryLine skip the post-battle dialog when the player
        // simply browses to a chapter.
        m_uFrom = 3;
        InitFieldInfo(uChapter);
        SetFieldInfo(uChapter);
    }

    /// <summary>
    /// 通过精英本红色问号返回的章节数和FBName
    /// </summary>
    /// <param name="uChapter"></param>
    /// <param name="sFbName"></param>
    /// <param name="sEquipName"></param>
    /// <param name="uNeedItemCount"></param>
    public void RetComplexChapInfo(int uChapter, string sFbName, string sEquipName, int uNeedItemCount)
    {
        // Only records the skip target and hides the battle-again button. The chapter is actually
        // displayed by the next ReturnFinishNormalLevel, which checks m_bShowSkipMark first.
        _goBattleAgainBtn.SetActive(false);
        _goFieldCollider.SetActive(true);
        m_uFrom = 3;
        m_bShowSkipMark = true;
        m_uSkipChapter = uChapter;
        m_sSkipFbName = sFbName;
        m_sEquipName = sEquipName;
        m_uNeedEquipCount = uNeedItemCount;
    }

    /// <summary>
    /// A one-shot step. Each level button whose ID matches m_sSkipFbName shows the skip mark, every
    /// other button loses its chosen mark, and the flag is cleared so later rebuilds show no mark.
    /// </summary>
    private void CreateSkipMark()
    {
        if (!m_bShowSkipMark) return;
        for (int i = 0; i < m_lstScrLevelBtn.Count; i++)
        {
            if (m_lstScrLevelBtn[i].f_sLevelBtnID == m_sSkipFbName)
            {
                m_lstScrLevelBtn[i].ShowSkipGuideMark();
            }
            else
            {
                m_lstScrLevelBtn[i].DeleteChoosedMark();
            }
        }
        m_bShowSkipMark = false;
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
        // Does nothing without an equipment name or when the item already exists, so repeated
        // calls from ReturnFinishNormalLevel do not stack copies.
        if (m_sEquipName == "" || m_goSweepEquip != null) return;
        m_goSweepEquip = CSPrefabMgr.CreateGameObject("SweepEquip");
        m_goSweepEquip.transform.parent = _goField.transform;
        m_goSweepEquip.transform.localPosition = Vector3.zero;
        m_goSweepEquip.transform.localScale = Vector3.one;
        SCR_SweepEquip goSweepEquip = m_goSweepEquip.GetComponent<SCR_SweepEquip>();
        // The same name and count go both to the new item and to SCR_SweepMgr, so the two displays
        // start from the same target.
        goSweepEquip.SetSweepEquip(m_sEquipName, m_uNeedEquipCount);
        SCR_SweepMgr.f_instance.SetSweepEquip(m_sEquipName, m_uNeedEquipCount);
    }

    public void SweepAnimantionEnd(Dictionary<string, int> dicAwardItem)
    {
        // Reacts only when the sweep awards include the tracked equipment. It then updates the
        // owned/needed count and reveals the sweep exit button.
        if (m_sEquipName != "" && dicAwardItem.ContainsKey(m_sEquipName))
        {
            SCR_SweepMgr.f_instance.SetEquipCount(dicAwardItem[m_sEquipName], m_uNeedEquipCount);
            _goSweepExitBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Both parts are guarded, so this can be called when no item or sweep manager exists. DoFight
    /// and DoFieldExit call it unconditionally.
    /// </summary>
    public void DestorySweepEquip()
    {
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
        // The battle-again button follows the current sweep unlock, which undoes the forced hide
        // from RetComplexChapInfo. The function buttons on SCR_ShiftBtn are shown again if that
        // object exists.
        _goBattleAgainBtn.SetActive(m_bUnlockedSweep);
        _goFieldCollider.SetActive(false);
        _goSweepExitBtn.SetActive(false);
        if (SCR_ShiftBtn.f_instance != null)
        {
            SCR_ShiftBtn.f_instance.ShowOrHideFuncBtn(true);
        }
    }

    private void DoFieldExit(GameObject go)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        DestroyExitGuide();
        // Path taken when the player arrived here by a jump from another screen with a hero name
        // set. The jump state and sweep UI are torn down, then the player either goes to the
        // mainline scene or the current chapter is redrawn, and finally the hero main window or
        // the hero list is reopened.
        if (SCR_ShiftBtn.ms_bIsSkip && SCR_ShiftBtn.ms_sSkipHeroName != "") //日常、公会和剧情精英本之间跳转返回
        {
            SCR_ShiftBtn.ms_bIsSkip = false;
            CancleSweepState();
            DestorySweepEquip();
            DestroySkipGuideMark();
            if (SCR_HeroBtn.ms_bClickMainHero)
            {
                SCR_InitGame.LoadedLevelName = "mainlineScene";
                CSLoadSceneUIRoot.LoadSceneUIRoot("");
            }
            else
            {
                InitFieldInfo(m_uCurChapter);
                SetFieldInfo(m_uCurChapter);
            }
            // Runs in both inner branches, so the hero window opens even after the mainline scene
            // load has been requested.
            if (SCR_ShiftBtn.ms_bFromHeroMain)
            {
                SCR_HeroMainMgr.ShowHeroMainWnd(SCR_ShiftBtn.ms_sSkipHeroName);
                return;
            }
            SCR_HeroListWnd.ShowHeroListWnd("");
        }
		else                                                    //从普通章节界面一路进入到普通选关界面都返回
        {
            // Any other exit returns to the mainline scene and shows its menu when a
            // SCR_MainLineRoot instance exists.
            SCR_InitGame.LoadedLevelName = "mainlineScene";
            CSLoadSceneUIRoot.LoadSceneUIRoot("");
            if (SCR_MainLineRoot.f_instance)
            {
                SCR_MainLineRoot.f_instance.ShowMainlineMenu(true);
            }
        } 
    }

    private void DoChapterExit(GameObject go)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        // Sets the level name before DestroyExitGuide and the load call, so LoadSceneUIRoot sees
        // "mainlineScene".
        SCR_InitGame.LoadedLevelName = "mainlineScene";
        DestroyExitGuide();

        CSLoadSceneUIRoot.LoadSceneUIRoot("");
    }

    private void DoBattleAgain(GameObject go)
    {
        // The field's stamina cost must not exceed current stamina. For example, a cost of 6
        // against 5 stamina plays the error sound and shows the "体力" tip.
        if (m_uCurFieldNeedHp <= CSInitIntegral.f_uPhysical)
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            SCR_GuideMgr.DestroyGuideMark();
            SCR_SelectLevelRoot.f_instance.ShowSelectHeroWnd(m_sFieldName);
        }
        else
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            SCR_TipsLabel.CreateTipsWnd("体力");
        }
    }

    private void DoFight(GameObject go)
    {
        // Ignores a click that comes less than 0.1 s after the last accepted one. Clicks at 10.00
        // and 10.05 s give a gap of 0.05, which is below 0.1, so the second is dropped; a click at
        // 10.15 s would pass.
        if (m_fOldStartTime != 0 && Time.realtimeSinceStartup - m_fOldStartTime < m_fClickInterval) return;   //解决连续点击闪退
        m_fOldStartTime = Time.realtimeSinceStartup;


        if (m_bUnlockedSweep)
        {
            // With enough stamina and no request pending, a single sweep request goes out through
            // FbWinAward. With enough stamina but m_bCanSweep already false, nothing happens and
            // no sound plays.
            if (m_uCurFieldNeedHp <= CSInitIntegral.f_uPhysical && m_bCanSweep)
            {
                m_bCanSweep = false;
                CSAudioMgr.PlaySound("扫荡");
                CSGac2GasShellCall.FbWinAward(m_sFieldName, "扫荡", 0);
            }
            else if (m_uCurFieldNeedHp > CSInitIntegral.f_uPhysical)
            {
                CSAudioMgr.PlaySound("点击界面错误反馈");
                SCR_TipsLabel.CreateTipsWnd("体力");
            }
            // The sweep guide step runs whether or not a request was sent.
            switch (SCR_GuideMgr.m_sCurGuide)
            {
                case "扫荡":
                    SCR_GuideMgr.DestroyGuideMark();
                    I_Unity2Dll.ShowCommunicationWnd("扫荡1");
                    break;
            }
        }
        else
        {
            // A locked field gives only the error sound. An enabled field that CSActionOpen
            // reports as not open is ignored without any sound.
            if (!m_bIsEnable)
            {
                CSAudioMgr.PlaySound("点击界面错误反馈");
                return;
            }
            else if (CSActionOpen.IsOpenField(m_sFieldName))
            {
                if (m_uCurFieldNeedHp <= CSInitIntegral.f_uPhysical)
                {
                    CSAudioMgr.PlaySound("点击界面正确响应");
                    // Jump state, sweep equipment and guide marks are cleared before the battle
                    // starts, so none of them survive into the next return to this screen.
                    SCR_ShiftBtn.ms_bIsSkip = false;
                    DestorySweepEquip();
                    DestroySkipGuideMark();
                    SCR_GuideMgr.DestroyGuideMark();
                    BossDisplay();
                }
                else
                {
                    CSAudioMgr.PlaySound("点击界面错误反馈");
                    SCR_TipsLabel.CreateTipsWnd("体力");
                }
            }
        }
    }


    private void BossDisplay()
    {
        // The key is "Boss展示" followed by the field name. The boss display is triggered only if it
        // is configured and not yet finished; otherwise Fight runs at once, and the display path
        // does not call Fight itself.
        string triggerName = "Boss展示" + m_sFieldName;
        if (CSBossDisplayCfg.CanTriggerBossDisplay(triggerName) && !CSGuide.CheckFinished(triggerName))
        {
            CSBossDisplay.TriggerBossDisplay(triggerName);
        }
        else
        {
            Fight();
        }
    }
    /// <summary>
    /// 副本出场
    /// </summary>
    public void Fight()
    {
        // Cleared first so heroes from a previously fought field never carry over.
        m_lstEventAddHero.Clear();
        CSSceneAddEventCfg config = CSSceneAddEventCfg.GetData(m_sFieldName);
        if (config != null)
        {
            //事件触发英雄登场
            I_Unity2Dll.ActionEvent(config.f_sEventName);
            // A value with no comma is taken as a single hero name. With commas, the list comes
            // from GetLstData instead. For example, "A" yields one entry {A: Hero}.
            string s = CSActionEventCfg.GetData(config.f_sEventName).f_sActionEventValue;
            if (!s.Contains(","))
            {
                System.Collections.Generic.Dictionary<string, string> dicHero = new System.Collections.Generic.Dictionary<string, string>();
                dicHero[s] = "Hero";
                m_lstEventAddHero.Add(dicHero);
            }
            else
            { 
                List<string> lstHero = CSActionEventCfg.GetLstData(config.f_sEventName);
                for (int i = 0; i < lstHero.Count; i++)
                {
                    System.Collections.Generic.Dictionary<string, string> dicHero = new System.Collections.Generic.Dictionary<string, string>();
                    dicHero[lstHero[i]] = "Hero";
                    m_lstEventAddHero.Add(dicHero);
                }
            }
        }
        else
        {
            // With no scene event, the hero selection window opens at once. With an event it does
            // not open here; AddEventDoClick opens it later.
            SCR_SelectLevelRoot.f_instance.ShowSelectHeroWnd(m_sFieldName);
            CancleSweepState();
            m_lstEventAddHero.Clear();
        }
    }

    /// <summary>
    /// Deferred counterpart of Fight's no-event branch. It opens hero selection for the stored
    /// field and restores the non-sweep button state.
    /// </summary>
    public void AddEventDoClick()
    {
        SCR_SelectLevelRoot.f_instance.ShowSelectHeroWnd(m_sFieldName);
        CancleSweepState();
    }

    public void AddEventShowHero()
    {
        // Needs both a non-empty hero list from Fight and a prior SetCanShowHero call.
        if (m_lstEventAddHero.Count > 0 && m_bCanShowHero)
        {
            GameLogic.Item.Hero.CSShowHero.f_instance.ShowHero(m_lstEventAddHero, 1, false, true);
            m_bCanShowHero = false;
        }
    }

    public void SetCanShowHero()
    {
        m_bCanShowHero = true;
    }

    /// <summary>
    /// 从剧情战斗通关后返回的参数
    /// </summary>
    /// <param name="uCurChapter"></param>
    /// <param name="uCompleteCount"></param>
    public void ReturnFinishNormalLevel(int uCurChapter, int uCompleteCount)
    {
        // Progress is recorded before any branch runs, because InitFieldInfo compares the chosen
        // chapter against these values.
        m_uCurChapter = uCurChapter;
        m_uCurChapCompleteCount = uCompleteCount;

        // A pending skip from RetComplexChapInfo takes priority. That chapter is shown with the
        // skip flag, and the sweep equipment is created.
        if (m_bShowSkipMark)
        {
            InitFieldInfo(m_uSkipChapter);
            SetFieldInfo(m_uSkipChapter, true);
            CreateEquipItem();
            return;
        }
        //章节首次打开时 或者 通过了章节中的最后一个剧情关卡时 显示章节界面
        if (m_uFrom == 1 || CSMapInfo.ms_bNormalChapLastField)
        {
            if (!SCR_TournamentShiftBtn.ms_bIsTournametElite)
            {
                SCR_TournamentShiftBtn.ms_bIsChapter = true;
                m_bNormalFieldInit = false;
                InitSelectChapPanel();
                InitFieldInfo(uCurChapter);
                ShowChapterPanel();
                return;
            }
        }
        // Every other case shows the field view of the chapter the player has reached.
        InitFieldInfo(uCurChapter);
        SetFieldInfo(uCurChapter);
    }

    /// <summary>
    /// 初始化当前展示章节的信息
    /// </summary>
    /// <param name="uChapter"></param>
    public void InitFieldInfo(int uChapter)
    {
        m_uShowChapter = uChapter;
        m_uLevelCount = CSTournamentMapCfg.GetData(uChapter).f_uChapterLevelCount;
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
    }

    /// <summary>
    /// 设置关卡选择界面的信息
    /// </summary>
    /// <param name="uChapter"></param>
    public void SetFieldInfo(int uChapter, bool bIsSkip = false)
    {
        // The chapter flag is cleared only in normal mode, and elite mode leaves it untouched.
        if (!SCR_TournamentShiftBtn.ms_bIsTournametElite)
        {
            SCR_TournamentShiftBtn.ms_bIsChapter = false;
        }
        _goChapter.SetActive(false);
        _goField.SetActive(true);
        // -1 selects the player's current chapter. The result also indexes m_arrChapNameStr, so it
        // must lie between 0 and 15.
        uChapter = uChapter == -1 ? m_uCurChapter : uChapter;
        _labelChapter.text = "第" + m_arrChapNameStr[uChapter] + "章";
        _labelChapterName.text = CSTournamentMapCfg.GetData(uChapter).f_sChapName;
        _FightIcon.spriteName = CSTournamentMapCfg.GetData(uChapter).f_sColorIcon;
        // Order matters. Buttons are built first, then the page arrows, then the cartoon, and the
        // level-up check runs last, handing off to FieldStoryLine.
        InitFeildWnd(bIsSkip);
        SetPageBtnState();
        FieldTriggerCartoon();
        PlayerLevelUp();
    }

    /// <summary>
    /// 每一章通关后的串场漫画
    /// </summary>
    private void FieldTriggerCartoon()
    {
        // Runs only when showing the reached chapter or a later one outside elite mode. The
        // cartoon key is "串场漫画" followed by the last cleared normal field, and each key plays
        // once.
        if (m_uShowChapter >= m_uCurChapter && !SCR_TournamentShiftBtn.ms_bIsTournametElite)
        {
            string triggerName = "串场漫画" + CSMapInfo.ms_sNormalLastFieldName;
            if (CSCartoonCfg.HasCartoon(triggerName) && !CSGuide.CheckFinished(triggerName))
            {
                CSCartoon.CreateCartoon(triggerName);
            }
        }
    }

    private void PlayerLevelUp()
    {
        // Applies only when m_uFrom is 2, a level-up is pending and the cleared field was not the
        // chapter's last. FieldStoryLine is then passed as the callback, so it runs after the
        // level-up show instead of immediately.
        if (m_uFrom == 2 && CSUserData.f_bPlayerUpLevel && !CSMapInfo.ms_bNormalChapLastField)
        {
            CSUserData.PlayerUpLevelShow();
            SCR_PlayerUpLevelShow.SetPlayerUpLevelCallBackFun(FieldStoryLine);
        }
        else
        {
            FieldStoryLine();
        }
    }

    /// <summary>
    /// 章中最后一个关卡通关以后剧情
    /// </summary>
    public void FieldStoryLine()
    {
        // Skipped after browsing (m_uFrom 3), after a chapter's last field and in elite mode. In
        // those cases no end dialog or battle guide starts from here.
        if (m_uFrom != 3 && !CSMapInfo.ms_bNormalChapLastField && !SCR_TournamentShiftBtn.ms_bIsTournametElite)
        {
            string lastFieldName = CSMapInfo.ms_sNormalLastFieldName;
            // Without a story line the dialog ID is empty, and HasEndDialog decides whether the
            // dialog plays at all.
            string endDialog = CSDialogTriggerCfg.HasStoryLine(lastFieldName) ?
                CSDialogTriggerCfg.GetData(lastFieldName).f_sEndDialog : "";
            if (CSDialogTriggerCfg.HasEndDialog(lastFieldName) && !CSGuide.CheckFinished(endDialog))
            {
                CSDialogTrigger.PlayEndDialog(endDialog);
            }
            else
            {
                GuideFromBattle();
            }
        }
    }

    /// <summary>
    /// 展示章节选择界面
    /// </summary>
    public void ShowChapterPanel()
    {
        // While a guide wire frame exists the panel is left as it is, so an active guide is not
        // covered.
        if (CSWireFrame.ms_goWireFrame != null)
        {
            return;
        }
        string sSceneName = GameObject.FindGameObjectWithTag("UIRoot").name;
        // Only in selectLevelScene is a background collider created, replacing any earlier one,
        // and kept in m_goBgCollider for DeleteBgCollider.
        if (sSceneName == "selectLevelScene")
        {
            if (m_goBgCollider != null)
            {
                Destroy(m_goBgCollider);
            }
            m_goBgCollider = CSPrefabMgr.CreateGameObject("DebugToolBackground");
        }
        _goChapter.SetActive(true);
        _goField.SetActive(false);
        string lastFieldName = CSMapInfo.ms_sNormalLastFieldName;

        string sAwardID = "章节奖励" + lastFieldName;
        string sLineID = (CSDialogTriggerCfg.HasStoryLine(lastFieldName)) ?
            CSDialogTriggerCfg.GetData(lastFieldName).f_sEndDialog : "";
        // Priority order: an unclaimed chapter award first, then an unplayed end dialog, then the
        // guide after 0.1 s. Only one of the three starts from here.
        if (CSChapterAwardCfg.HasChapterAward(lastFieldName) && !CSGuide.CheckFinished(sAwardID))
        {
            ChapterAward(sAwardID);
        }
        else if (CSDialogTriggerCfg.HasEndDialog(lastFieldName) && !CSGuide.CheckFinished(sLineID))
        {
            CSDialogTrigger.PlayEndDialog(sLineID);
        }
        else
        {
            Invoke("CreateGuide", 0.1f);
            SCR_GuideMgr.CreateBgCollider(0.1f);
        }
    }

    void CreateGuide()
    {
        SCR_GuideMgr.CreateGuide();
    }

    public void DeleteBgCollider()
    {
        if (m_goBgCollider != null)
        {
            Destroy(m_goBgCollider);
        }
    }

    private void ChapterAward(string sChapterAwardID)
    {
        // Awards are looked up by the last cleared field name. The award ID is saved as
        // first-finished before the window opens, and the window receives the displayed chapter
        // number.
        Dictionary<string, int> dicAwards = CSChapterAwardCfg.RetChapterAward(CSMapInfo.ms_sNormalLastFieldName);
        GameObject goChapterAward = CSPrefabMgr.CreateGameObject("ChapterAward");
        goChapterAward.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        goChapterAward.transform.localPosition = Vector3.zero;
        goChapterAward.transform.localScale = Vector3.one;
        I_Unity2Dll.SaveFirstFinish(sChapterAwardID);
        goChapterAward.GetComponent<SCR_ChapterAwardWnd>().ShowRewardItem(dicAwards, m_uShowChapter);
        CSAudioMgr.PlaySound("冠军奖励");
    }

    public void ExitChapterAward()
    {
        // With a pending level-up, the level-up show runs first and ChapterStoryLine follows as
        // its callback.
        if (!CSUserData.f_bPlayerUpLevel)
        {
            ChapterStoryLine();
        }
        else
        {
            CSUserData.PlayerUpLevelShow();
            SCR_PlayerUpLevelShow.SetPlayerUpLevelCallBackFun(ChapterStoryLine);
        }
    }

    /// <summary>
    /// Applies the same end-dialog check as FieldStoryLine but without the m_uFrom, last-field or
    /// elite guards. When no dialog plays, it falls through to the unlock animation.
    /// </summary>
    public void ChapterStoryLine()
    {
        string lastFieldName = CSMapInfo.ms_sNormalLastFieldName;
        string endDialog = CSDialogTriggerCfg.HasStoryLine(lastFieldName) ?
            CSDialogTriggerCfg.GetData(lastFieldName).f_sEndDialog : "";
        if (CSDialogTriggerCfg.HasEndDialog(lastFieldName) && !CSGuide.CheckFinished(endDialog))
        {
            CSDialogTrigger.PlayEndDialog(endDialog);
        }
        else
        {
            PlayUnlockChapAni();
        }
    }

    public void PlayUnlockChapAni()
    {
        GameObject goBg = CSPrefabMgr.CreateGameObject("DebugToolBackground");
        goBg.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        // m_uShowChapter is 1-based into the chapter buttons. The returned animation length times
        // both the guide start and the removal of the blocking background; for example, 1.5 s
        // starts GuideFromBattle and destroys goBg 1.5 s later.
        float fDelayTime = m_lstSelectChapBtn[m_uShowChapter - 1].ShowUnlockChapAni();
        Invoke("GuideFromBattle", fDelayTime);
        Destroy(goBg, fDelayTime);
    }

    /// <summary>
    /// 剧情关卡的串场漫画
    /// </summary>
    private void ChapterTriggerCartoon()
    {
        // Same key as FieldTriggerCartoon. When the cartoon plays, the field view replaces the
        // chapter view.
        string triggerName = "串场漫画" + CSMapInfo.ms_sNormalLastFieldName;
        // 如果有串场漫画，显示串场漫画
        if (CSCartoonCfg.HasCartoon(triggerName) && !CSGuide.CheckFinished(triggerName))
        {
            CSCartoon.CreateCartoon(triggerName);
            _goChapter.SetActive(false);
            _goField.SetActive(true);
        }
    }

    /// <summary>
    /// 战斗后面的引导
    /// </summary>
    private void GuideFromBattle()
    {
        SCR_GuideMgr.GuideFromBattle();
    }

    /// <summary>
    /// 初始化章节选择界面
    /// </summary>
    private void InitSelectChapPanel()
    {
        // Chapter buttons are created only on the first call, one per chapter from RetChapterSum
        // and named "1" to "N". Later calls only refresh each existing button against the current
        // chapter.
        if (m_bInitChapterPanel)
        {
            m_bInitChapterPanel = false;
            int uSumChapter = CSTournamentMapCfg.RetChapterSum();
            for (int i = 0; i < uSumChapter; i++)
            {
                GameObject _goSelectChapterBtn = I_Unity2Dll.CreateGameObject("SelectChapterBtn");
                _goSelectChapterBtn.transform.parent = _goChapterGrid.transform;
                _goSelectChapterBtn.transform.localPosition = Vector3.zero;
                _goSelectChapterBtn.transform.localScale = Vector3.one;
                _goSelectChapterBtn.name = (i + 1).ToString();
                SCR_SelectChapterBtn scrChapterBtn = _goSelectChapterBtn.GetComponent<SCR_SelectChapterBtn>();
                scrChapterBtn.InitChapBtnInfo(i + 1, m_uCurChapter, false);
                m_lstSelectChapBtn.Add(scrChapterBtn);
                // Asks the UIGrid to lay out the new children again.
                m_gridSelectChap.repositionNow = true;
            }
        }
        else
        {
            for(int i = 0; i < m_lstSelectChapBtn.Count; i++)
            {
                m_lstSelectChapBtn[i].InitChapBtnInfo(i + 1, m_uCurChapter, false);
            }
        }
        ShowNewChapter();
    }

    /// <summary>
    /// 重置章节显示状态以及章节选择页面的各个参数
    /// </summary>
	public void ShowNewChapter()
	{
		SpringPanel springChap = _panelChapter.GetComponent<SpringPanel> ();
		if (springChap != null)
		{
			// Any active SpringPanel is pointed at zero before the panel offset and position are
			// reset.
			springChap.target = Vector3.zero; 
		}
        _panelChapter.clipOffset = m_vecInitChapPanelOffect;
		_panelChapter.SetRect (m_vecInitChapPanelRange.x, m_vecInitChapPanelRange.y,
		                       m_vecInitChapPanelRange.z, m_vecInitChapPanelRange.w);
		_goChapterGrid.transform.localPosition = m_vecInitChapGridPos;
		_panelChapter.transform.localPosition = m_vecInitChapPanelPos;
        // Integer division puts three chapters in a row. Chapters 1–3 give no shift, and chapter 7
        // gives (7-1)/3 = 2 rows, so the grid moves up by 2×cellHeight. m_lstSelectChapBtn must
        // hold at least m_uCurChapter buttons.
        float fDiffY = (m_uCurChapter - 1) / 3 * m_gridSelectChap.cellHeight;
        Vector3 vecChapGridPos = m_vecInitChapGridPos;
        vecChapGridPos.y += fDiffY;
        _goChapterGrid.transform.localPosition = vecChapGridPos;
        m_lstSelectChapBtn[m_uCurChapter - 1].SetSelectedMark();
    }

    private void InitFeildWnd(bool bIsSkip)
    {
        float fIntervel = _goFieldGrid.GetComponent<UIGrid>().cellWidth;
        for (int i = 0; i < m_lstScrLevelBtn.Count; i++)
        {
            // Destroy takes effect later in the frame, while the list is cleared at once, so new
            // buttons never mix with old ones in m_lstScrLevelBtn.
            Destroy(m_lstScrLevelBtn[i].gameObject);
        }
        m_lstScrLevelBtn.Clear();
        for (int i = 1; i <= m_uLevelCount; i++)
        {
            GameObject _goBtnLevel = I_Unity2Dll.CreateGameObject("TournamentBtn");
            _goBtnLevel.transform.parent = _goFieldGrid.transform;
            // Centres the row on x = 0: x = (i − (n+1)/2) × cellWidth. With n = 5 and a width of
            // 100 this gives −200, −100, 0, 100, 200; with n = 4 it gives −150, −50, 50, 150.
            _goBtnLevel.transform.localPosition = Vector3.zero + Vector3.right *
                ((i - (m_uLevelCount + 1) * 0.5f) * fIntervel);
            _goBtnLevel.transform.localScale = Vector3.one;
            _goBtnLevel.name = m_uShowChapter + "_" + i;
            SCR_TournamentLevelBtn scrLevelBtn = _goBtnLevel.GetComponent<SCR_TournamentLevelBtn>();
            m_lstScrLevelBtn.Add(scrLevelBtn);
            scrLevelBtn.InitTournamentLevelBtn(this, m_uShowChapter, i, m_uCompleteCount, m_uLevelCount, bIsSkip);
            
        }
        // Runs after all buttons exist, so the skip mark can find its target by ID.
        CreateSkipMark();
    }

    /// <summary>
    /// 为副本选择界面设置它的上一章和下一章按钮状态（普通，精英章节调用）
    /// </summary>
    public void SetPageBtnState()
    {
        // Does nothing while the normal window is hidden.
        if (!_goNormalWnd.activeSelf) return;
        // With progress at chapter 3: showing chapter 1 gives prev off and next on; chapter 2
        // gives both on; chapter 3 gives prev on and next off. At progress chapter 1 both arrows
        // are hidden.
        if (m_uCurChapter == 1)
        {
            _goPreChap.SetActive(false);
            _goNextChap.SetActive(false);
        }
        else if (m_uShowChapter < m_uCurChapter)
        {
            _goPreChap.SetActive((m_uShowChapter == 1 ? 0 : 1) != 0);
            _goNextChap.SetActive(true);
         }
        else
        {
            _goPreChap.SetActive(true);
            _goNextChap.SetActive(false);
        }
    }

    /// <summary>
    /// 返回普通副本的信息（用于显示界面信息）(精英也调用)
    /// </summary>
    /// <param name="sFieldName"></param>
    /// <param name="bEnable"></param>
    /// <param name="uConsumePower"></param>
    /// <param name="sEnemyIcon"></param>
    /// <param name="sEnemyName"></param>
    /// <param name="sEnemySkillDesc"></param>
    /// <param name="sPlayerIcon"></param>
    /// <param name="sPlayerName"></param>
    /// <param name="sPlayerSkillDesc"></param>
    public void RetTournamentFieldInfo(string sFieldName, bool bEnable, int uConsumePower,
        string sEnemyIcon, string sEnemyName, string sEnemySkillDesc, string sPlayerIcon,
        string sPlayerName, string sPlayerSkillDesc)
    {
        // Enable state and field name are stored before the button updates at the end, since both
        // SetFightBtnAni and SetFightBtnState read them.
        m_bIsEnable = bEnable;
        m_sFieldName = sFieldName;
        _labelEnemyName.text = sEnemyName;
        // Assumes a battlefield config exists for every field passed in, because its result is
        // dereferenced directly.
        _labelEnemyFightValue.text = "战斗力:" + CSBattlefieldSceneCfg.GetData(sFieldName).f_uEnemyFightValue;
        _labelEnemySKill.text = sEnemySkillDesc;
        _labelPlayerName.text = sPlayerName;
        _labelPlayerSkill.text = sPlayerSkillDesc;
        _labelTournamentName.text = I_Unity2Dll.RetFieldShowName(sFieldName);
        string sPath = "Textures/NGUIBigIcon/HalfCharacter/" + sEnemyIcon;
		// Loads the enemy half-body texture from Resources. A failed load leaves mainTexture null
		// through the as cast.
		UnityEngine.Object obj = Resources.Load(sPath, typeof(Texture));
        _spriteEnemyIcon.mainTexture = obj as Texture;
        // A field without a stamina config costs 0, so the stamina checks always pass for it.
        m_uCurFieldNeedHp = CSPlayerUseHPCfg.GetData(sFieldName) == null ? 0 : CSPlayerUseHPCfg.GetData(sFieldName).f_uWinNeedHPValue;
        SetFightBtnAni();
        SetFightBtnState();
    }

    /// <summary>
    /// 初始化挑战按钮的动画
    /// </summary>
    public void SetFightBtnAni()
    {
        // No selected field, or one that is not open, stops the breathing animation. Otherwise it
        // plays only when the field is enabled and affordable.
        if (m_sFieldName == null || !CSActionOpen.IsOpenField(m_sFieldName, false))
        {
            m_aniFightBreath.Stop();
            return;
        }
        if (m_bIsEnable && m_uCurFieldNeedHp <= CSInitIntegral.f_uPhysical)
        {
            m_aniFightBreath.Play("FightBtnBreath_Ani");
        }
        else
        {
            m_aniFightBreath.Stop();
        }
    }

    /// <summary>
    /// 设置挑战按钮的状态（是否有扫荡）
    /// </summary>
    public void SetFightBtnState()
    {
        if(m_sFieldName == null) return;
        int uStarCount = 0;
        // A field with no star record counts as 0 stars, so sweeping stays locked for it.
        if (SCR_AccountDataMgr.f_dicStarInfo != null && SCR_AccountDataMgr.f_dicStarInfo.ContainsKey(m_sFieldName))
        {
            uStarCount = SCR_AccountDataMgr.f_dicStarInfo[m_sFieldName];
        }
        if (uStarCount == 3 && SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("解锁扫荡"))
        {
            m_bUnlockedSweep = true;
            _goSweepObj.SetActive(true);
            _goBattleStart.SetActive(false);
            _labelSweepPhysical.text = m_uCurFieldNeedHp.ToString();
        }
        else
        {
            m_bUnlockedSweep = false;
            _goSweepObj.SetActive(false);
            _goBattleStart.SetActive(true);
        }
        // Battle-again appears only in sweep mode and only when the player did not arrive by a
        // SCR_ShiftBtn jump.
        _goBattleAgainBtn.SetActive(m_bUnlockedSweep && !SCR_ShiftBtn.ms_bIsSkip);
    }

    public void ShiftMap()
    {
        // All four tweens are rewound so both icons fly in again from their start. The player icon
        // moves now, and the enemy follows m_fFlyTime later.
        m_tweenPlayerIconPos.ResetToBeginning();
        m_tweenEnemyIconPos.ResetToBeginning();
        m_tweenEnemyIconAlpha.ResetToBeginning();
        m_tweenPlayerIconAlpha.ResetToBeginning();
        PlayerIconFlyIn();
        Invoke("EnemyIconFlyIn", m_fFlyTime);
    }

    private void PlayerIconFlyIn()
    {
        m_tweenPlayerIconAlpha.PlayForward();
        m_tweenPlayerIconPos.PlayForward();
    }

    private void EnemyIconFlyIn()
    {
        m_tweenEnemyIconPos.PlayForward();
        m_tweenEnemyIconAlpha.PlayForward();
    }

    public void EnemyIconFlyOut(int uIndex)
    {
        // Reselecting the current field does nothing. Otherwise the enemy icon plays backwards and
        // flies in again after 0.1 s; the stored previous index is not updated here.
        if (uIndex == m_uPreChoosedIndex) return;
        m_tweenEnemyIconPos.PlayReverse();
        m_tweenEnemyIconAlpha.PlayReverse();
        Invoke("EnemyIconFlyIn", m_fFlyTime);
    }

    public void ChoosedMark(int uIndex)
    {
        // Both indexes are 1-based. The previous selection loses its mark before the new one gains
        // it, and m_uPreChoosedIndex is not changed.
        m_lstScrLevelBtn[m_uPreChoosedIndex - 1].DeleteChoosedMark();
        m_lstScrLevelBtn[uIndex - 1].SetChoosedMark();
    }

    public void LightUpNextBtn(int uIndex)
    {
        // Here uIndex is used as a 0-based list index. Passing field number 2 therefore marks the
        // third button, the one named "chapter_3".
        m_lstScrLevelBtn[uIndex].SetChoosedMark();
    }

    private void DoGuide(string sGuideName)
    {
        GameLogic.Framework.I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    /// <summary>
    /// Write-only. Apart from Awake, this is the only place m_uPreChoosedIndex changes, which
    /// ChoosedMark and EnemyIconFlyOut then read.
    /// </summary>
    public int f_uPreChoosedIndex
    {
        set { m_uPreChoosedIndex = value; }
    }

    public int f_uCurShowChapter
    {
        get { return m_uShowChapter; }
    }

    /// <summary>
    /// Write-only; this is the only way to allow another sweep request after DoFight clears
    /// m_bCanSweep.
    /// </summary>
    public bool f_bCanSweep
    {
        set { m_bCanSweep = value; }
    }

	/// <summary>
	/// ReturnFinishNormalLevel sets this to false when it shows the chapter panel. Otherwise it
	/// changes only through this property.
	/// </summary>
	public bool f_bNormalFieldInit
	{
		get
		{
			return m_bNormalFieldInit;
		}
		set
		{
			m_bNormalFieldInit = value;
		}
	}

    public static SCR_TournamentChapMgr f_instance
    {
        get { return ms_instance; }
    }

    void OnDestroy()
    {
        // A new delegate over the same method compares equal to the one added in Awake, so this
        // removes that subscription. The seven guide names match the ones registered in Awake.
        SCR_Dll2Unity.CreateFirstLevelWireFrameEvent -= new SCR_Dll2Unity.CreateFirstLevelWireFrameDelegate(CreateFirstLevelWireFrame);
        SCR_GuideMgr.UnRegisterGuide("退回主界面");
        SCR_GuideMgr.UnRegisterGuide("进入普通1_1");
        SCR_GuideMgr.UnRegisterGuide("星星商店1");
        SCR_GuideMgr.UnRegisterGuide("英雄技能升级");
        SCR_GuideMgr.UnRegisterGuide("精英本");
        SCR_GuideMgr.UnRegisterGuide("升级穿装备");
        SCR_GuideMgr.UnRegisterGuide("指引Woodcutting");
    }
}
