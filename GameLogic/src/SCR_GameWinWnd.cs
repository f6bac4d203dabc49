/*
 * Runs the end-of-battle result window. Start hides every other UIRoot child and wires the click
 * handlers. SucceedLabelAni records win or loss and, in some fields, works out up to three stars.
 * ShowAccountWnd then fills one result panel: wood, PVP or snatch, picked by flags in that order,
 * or else the star fly-in followed by item awards. Awards, casualty cards and the PVP bar all
 * advance on Invoke timers, and a background click jumps the award or casualty sequence to its
 * final state. The exit button flies earned stars off, then destroys the window and loads a scene
 * chosen from the current field id.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCR_GameWinWnd : MonoBehaviour {

    public GameObject _goGameOverBtn;
    public GameObject _goNoAwardTip;
    public GameObject _goSplitLine;
    public GameObject _goAccountWnd;
    public GameObject _goStarWin;
    public GameObject _goStarHp;
    public GameObject _goStarTime;
    public GameObject _goStarWinAni;
    public GameObject _goStarHpAni;
    public GameObject _goStarTimeAni;
    public GameObject _goDeathPanel;
    public GameObject _AniWin;
    public GameObject _AniFail;
    public GameObject _goClickBg;
    public GameObject _goEliteExtraAward;
    public GameObject _EXPandGold;
    public GameObject _AllHero;
    public GameObject _Wood;
    public GameObject _WoodAwardShow;
    public GameObject _WoodAwardShowHui;
    public GameObject _WoodHero;
    public GameObject _WoodHeroStone;
    public UISprite _WoodHeroSp;
    public UISprite _WoodHeroStoneSp;
    public UISprite _HeroSpHui;
    public UILabel _WoodHeroStoneName;
    public UILabel _WoodHeroName;
    public UILabel _HeroLabelHui;
    public UILabel _WoodNum;
    public UILabel _AddNum;
    public List<UISprite> m_lstWoodHeroStar = new List<UISprite>();
    public List<UISprite> _lstWoodHeroStarHui = new List<UISprite>();
    public GameObject _PVPScore;
    public UISprite _LevelSp;
    public UISprite _PreLevelSp;
    public UISprite _ScoreBarGreen;
    public UISprite _ScoreBarYellow;
    public UISprite _ScoreBarRed;
    public UILabel _ScoreValue;
    public UILabel _ScoreChangeValue;
    public UILabel _ScoreBefore ;
    public UILabel _PrePos;
    public UILabel _PreScore;
    public UILabel _AddScore;
    public UILabel _PVPPos;
    public UILabel _FloorLabel;
    public UILabel _TopLabel;
    public UILabel _GuideTime;
    public UILabel _GuideScore;
    public GameObject _PVP;
    public GameObject _PVPExpLevel;
    public UISprite _PVPExpLevelBar;
    public UISprite _PVPExpLevelSp;
    public UILabel _PVPExpLevelNum;
    public UILabel _PVPGuideInfo;
    public GameObject _PVPGuide;
    public GameObject _goDamageStatisticsBtn;
    public GameObject _goDamageStatisticsPanel;
    public TweenPosition _tweenDamagePos;
    public UIGrid _goDamageBgGrid;
    public GameObject _goSnatchPanel;
    public GameObject _goSnatchNoAward;
    public GameObject _goSnatchAwardParent;
    /// <summary>
    /// Bar fill before the score change, in the level m_uPrePVPExpLevel. InvokeRepeatPVPExp moves
    /// it toward m_fNowExpFillAmount and wraps it as the level changes.
    /// </summary>
    private float m_fPreExpFillAmount;
    private float m_fNowExpFillAmount ;
    
    public bool bIsPVP = false;
    public bool bIsWood = false;
    public bool bIsSnatch = false;
    public bool bShowDeath = false;
    public GameObject _goActivityAward;
    public UISprite _spPreIcon;
    public UISprite _spCurIcon;
    public UILabel _labelPreProduction;
    public UILabel _labelCurProduction ;

    //伤亡统计 
    private int m_uDeathCount = 0;
    /// <summary>
    /// Index of the next casualty card to reveal; reaching m_uDeathCount ends the sequence.
    /// </summary>
    private int m_uDeathIndex = 0;
    /// <summary>
    /// Index of the newest visible casualty row. DeathAni starts it at -1 so the first row start
    /// raises it to 0.
    /// </summary>
    private int m_uParentIndex = 0;
    /// <summary>
    /// Index of the award item now counting up; items from here to the end are still unfinished.
    /// </summary>
    private int m_uAwardIndex = 0;
    /// <summary>
    /// Maximum number of casualty rows on screen. When a new row would exceed it, Move removes the
    /// oldest visible row and shifts the rest up.
    /// </summary>
    private int m_uMoveLimit = 0;
    /// <summary>
    /// Horizontal spacing between cards in a row; it also sets how many cards fit in the row.
    /// </summary>
    private int m_uH = 0;
    /// <summary>
    /// Vertical spacing between rows, and the distance each row shifts in Move.
    /// </summary>
    private int m_uV = 0;
    private bool m_bGameWin = false;
    /// <summary>
    /// When true, a background click jumps the award count-up to its end.
    /// </summary>
    private bool m_bAward = false;
    /// <summary>
    /// Set by DeathAni and cleared by DeathFinalState; while true, a background click finishes the
    /// casualty display.
    /// </summary>
    private bool m_bDeath = false;
    /// <summary>
    /// The three lost-star flags start true, so no star flies unless SucceedLabelAni clears them
    /// after a win.
    /// </summary>
    private bool m_bLostTimeStar = true;
    private bool m_bLostHpStar = true;
    private bool m_bLostFirstStar = true;
    /// <summary>
    /// Delay before the next casualty card. ShowNextDeathEnemy lowers it by m_fAcceleration each
    /// card, down to a floor of 0.025 s.
    /// </summary>
    private float m_fVelocity = 0f;
    private float m_fAcceleration = 0f;
    /// <summary>
    /// Number shown by the current award item during its count-up.
    /// </summary>
    private int m_uNum = 0;
    /// <summary>
    /// Cards per casualty row, 900 / m_uH + 1. For example, spacing 100 gives 10.
    /// </summary>
    private int m_uPreRowNum = 0 ;
    /// <summary>
    /// Stars earned this battle, 0 to 3. It is saved, and it also decides whether the exit shows
    /// the star fly-out.
    /// </summary>
    private int m_uOwnStarCount = 0;
    /// <summary>
    /// Shared duration for every star tween and for the Invoke that follows it; Awake sets it to
    /// 0.3 s.
    /// </summary>
    private float m_fMoveTime = 0f ;

    //周目 
    private int m_uPVPPos;
    private int m_uPVPScoreChange ;

    //等级 
    private int m_uPVPLevel ;
    //周目前分数 
    private int m_uPVPScoreBefore ;

    /// <summary>
    /// Wood amount shown as "X n" on the wood panel.
    /// </summary>
    private int m_uWoodCount;
    private string m_sSnatchType;
    /// <summary>
    /// Row object that receives the cards currently being created in DeathAni.
    /// </summary>
    private GameObject m_goDeathParent ;
    private List<string> m_lstEnemyDeath = new List<string>();
    private List<SCR_AwardItem> m_lstAwardItem = new List<SCR_AwardItem>();
    private List<GameObject> m_lstGoEnemyDeath = new List<GameObject>();
    private List<GameObject> m_lstGoDeathParent = new List<GameObject>();
    private Vector3 m_vecTempPos;
    /// <summary>
    /// Every this many revealed cards, an award equip is shown. It is -1 when there is no equip
    /// list, which turns the award check off.
    /// </summary>
    private int m_uDeathAwardNum;
    /// <summary>
    /// Next entry of m_lstAwardEquip to display.
    /// </summary>
    private int m_uEquipIndex ;

    private List<string> m_lstAwardEquip = new List<string>();

    /// <summary>
    /// Whether the damage panel tween is currently played forward; ShowCurDamage toggles it.
    /// </summary>
    private bool m_bShowDamege ;

    // Use this for initialization 
    void Awake ()
    {
        // Resets the star and award state and hides the split line, no-award tip, account window
        // and activity award, so each appears only when its step turns it on.
        bIsPVP = false;
        bShowDeath = false;
        m_bAward = false;
        m_bDeath = false;
        m_bLostFirstStar = true;
        m_bLostTimeStar = true;
        m_bLostHpStar = true;
        m_uEquipIndex = 0;
        m_uOwnStarCount = 0;
        m_fMoveTime = 0.3f;
        _goSplitLine.SetActive(false);
        _goNoAwardTip.SetActive(false);
        _goAccountWnd.SetActive(false);
        _goActivityAward.SetActive(false);
    }
    
    // Use this for intialization 
    void Start() {
        // HideOther runs first, so only the camera and this window stay active under UIRoot before
        // the click handlers are registered.
        HideOther();
        UIEventListener.Get(_goClickBg).onClick = ClickShowAll;
        UIEventListener.Get(_goDamageStatisticsBtn).onClick = ShowCurDamage;
        UIEventListener.Get(_WoodHeroSp.gameObject).onClick = ShowHero;
        UIEventListener.Get(_WoodHeroStoneSp.gameObject).onClick = ShowHero;
        UIEventListener.Get(_HeroSpHui.gameObject).onClick = ShowHero;
        UIEventListener.Get(_goGameOverBtn).onClick = GameOverExit;
    }

    /// <summary>
    /// In fields whose id contains "OneVSSeven", the panel slides out at once and the toggle flag
    /// is set to match. Other fields call SetDamageStatistics first instead. In both cases the grid
    /// is then filled and the panel activated.
    /// </summary>
    void ShowDamegeStatistics() {
        if (GameLogic.Scene.CSSceneMgr.f_sCurFieldId.Contains("OneVSSeven")) {
            _tweenDamagePos.PlayForward();
            m_bShowDamege = true;
        }
        else {
            GameLogic.Scene.BattleScene.Statistics.CSDamageStatistics.SetDamageStatistics();
        }
        GameLogic.Scene.BattleScene.Statistics.CSDamageStatistics.ShowDamageStatistics(_goDamageBgGrid);
        _goDamageStatisticsPanel.SetActive(true);
    }
    /// <summary>
    /// Flips between sliding the damage panel out and back, keeping m_bShowDamege in step with the
    /// tween direction.
    /// </summary>
    void ShowCurDamage(GameObject go) {
        if (m_bShowDamege) {
            m_bShowDamege = false;
            _tweenDamagePos.PlayReverse();
        }
        else {
            m_bShowDamege = true;
            _tweenDamagePos.PlayForward();
        }
    }

    /// <summary>
    /// Deactivates every direct child of the UIRoot-tagged object except those named "Camera" and
    /// "GameOverWin".
    /// </summary>
    void HideOther()
    {
        Transform  goUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
        foreach(Transform goChild in goUIRoot )
        {
            string sName = goChild.name;
            if(sName != "Camera" && sName != "GameOverWin")
                goChild.gameObject.SetActive(false);
        }

        // Restores time scale to 1 so the Invoke delays and Time.deltaTime steps used later run at
        // normal speed.
        SCR_GameMain.SetTimeScale(1f);
    }
    /// <summary>
    /// Stores the result for later steps. On a win in fields matching the first marker, one star is
    /// added for each cleared lost flag. For example, task done, time lost and wall HP 120 gives 2.
    /// Other fields hide the star slots. In either win case the count is saved. A loss hides the
    /// slots, saves nothing and leaves every lost flag true.
    /// </summary>
    public void SucceedLabelAni(int uCurWallHp, bool bIsWin) {
        m_bGameWin = bIsWin;
        if (bIsWin)
        {
            PlaySuccessEffect("SusseedAni", transform);
            if (GameLogic.Scene.CSSceneMgr.f_sCurFieldId.Contains("普通"))
            {
                // With no task-goal instance the expression yields false, so the first star counts
                // as earned.
                m_bLostFirstStar = SCR_TaskGoalStar.f_instance != null ? !SCR_TaskGoalStar.f_instance.HasCompleteTask() : false;
                m_bLostTimeStar = SCR_BattleDuration.f_instance.f_bLostTime;
                m_bLostHpStar = uCurWallHp > 0 ? false : true;
                m_uOwnStarCount = m_bLostFirstStar ? m_uOwnStarCount : m_uOwnStarCount + 1;
                m_uOwnStarCount = m_bLostTimeStar ? m_uOwnStarCount : m_uOwnStarCount + 1;
                m_uOwnStarCount = m_bLostHpStar ? m_uOwnStarCount : m_uOwnStarCount + 1;
            }
            else
            {
                _goStarHp.SetActive(false);
                _goStarTime.SetActive(false);
                _goStarWin.SetActive(false);
            }
            GameLogic.Framework.I_Unity2Dll.SaveCurLevelStar(m_uOwnStarCount);
        }
        else
        {
            _goStarHp.SetActive(false);
            _goStarTime.SetActive(false);
            _goStarWin.SetActive(false);
        }
        
    }
    /// <summary>
    /// Only the first true flag among bIsWood, bIsPVP and bIsSnatch picks the panel. When none is
    /// set, the star fly-in runs, and it does nothing on a loss.
    /// </summary>
    public void ShowAccountWnd()
    {   
        _goAccountWnd.SetActive(true);
        ShowDamegeStatistics();
        if (bIsWood) {
            SetWoodOverPanel();
        }
        else if (bIsPVP) {
            SetPVPOverPanel();
        }
        else if (bIsSnatch) {
            SnatchOverPanel();
        }
        else {
            StarFlyInBegin();
        }
    }

    private int m_uPrePVPExpLevel = 1 ;
    private int m_uNowPVPExpLevel = 1 ;
    private float m_fPVPScroeSpeed = 1.0f ;
    
    /// <summary>
    /// Index 0 is empty, so PVP levels 1 to 4 index their names directly, matching GetLevelLineSp.
    /// </summary>
    private string[] m_arrPVPLevelSpName = new string[]{ "", "青铜级", "白银级", "黄金级", "钻石级"};

    /// <summary>
    /// Either sequence, or both, can be finished by the same click; each final state cancels its
    /// own timers.
    /// </summary>
    void ClickShowAll(GameObject go)
    {
        if (m_bDeath)
            DeathFinalState();
        if (m_bAward)
            AwardFinalState();
    }

    // 通关星级飞入动画 
    void StarFlyInBegin()
    {
        // A loss returns here, so neither the stars nor the follow-up item awards appear on this
        // path.
        if (!m_bGameWin) {
            return;
        }

        // Each earned star's anim copy tweens from (-500, 400) to its slot over m_fMoveTime. Its
        // final-state method, and TaskStarFlyEnd, are invoked after the same delay, so awards
        // appear as the stars land. With no stars, awards show at once.
        if (m_uOwnStarCount > 0)
        {
            if (!m_bLostFirstStar)
            {
                TweenPosition tp = _goStarWinAni.GetComponent<TweenPosition>();
                tp.from = new Vector3(-500, 400, 0);
                tp.to = Vector3.zero;
                tp.duration = m_fMoveTime;
                tp.ResetToBeginning();
                _goStarWinAni.SetActive(true);
                tp.PlayForward();
                Invoke("WinFinalState", m_fMoveTime);
            }
            if (!m_bLostTimeStar)
            {
                TweenPosition tp = _goStarTimeAni.GetComponent<TweenPosition>();
                tp.from = new Vector3 (-500, 400, 0);
                tp.to = Vector3.zero;
                tp.duration = m_fMoveTime;
                tp.ResetToBeginning();
                _goStarTimeAni.SetActive(true);
                tp.PlayForward();
                Invoke("TimeFinalState", m_fMoveTime);
            }
            if (!m_bLostHpStar)
            {
                TweenPosition tp = _goStarHpAni.GetComponent<TweenPosition>();
                tp.from = new Vector3(-500, 400, 0);
                tp.to = Vector3.zero;
                tp.duration = m_fMoveTime;
                tp.ResetToBeginning();
                _goStarHpAni.SetActive(true);
                tp.PlayForward();
                Invoke("HpFinalState", m_fMoveTime);
            }

            Invoke("TaskStarFlyEnd", m_fMoveTime);
            return;
        }

        TaskStarFlyEnd();
    }
    
    /// <summary>
    /// Shows the battle's item awards and the split line that separates them from the star area.
    /// </summary>
    void TaskStarFlyEnd()
    {
        GameLogic.Fb.CSFbItemAward.ShowFbItemAward();
        _goSplitLine.SetActive(true);
    }

    /// <summary>
    /// Called when the win star lands: it plays the effect on the slot, pins the anim copy exactly
    /// at the slot, and replaces the slot's placeholder sprite. TimeFinalState and HpFinalState do
    /// the same for their stars.
    /// </summary>
    void WinFinalState()
    {
        PlaySuccessEffect("StarWin", _goStarWin.transform);

        _goStarWinAni.transform.localPosition = Vector3.zero;
        _goStarWin.GetComponent<UISprite>().spriteName = "透明贴图";
    }
    void TimeFinalState()
    {
        PlaySuccessEffect("StarWin", _goStarTime.transform);

        _goStarTimeAni.transform.localPosition = Vector3.zero;
        _goStarTime.GetComponent<UISprite>().spriteName = "透明贴图";
    }
    void HpFinalState()
    {
        PlaySuccessEffect("StarWin", _goStarHp.transform);

        _goStarHpAni.transform.localPosition = Vector3.zero;
        _goStarHp.GetComponent<UISprite>().spriteName = "透明贴图";
    }
    /// <summary>
    /// Creates the named effect object and attaches it to the parent at local origin and unit
    /// scale, so it follows the parent.
    /// </summary>
    void PlaySuccessEffect(string sEffectName, Transform transParent)
    {
        GameObject goStarWinEffect = GameLogic.Framework.I_Unity2Dll.CreateGameObject(sEffectName);
        goStarWinEffect.transform.parent = transParent;
        goStarWinEffect.transform.localPosition = Vector3.zero;
        goStarWinEffect.transform.localScale = Vector3.one;
    }

    //显示引导的额外奖励 
    public void ShowEliteExtraAward()
    {
        // The static flag is cleared when the award is created, so each setting of the flag
        // produces one award object.
        if(GameLogic.Fb.CSFbItemAward.ms_bHasExtraAward)
        {
            GameLogic.Fb.CSFbItemAward.ms_bHasExtraAward = false ;
            GameObject goEliteExtraAward = GameLogic.Framework.I_Unity2Dll.CreateGameObject("EliteExtraAward");
            goEliteExtraAward.transform.parent = _goEliteExtraAward.transform;
            goEliteExtraAward.transform.localPosition = Vector3.zero;
            goEliteExtraAward.transform.localScale = Vector3.one;
            SCR_EliteExtraAward scr = goEliteExtraAward.GetComponent<SCR_EliteExtraAward>();
            scr.Init();
        }
    }

    // 奖励物品动画 
    public void DoAwardBegin(List<SCR_AwardItem> lstAwardItem, bool bShowActivityAward)
    {
        // A non-empty list starts the count-up from the first item. An empty list shows the
        // activity production panel or the no-award tip instead.
        if (lstAwardItem.Count > 0)
        {
            m_uAwardIndex = 0;
            m_lstAwardItem = lstAwardItem;
            DoAward();
        }
        else
        {
            if (bShowActivityAward)
            {
                ActivityAward();
            }
            else
            {
                _goNoAwardTip.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Both panel lookups use the current field id. The level is reduced by a sixth (integer
    /// division), for example 14 becomes 14 - 2 = 12, and the previous level is 11. Output per hour
    /// is (int)(3600 / study time) times the item count, for example study time 700 gives 5. A
    /// previous level of 0 shows 0.
    /// </summary>
    void ActivityAward() {
        _goActivityAward.SetActive(true);
        string sCurActivityType = GameLogic.Config.CSActivitiesInfoPanelCfg.GetData(GameLogic.Scene.CSSceneMgr.f_sCurFieldId).f_sActivityType;
        int uActivityLevel = GameLogic.Config.CSActivitiesInfoPanelCfg.GetData(GameLogic.Scene.CSSceneMgr.f_sCurFieldId).f_uActivityLevel;
        uActivityLevel -= uActivityLevel / 6;
        int uPreActivityLevel = uActivityLevel - 1;
        string sItemIcon = GameLogic.Config.CSActivitiesStudyAwardCfg.GetData(sCurActivityType, 1).f_sProductionItemIcon;
        int uTime = (int)(3600f / GameLogic.Config.CSActivitiesPanelCfg.GetData(sCurActivityType).f_uStudyTime);
        int uCurActivityLevel = uTime * GameLogic.Config.CSActivitiesStudyAwardCfg.GetData(sCurActivityType, uActivityLevel).f_uProductionItemNum;
        int uPreActivityLevels = uPreActivityLevel > 0 ? uTime * GameLogic.Config.CSActivitiesStudyAwardCfg.GetData(sCurActivityType, uPreActivityLevel).f_uProductionItemNum : 0;
        _spPreIcon.spriteName = sItemIcon;
        _spCurIcon.spriteName = sItemIcon;
        _labelPreProduction.text = uPreActivityLevels.ToString();
        _labelCurProduction.text = uCurActivityLevel.ToString();
    }

    /// <summary>
    /// Counting starts 30 below the target, so long counts take about 30 ticks of 0.02 s. For
    /// example, 100 starts at 70, while 12 starts at 0.
    /// </summary>
    void DoAward()
    {
        m_lstAwardItem[m_uAwardIndex]._goItem.SetActive(true);
        m_uNum = m_lstAwardItem[m_uAwardIndex].f_uItemCount <= 30 ? 0 : m_lstAwardItem[m_uAwardIndex].f_uItemCount - 30;
        InvokeRepeating("DoNumChange", 0f, 0.02f);
    }
    /// <summary>
    /// For a zero count the number is never increased, so 0 is shown and the item ends on its first
    /// tick. When an item is done, the repeat stops and the next item is scheduled 0.1 s later, or
    /// AwardFinalState runs after the last.
    /// </summary>
    void DoNumChange()
    {
        if (m_lstAwardItem[m_uAwardIndex].f_uItemCount != 0)
            m_uNum ++;

        m_lstAwardItem[m_uAwardIndex]._itemNum.text = m_uNum.ToString();
        if (m_uNum >= m_lstAwardItem[m_uAwardIndex].f_uItemCount)
        {
            m_uAwardIndex++;
            CancelInvoke("DoNumChange");
            if (m_uAwardIndex >= m_lstAwardItem.Count)
            {
                AwardFinalState();
                return;
            }
            Invoke("DoAward", 0.1f);
        }
    }

    /// <summary>
    /// Cancels both award timers and writes final counts for every item from the current index on,
    /// including the one mid-count.
    /// </summary>
    void AwardFinalState()
    {
        m_bAward = false;
        CancelInvoke("DoAward");
        CancelInvoke("DoNumChange");

        for (int i = m_uAwardIndex ; i < m_lstAwardItem.Count ; i ++)
        {
            m_lstAwardItem[i]._goItem.SetActive(true);
            m_lstAwardItem[i]._itemNum.text = m_lstAwardItem[i].f_uItemCount.ToString();
        }
    }

    // 伤亡统计 
    void DeathAni()
    {
        // Builds all casualty rows at once, inactive, and then reveals them over time. Row height
        // starts at m_uV * ceil(limit / 2) and drops by m_uV per row. For example, a limit of 3
        // and V of 120 puts rows at 120, 0 and -120.
        m_uDeathCount = 0;
        m_uDeathIndex = 0;
        m_uParentIndex = -1;
        m_fVelocity = 0.05f;
        m_fAcceleration = 0.005f;
        m_uMoveLimit = GameLogic.Framework.I_Unity2Dll.RetBattleValueCfgNum("伤亡统计显示行数");
        m_uH = GameLogic.Framework.I_Unity2Dll.RetBattleValueCfgNum("伤亡统计水平间距");
        m_uV = GameLogic.Framework.I_Unity2Dll.RetBattleValueCfgNum("伤亡统计垂直间距");
        int W = 900;
        m_uPreRowNum = W / m_uH + 1;
        m_bDeath = true;
        int col = 0;
        int iV = m_uV * Mathf.CeilToInt(m_uMoveLimit * 0.5f);
        bool bFirst = true;
        float offY = 0f;
        float fScale = 1f;
        string sFrameName = "";
        
        m_lstEnemyDeath = GameLogic.Framework.I_Unity2Dll.RetEnemyDeath();
        m_uDeathCount = m_lstEnemyDeath.Count;
        m_lstAwardEquip = GameLogic.Fb.CSFbItemAward.RetFbAwardEquip();
        // Kills divided by the equip count gives the reveal interval. For example, 20 kills and 4
        // equips means every 5th card.
        m_uDeathAwardNum = m_lstAwardEquip != null ? GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.RetKillEnemyCount() / m_lstAwardEquip.Count : -1;
        
        m_goDeathParent = null;
        GameObject goEnemyDeath = null;
        UISprite sp;
        for (int i = 0; i < m_uDeathCount; i++)
        {
            // col is 0 on the first pass, so this branch also creates the first row before any
            // card is placed.
            if (col % m_uPreRowNum == 0)
            {
                col = 0;
                iV -= m_uV;
                m_goDeathParent = GameLogic.Framework.I_Unity2Dll.CreateGameObject("EmptyObject");
                m_goDeathParent.SetActive(false);
                m_goDeathParent.transform.parent = _goDeathPanel.transform;
                m_goDeathParent.transform.localPosition = new Vector3(0, iV, 0);
                m_goDeathParent.transform.localScale = Vector3.one;
                m_lstGoDeathParent.Add(m_goDeathParent);
            }
            sFrameName = GameLogic.Framework.I_Unity2Dll.RetDeathSprite(m_lstEnemyDeath[i]);
            fScale = GameLogic.Framework.I_Unity2Dll.RetDeathCardScale(m_lstEnemyDeath[i]);
            goEnemyDeath = GameLogic.Framework.I_Unity2Dll.CreateGameObject("DeathEnemy");
            goEnemyDeath.SetActive(false);
            sp = goEnemyDeath.GetComponent<UISprite>();
            sp.spriteName = sFrameName;
            goEnemyDeath.transform.parent = m_goDeathParent.transform;
            if (bFirst)
            {
                bFirst = false;
                // offY is half the first card's drawn height, and it is measured once for all
                // cards.
                offY = (sp.drawingDimensions.w - sp.drawingDimensions.y) / 2;
            }

            // A scaled card shifts by (scale - 1) * offY. For example, scale 1.2 with offY 50
            // moves it 10 units; unscaled cards stay at 0.
            float fOffY = fScale == 1f ? 0f : (fScale - 1) * offY;
            float x = m_uH * col;
            // Cards start at the row's left edge, -450, and step right by m_uH per column.
            goEnemyDeath.transform.localPosition = new Vector3(-W * 0.5f, fOffY, 0) + Vector3.right * x;
            goEnemyDeath.transform.localEulerAngles = DeathEnemyRotation(i);
            goEnemyDeath.transform.localScale = Vector3.one * fScale;
            m_lstGoEnemyDeath.Add(goEnemyDeath);

            col++;
        }

        Invoke("ShowDeathEnemy", 0.5f);
    }

    /// <summary>
    /// Returns a z tilt of 5 to 9 degrees; Random.Range with ints excludes the upper bound. The
    /// sign is random because the parity flip is applied to a freshly random direction.
    /// </summary>
    private Vector3 DeathEnemyRotation(int uIndex)
    {
        Vector3 vecRet = Vector3.zero;
        int iRetDirct = Random.Range(0, 2) == 1 ? 1 : -1;
        int iDirct = uIndex % 2 == 1 ? iRetDirct : -iRetDirct;
        vecRet.z = Random.Range(5, 10) * iDirct;
        return vecRet;
    }

    /// <summary>
    /// At each row start, the next row is turned on. If that would exceed the visible limit, Move
    /// first drops the oldest row. Every m_uDeathAwardNum-th card hands off to ShowAwardEquip;
    /// otherwise the next reveal is scheduled.
    /// </summary>
    void ShowDeathEnemy()
    {
        if (m_lstGoEnemyDeath.Count == 0)
            return;
        if (m_uDeathIndex % m_uPreRowNum == 0)
        {
            m_uParentIndex++;
            if (m_uParentIndex >= m_uMoveLimit)
                Move();
            m_lstGoDeathParent[m_uParentIndex].SetActive(true);
        }
        m_lstGoEnemyDeath[m_uDeathIndex].SetActive(true);
        if (m_uDeathAwardNum > 0 && m_uDeathIndex % m_uDeathAwardNum == m_uDeathAwardNum - 1)
        {
            ShowAwardEquip(m_lstGoEnemyDeath[m_uDeathIndex].transform.localPosition);
        }
        else
        {
            ShowNextDeathEnemy();
        }
    }

    /// <summary>
    /// Places the next equip 10 units right of the card in the current row and hands this window to
    /// its script. Nothing here schedules the next card on this path; the reveal continues when
    /// public ShowNextDeathEnemy is called. If the equips are used up, the reveal simply continues.
    /// </summary>
    void ShowAwardEquip(Vector3 vecPos)
    {
        if (m_uEquipIndex >= m_lstAwardEquip.Count && m_lstAwardEquip.Count > 0)
        {
            ShowNextDeathEnemy();
            return;
        }
        GameObject goAwardEquip = GameLogic.Common.CSPrefabMgr.CreateGameObject("AwardEquip");
        goAwardEquip.transform.parent = m_lstGoDeathParent[m_uParentIndex].transform;
        goAwardEquip.transform.localPosition = vecPos + Vector3.right * 10f ;
        goAwardEquip.transform.localScale = Vector3.one;
        SCR_FbAwardEquip scrFbAwardEquip = goAwardEquip.GetComponent<SCR_FbAwardEquip>();
        scrFbAwardEquip.SetFbAwardEquip(this, m_lstAwardEquip[m_uEquipIndex]);
        m_uEquipIndex++;
    }

    /// <summary>
    /// The delay falls by 0.005 per card: 0.045, 0.04 and so on, reaching the 0.025 floor after
    /// five cards. When the last card is shown, the final state runs instead of another Invoke.
    /// </summary>
    public void ShowNextDeathEnemy()
    {
        m_uDeathIndex++;
        m_fVelocity -= m_fAcceleration;
        m_fVelocity = m_fVelocity <= 0.025f ? 0.025f : m_fVelocity;
        if (m_uDeathIndex == m_uDeathCount)
        {
            DeathFinalState();
            return;
        }
        Invoke("ShowDeathEnemy", m_fVelocity);
    }

    /// <summary>
    /// With limit 3 and newest index 3, row 0 is destroyed and rows from 0 upward rise by m_uV.
    /// Unity's null check on a destroyed object stops a row from being handled twice.
    /// </summary>
    void Move()
    {
        int iMoveIndex = m_uParentIndex - m_uMoveLimit;
        if (!m_lstGoDeathParent[iMoveIndex])
            return ;
        Destroy(m_lstGoDeathParent[iMoveIndex]);
        for (int i = iMoveIndex ; i < m_lstGoDeathParent.Count ; i ++)
        {
            m_vecTempPos = m_lstGoDeathParent[i].transform.localPosition;
            m_lstGoDeathParent[i].transform.localPosition = new Vector3(m_vecTempPos.x, m_vecTempPos.y + m_uV, m_vecTempPos.z);
        }
    }

    /// <summary>
    /// Shows every unrevealed card and row, scrolling with Move exactly as the timed reveal would.
    /// Award equips for skipped cards are not created.
    /// </summary>
    void DeathFinalState()
    {
        m_bDeath = false;
        CancelInvoke("ShowDeathEnemy");
        for (int i = m_uDeathIndex ; i < m_uDeathCount ; i ++)
        {   
            m_lstGoEnemyDeath[i].SetActive(true);
        }

        for(int i = m_uParentIndex + 1 ; i < m_lstGoDeathParent.Count ; i ++)
        {
            m_uParentIndex++;
            if (i >= m_uMoveLimit)
                Move();
            m_lstGoDeathParent[i].SetActive(true);
        }
    }
    //pvp分数 

    public void SetPVPData(int uPVPScoreChange, int uPVPLevel, int uPVPPos, int uPVPScoreBefore)
    {
        // Speed is level difference plus fill difference, applied per second. Before level 3 at
        // 0.2 and after level 3 at 0.7 gives 0.5. Before 3 at 0.8 and after 2 at 0.3 gives 1 - 0.8
        // + 0.3 = 0.5, so a lower level number counts as further along the bar.
        m_uPVPScoreChange = uPVPScoreChange;
        m_uPVPLevel = uPVPLevel;
        m_uPVPPos = uPVPPos;
        m_uPVPScoreBefore = uPVPScoreBefore;
        GameLogic.Scene.BattleScene.PVP.CSPVPMgr.GetExpFillAmount(uPVPScoreBefore + uPVPScoreChange, ref m_uNowPVPExpLevel, ref m_fNowExpFillAmount);
        GameLogic.Scene.BattleScene.PVP.CSPVPMgr.GetExpFillAmount(uPVPScoreBefore, ref m_uPrePVPExpLevel, ref m_fPreExpFillAmount);
        m_fPVPScroeSpeed = m_uPrePVPExpLevel - m_uNowPVPExpLevel - m_fPreExpFillAmount + m_fNowExpFillAmount;
    }

    string GetLevelLineSp(int uPVPLevel)
    {
        switch (uPVPLevel)
        {
            case 1:
                return "青铜级";
            case 2:
                return "白银级";
            case 3:
                return "黄金级";
            case 4:
                return "钻石级";
            default:
                return "";
        }
    }

    /// <summary>
    /// When CSPVPMgr.ms_PVPTime is 0, the bar starts at its old state and animates after 0.5 s. The
    /// repeat interval is Time.deltaTime read once at this call. Otherwise the bar is hidden and
    /// the guide text shown.
    /// </summary>
    void SetPVPOverPanel()
    {
        _PVP.gameObject.SetActive(true);
        if (GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_PVPTime == 0) {
            _PVPExpLevelNum.text = m_uPrePVPExpLevel.ToString();
            _PVPExpLevelBar.fillAmount = m_fPreExpFillAmount;
            InvokeRepeating("InvokeRepeatPVPExp", 0.5f, Time.deltaTime);
            _PVPExpLevelSp.spriteName = GetLevelLineSp(m_uPVPLevel);
        }
        else {
            _PVPExpLevel.SetActive(false);
            _PVPGuideInfo.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The label and bar show the value from before this tick's step, so the display trails the
    /// field by one tick. Reaching the target level and fill stops the repeat and snaps to the
    /// final values.
    /// </summary>
    private void InvokeRepeatPVPExp()
    {
        _PVPExpLevelNum.text = m_uPrePVPExpLevel.ToString();
        _PVPExpLevelBar.fillAmount = m_fPreExpFillAmount;
        m_fPreExpFillAmount += Time.deltaTime * m_fPVPScroeSpeed;
        
        if (m_fPVPScroeSpeed > 0)
        {
            if (m_uPrePVPExpLevel <= m_uNowPVPExpLevel && m_fPreExpFillAmount >= m_fNowExpFillAmount)
            {
                CancelInvoke("InvokeRepeatPVPExp");
                _PVPExpLevelNum.text = m_uNowPVPExpLevel.ToString();
                _PVPExpLevelBar.fillAmount = m_fNowExpFillAmount;
            }

            // Near the top edge, the fill wraps to ms_fDelFillAmount and the level number drops by
            // one. The else branch mirrors this at the bottom edge, raising the level.
            if (_PVPExpLevelBar.fillAmount >= 1 - GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_fDelFillAmount)
            {
                m_uPrePVPExpLevel --;
                m_fPreExpFillAmount = GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_fDelFillAmount;
            }
        }
        else
        {
            if (m_uPrePVPExpLevel >= m_uNowPVPExpLevel && m_fPreExpFillAmount <= m_fNowExpFillAmount)
            {
                CancelInvoke("InvokeRepeatPVPExp");
                _PVPExpLevelNum.text = m_uNowPVPExpLevel.ToString();
                _PVPExpLevelBar.fillAmount = m_fNowExpFillAmount;
            }

            if (_PVPExpLevelBar.fillAmount <= GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_fDelFillAmount)
            {
                m_uPrePVPExpLevel ++;
                m_fPreExpFillAmount = 1 - GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_fDelFillAmount;
            }
        }
    }

    /// <summary>
    /// Random placeholder rank from 1 to 199, formatted to at least two digits.
    /// </summary>
    void InvokeRepeatPVPPos()
    {
        int iRandomPos = Random.Range(1, 200);
        _PVPPos.text = iRandomPos.ToString("00");
    }

    /// <summary>
    /// Stops the random rank and shows the real one.
    /// </summary>
    void InvokePVPPos()
    {
        CancelInvoke("InvokeRepeatPVPPos");
        _PVPPos.text = m_uPVPPos.ToString("00");
    }

    /// <summary>
    /// Both branches compute (fill - 0.5) * width, moving the label to the bar's fill edge measured
    /// from its center. For example, width 400 and fill 0.25 gives -100.
    /// </summary>
    void SetScorePos(UISprite Sp)
    {
        float width = Sp.width;
        Vector3 scorePos = _ScoreBefore.transform.localPosition;
        if (Sp.fillAmount < 0.5f)
            _ScoreBefore.transform.localPosition = new Vector3(-(0.5f - Sp.fillAmount) * width, scorePos.y, scorePos.z);
        else
            _ScoreBefore.transform.localPosition = new Vector3((Sp.fillAmount - 0.5f) * width, scorePos.y, scorePos.z);
    }


    //挖木材 
    public void SetWoodData(int uWoodCount)
    {
        // Stored for SetWoodOverPanel, which shows it as the gained amount.
        m_uWoodCount = uWoodCount;
    }

    /// <summary>
    /// Award state 0 shows a greyed hero card, 1 the hero card and 2 a stone item. For states 0 and
    /// 1, ms_uInt is the number of star sprites turned on, so it must not exceed the star list. For
    /// state 2 it is the item quantity.
    /// </summary>
    void SetWoodOverPanel()
    {
        _WoodNum.text = SCR_BattleDuration.f_instance.m_uWoodNum.ToString() + " / 100";
        _AddNum.text = "X " + m_uWoodCount;
        _Wood.SetActive(true);
        _EXPandGold.SetActive(false);
        _AllHero.SetActive(false);
        if (GameLogic.Scene.CSWoodcutting.ms_uAwardState != 0)
            _WoodAwardShow.SetActive(true);
        if (GameLogic.Scene.CSWoodcutting.ms_uAwardState == 0)
        {
            _WoodAwardShowHui.SetActive(true);
            string sName = GameLogic.Scene.CSWoodcutting.ms_sName;
            GameLogic.Config.CSCardSpriteCfg obj = GameLogic.Config.CSCardSpriteCfg.GetData(sName);
            _HeroSpHui.spriteName = obj.f_sDisabledSprite;
            for (int i = 0; i < GameLogic.Scene.CSWoodcutting.ms_uInt; i++)
            {
                _lstWoodHeroStarHui[i].gameObject.SetActive(true);
            }
            _HeroLabelHui.text = sName;
        }
        if (GameLogic.Scene.CSWoodcutting.ms_uAwardState == 1)
        {
            _WoodHero.SetActive(true);
            string sName = GameLogic.Scene.CSWoodcutting.ms_sName;
            GameLogic.Config.CSCardSpriteCfg obj = GameLogic.Config.CSCardSpriteCfg.GetData(sName);
            _WoodHeroSp.spriteName = obj.f_sNormalSprite;
            for (int i = 0; i < GameLogic.Scene.CSWoodcutting.ms_uInt; i++)
            {
                m_lstWoodHeroStar[i].gameObject.SetActive(true);
            }
            _WoodHeroName.text = sName;
        }
        if (GameLogic.Scene.CSWoodcutting.ms_uAwardState == 2)
        {
            _WoodHeroStone.SetActive(true);
            string sName = GameLogic.Scene.CSWoodcutting.ms_sName;
            GameLogic.Config.CSBaseItemCfg obj = GameLogic.Config.CSBaseItemCfg.GetData(sName);
            _WoodHeroStoneSp.spriteName = obj.f_sColorIconId;
            _WoodHeroStoneName.text = sName + " X " + GameLogic.Scene.CSWoodcutting.ms_uInt;
        }
    }

    /// <summary>
    /// Does nothing when no wood award name is set. Otherwise it opens the hero view for
    /// ms_sHeroName as a single entry tagged "Hero", at ms_uHeroStarLevel.
    /// </summary>
    void ShowHero(GameObject go)
    {
        if (GameLogic.Scene.CSWoodcutting.ms_sName == "")
            return;
        List<string> lstName = new List<string>() { GameLogic.Scene.CSWoodcutting.ms_sHeroName };
        List<Dictionary<string, string>> lstDict = new List<Dictionary<string, string>>();
        for (int i = 0; i < lstName.Count; i++)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict[lstName[i]] = "Hero";
            lstDict.Add(dict);
        }
        GameLogic.Item.Hero.CSShowHero.f_instance.ShowHero(lstDict, 1, false, false, GameLogic.Scene.CSWoodcutting.ms_uHeroStarLevel, Vector3.zero, true);
    }

    //掠夺资源 
    public void SetSnatchData(string sSnatchType)
    {
        // Stored for SnatchOverPanel, which looks up its position in the configured order.
        m_sSnatchType = sSnatchType;
    }

    /// <summary>
    /// Only the first three entries of the comma-separated config list are compared, so the list
    /// needs at least three. The matching position (i + 1) goes into the result text, and no match
    /// leaves the label unchanged.
    /// </summary>
    void SnatchOverPanel()
    {
        _goSnatchPanel.SetActive(true);
        string sLvValue = GameLogic.Config.CSActivitiesStrValueCfg.GetData("可掠夺资源顺序").f_sValue;
        string[] arrLv = sLvValue.Split(',');
        for (int i = 0; i < 3; i++)
        {
            if (m_sSnatchType == arrLv[i])
            {
                string sResultName = m_bGameWin ? "成功" : "未能成功";
                _goSnatchNoAward.GetComponent<UILabel>().text = sResultName + "摧毁对方防守" + (i + 1).ToString() + "阵容";
                return;
            }
        }
    }

    //结束 
    void GameOverExit(GameObject go)
    {
        // Plays the click sound, then starts the star fly-out, which ends in RetScene.
        GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
        DoStarFlyToShop();
    }
    /// <summary>
    /// Each earned star's anim copy is reset to zero rotation and tweened from its slot to (500,
    /// 260). The offset is the target minus the slot's local position. RetScene is invoked after
    /// the same duration; with no stars it runs at once.
    /// </summary>
    void DoStarFlyToShop()
    {
        Vector3 shopPos = new Vector3(500, 260, 0);
        if (m_uOwnStarCount > 0)
        {
            if (!m_bLostFirstStar)
            {
                _goStarWin.transform.eulerAngles = Vector3.zero;
                TweenPosition tp = _goStarWinAni.GetComponent<TweenPosition>();
                tp.@from = Vector3.zero;
                tp.to = shopPos - _goStarWin.transform.localPosition;
                tp.duration = m_fMoveTime;
                tp.ResetToBeginning();
                _goStarWinAni.SetActive(true);
                tp.PlayForward();
            }
            if (!m_bLostTimeStar)
            {
                _goStarTime.transform.eulerAngles = Vector3.zero;
                TweenPosition tp = _goStarTimeAni.GetComponent<TweenPosition>();
                tp.@from = Vector3.zero;
                tp.to = shopPos - _goStarTime.transform.localPosition;
                tp.duration = m_fMoveTime;
                tp.ResetToBeginning();
                _goStarTimeAni.SetActive(true);
                tp.PlayForward();
            }
            if (!m_bLostHpStar)
            {
                _goStarHp.transform.eulerAngles = Vector3.zero;
                TweenPosition tp = _goStarHpAni.GetComponent<TweenPosition>();
                tp.@from = Vector3.zero;
                tp.to = shopPos - _goStarHp.transform.localPosition;
                tp.duration = m_fMoveTime;
                tp.ResetToBeginning();
                _goStarHpAni.SetActive(true);
                tp.PlayForward();
            }
            Invoke("RetScene", m_fMoveTime);
            return;
        }
        RetScene();
    }
    
    /// <summary>
    /// Destroy takes effect at the end of the frame, so the rest of this method still runs. The
    /// second marker contains the third as a substring, so it must be tested first or those fields
    /// would take the third branch.
    /// </summary>
    void RetScene()
    {
        Destroy(this.gameObject);
        GameLogic.InitData.CSAutoFightData.SaveAutoFightData();
        string sCurFieldId = GameLogic.Scene.CSSceneMgr.f_sCurFieldId;
        if (sCurFieldId.Contains("普通"))
        {
            GameLogic.Framework.I_Unity2Dll.RetSelectLevelScene("主线普通");
        }
        else if (sCurFieldId.Contains("竞技精英"))
        {
            GameLogic.Framework.I_Unity2Dll.RetSelectLevelScene("主线精英");
        }
        else if (sCurFieldId.Contains("精英"))
        {
            GameLogic.Framework.I_Unity2Dll.RetSelectLevelScene("精英");
        }
        else if (sCurFieldId.Contains("Woodcutting")) {
            if (GameLogic.Scene.CSWoodcutting.ms_bFromMainline)
            {
                GameLogic.Framework.I_Unity2Dll.RetMainLineScene();
            }
            else
            {
                GameLogic.Framework.I_Unity2Dll.RetSelectLevelScene("主线普通");
            }
        }
        else
        {
            // Every field not matched above resets the snatch data and returns to the main line. A
            // pvp id also flags the PVP panel to open, and a field type matching the config value
            // stores its activity type.
            GameLogic.Snatch.CSSnatch.ResetSnatchData();
            GameLogic.Framework.I_Unity2Dll.RetMainLineScene();
            if (sCurFieldId.Contains("pvp"))
            {
                SCR_PVPBtn.f_bNeedOpenPVPPanel = true;
            }
            if (GameLogic.Config.CSBattlefieldSceneCfg.GetData(sCurFieldId).f_sFieldType == "玩法")
            {
                SCR_ActivityMgr.ms_sActivityType = GameLogic.Config.CSActivitiesInfoPanelCfg.GetData(sCurFieldId).f_sActivityType;
            }
        }
        // If a "Main" object exists, its HP bar manager is reset before the next scene is used.
        GameObject goMain = GameObject.Find("Main");
        if (goMain != null)
        {
            SCR_HpBarMgr scrHpMgr = goMain.GetComponent<SCR_HpBarMgr>();
            scrHpMgr.Reset();
        } 
    }

    /// <summary>
    /// Stops the random rank repeat so it does not keep firing on this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        CancelInvoke("InvokeRepeatPVPPos");
    }
}
