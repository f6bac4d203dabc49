/*
 * Runs the in-battle clock. When the battle-start event fires, it picks a duration from the
 * current field id and then calls TimerStart once a second through a repeating Invoke, which
 * updates a mm:ss label and a fill bar. The same tick drives the half-time rest: a five-second
 * prompt, then a paused clock, fort repair and mana recovery until CloseRest restarts it. It also
 * drives the lost time star and the time-out endings, which close through TimeGameOver and the
 * award window. Warning icons for soldier refresh stages are laid along the bar and revealed later
 * by other callers. Other scripts reach this object through the static f_instance, and resume the
 * clock with StartTimeRepeat, CloseRest or StopPVPRest after OnDie has cancelled it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Config.ExposeToUnity;
using GameLogic;
using GameLogic.Common;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.OneVSSeven;
using GameLogic.Scene;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.Framework;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.BattleScene.Activities;
using GameLogic.Scene.BattleScene.TaskGoal;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Fb;

public class SCR_BattleDuration : MonoBehaviour
{
    public UILabel _PVPTip;
    public UILabel _EnemyCount;
    public UILabel _Woodcutting;

    public UILabel _HeroFetterEffectLabel = null;
    public UILabel _HeroFetterEffectLabelNext = null;
    public GameObject _goHeroFetterBg = null;

    public UISprite _TimeSp;
    public GameObject _CloseRestBtn;

    /// <summary>
    /// Static, so it keeps its value between battles; Start zeroes it only when the field id
    /// contains "FightGoldHill".
    /// </summary>
    public static int m_fAmountGold = 0;

    /// <summary>
    /// Set by the first instance that runs Start; any later instance logs an error and leaves this
    /// pointing at the first.
    /// </summary>
    private static SCR_BattleDuration ms_instance = null;
    /// <summary>
    /// Warning icons keyed by refresh time; ShowWarnImg removes an entry once it has warned, so
    /// each time warns at most once.
    /// </summary>
    private Dictionary<float, GameObject> m_dictWarnImg = null;
    /// <summary>
    /// Cross markers keyed by the same refresh times; they are created hidden.
    /// </summary>
    private Dictionary<float, GameObject> m_dicWarnCross = null;
    /// <summary>
    /// The same cross markers keyed by 1-based stage number, which ShowCurStage uses to find a
    /// stage's position.
    /// </summary>
    private Dictionary<int, GameObject> m_dicWarnNum = null;
    /// <summary>
    /// Sprite name of each stage, keyed by the same 1-based number as m_dicWarnNum.
    /// </summary>
    private Dictionary<int, string> m_dicWarnCurImg = null;

    private UILabel            m_uiLabel;
    private TweenScale         m_tweenScale;
    private SCR_RestTime       m_scrRestTime;
    /// <summary>
    /// Height of the reward card's BoxCollider, measured in CreatRewardItems; the Woodcutting
    /// branch of SetTimeType lowers the card by half of it.
    /// </summary>
    private float              m_fAwardHeroHeight = 0f;
    private int                m_fCountDex = 0;

    /// <summary>
    /// Battle seconds left. ActivitiesCheck ends the round when it reaches exactly 0, and the
    /// half-time and lost-star checks compare against it.
    /// </summary>
    private int                m_uTimer;
    /// <summary>
    /// Ticks together with m_uTimer, but SetTimeType seeds it only for OneVSSeven fields.
    /// </summary>
    public int m_uRemainingtime {get;set;}

    /// <summary>
    /// Seconds shown on the label and bar. Where SetTimeType leaves it at its Awake value, it
    /// starts at the lost-star time rather than the battle time, so the display reaches 00:00 on
    /// the same tick the time star is lost.
    /// </summary>
    private int                m_uShowTime;
    private int                m_uAddSoldierTime; // 限时杀敌出兵间隔时间
    /// <summary>
    /// Denominator of the bar fill in TimerStart and of the icon scale in InitWarnImg.
    /// </summary>
    private int                m_uLoseStarTime;
    private int                m_uBattleTime;
    private int                m_uAddSpeed;
    public Transform            _PlayerMp;

    // 是否已经开始
    private bool                m_bIsStart;
    // 是否属于加时
    private bool                m_bAddTime;

    /// <summary>
    /// True only when the field id equals "RestTime" exactly; it enables the half-time rest in
    /// TimerStart and the fixed battle time in SetTimeType.
    /// </summary>
    private bool m_bCanSetRest = false;

    /// <summary>
    /// Set when the timer passes the lost-star moment in ActivitiesCheck; nothing in this class
    /// clears it after Awake.
    /// </summary>
    private bool m_bLostTime = false;
    public bool f_bLostTime
    {
        get
        {
            return m_bLostTime;
        }
    }

    private string m_sFieldType;
    private string m_sHeroName;

    public static SCR_BattleDuration f_instance
    {
        get{ return ms_instance;}
    }
    public Dictionary<int, GameObject> f_dicWarnNum
    {
        get
        {
            return m_dicWarnNum;
        }
    }
    public Dictionary<float, GameObject> f_dicWarnCross
    {
        get
        {
            return m_dicWarnCross;
        }
    }

    public Dictionary<float, GameObject> f_dictWarnImg
    {
        get
        {
            return m_dictWarnImg;
        }
    }

    public string f_sHeroName
    {
        get
        {
            return m_sHeroName;
        }
    }

    public int f_fCountDex
    {
        get
        {
            return m_fCountDex;
        }
        set
        {
            m_fCountDex = value;
        }
    }

    public int UTimer
    {
        get
        {
            return m_uTimer;
        }
        set
        {
            m_uTimer = value;
        }
    }


    void Awake()
    {
        m_fCountDex = 0;
        m_bLostTime = false;
        // Paired with UnRegisterGuide in OnDestroy.
        SCR_GuideMgr.RegisterGuide("中场休息", DoGuideRestTime);
        // The lost-star and battle times come from config; SetTimeType may replace them per field.
        m_uLoseStarTime = CSBattleValueCfg.GetData("时间星丢失时间").f_uNum;
        m_uShowTime = m_uLoseStarTime;
        m_uBattleTime = CSBattleValueCfg.GetData("战斗时间").f_uNum;
        m_uAddSpeed = CSBattleValueCfg.GetData("中场休息增加速度").f_uNum;
    }

    /// <summary>
    /// Guide callback: sets the time scale to 0 before opening the guide window, so the battle
    /// stays frozen until something else restores the scale.
    /// </summary>
    private void DoGuideRestTime(string sGuideName)
    {
        SCR_GameMain.SetTimeScale(0.0f);
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    
    // Use this for initialization
    void Start()
    {
        // Only the first instance becomes f_instance; later ones keep running but cannot be
        // reached through it.
        if (ms_instance == null)
        {
            ms_instance = this;
        }
        else
        {
            Debug.LogError("已拥有此实例");
        }
        // Both handlers are removed in OnDestroy; OnDie cancels the tick whenever the die event
        // fires.
        SCR_Dll2Unity.OnBattleStartEvent += StartCountdown;
        SCR_Dll2Unity.OnDieEvent += OnDie;

        m_uiLabel         = GetComponent<UILabel>();
        m_tweenScale      = GetComponent<TweenScale>();
        // The label's scale tween is switched off here and is not enabled anywhere in this class.
        m_tweenScale.enabled = false;
        m_sFieldType = CSSceneMgr.f_sCurFieldId;
        SetHeroFetterEffectState();

        m_uAddSoldierTime = CSActivitiesValueCfg.GetData("限时杀敌出兵间隔").f_uNum;

        // An exact match, unlike the Contains checks used for every other field type.
        if (m_sFieldType == "RestTime")
        {
            m_bCanSetRest = true;
        }

        if (m_sFieldType.Contains("FightGoldHill"))
        {
            m_fAmountGold = 0;
        }
    }

    public void SetEnemyCount(int uEnemyCount)
    {
        _EnemyCount.text = uEnemyCount.ToString();
    }

    /// <summary>
    /// Handler for the battle-start event. SetTimeType runs on every event, so a repeated event
    /// reloads the durations. The m_bIsStart guard starts the repeating tick only once, so this
    /// path never schedules it twice.
    /// </summary>
    void StartCountdown()
    {
        SetTimeType();

        if (!m_bIsStart)
        {
            m_bIsStart = true;
            string sCurFieldID = CSSceneMgr.f_sCurFieldId;
            InvokeRepeating("TimerStart", 1.0f, 1.0f);

            InitWarnImg();
            _TimeSp.transform.parent.gameObject.SetActive(true);
            // Shows the start value at once; the first tick comes one second later.
            m_uiLabel.text = GetTime(m_uShowTime);

            if (CSTaskGoalStar.f_instance != null)
            {
                CSTaskGoalStar.f_instance.RetTimeCount(m_uTimer);
            }
        }
    }

    /// <summary>
    /// Fills the bond label only in PVP refresh style with a positive HP bonus; for example, a
    /// bonus of 0.5 reads "+50%". The background follows the same style flag.
    /// </summary>
    private void SetHeroFetterEffectState()
    {
        float fAddHp = CSHeroFetterProperty.GetHeroFetterExtraHpToSelectFight();
        string label = "";
        if (fAddHp > 0f)
        {
            label = "羁绊：上阵兵种血量+" + fAddHp * 100f + "%";
        }

        if (CSSceneMgr.f_bPVPRefreshStyle == false)
        {
            label = "";
        }

        //显示UI
        _HeroFetterEffectLabel.text = label;
        _HeroFetterEffectLabelNext.text = "";

        _goHeroFetterBg.SetActive(CSSceneMgr.f_bPVPRefreshStyle);
    }

    /// <summary>
    /// InvokeRepeating does not replace an existing schedule, so call this only after OnDie has
    /// cancelled the tick; otherwise TimerStart runs twice a second.
    /// </summary>
    public void StartTimeRepeat()
    {
        InvokeRepeating("TimerStart", 1.0f, 1.0f);
    }

    // 设置战斗的时间类型
    private void SetTimeType()
    {
        // Picks durations by field id. The checks run in order and the first match wins, so the
        // threeMinutes, RestTime, FightGoldHill, NewGamingType and houseTest branches return
        // before the PVP/PVE chain. Branches that set m_uLoseStarTime equal to m_uTimer make the
        // bar start full and empty at time-out.
        m_bAddTime = false;
        // 3分钟PK
        if (m_sFieldType.Contains("threeMinutes"))
        {
            m_uTimer = CSActivitiesValueCfg.GetData("threeMinutes").f_uNum;
            m_uShowTime = m_uTimer;
            m_uLoseStarTime = m_uTimer;
            return;
        }

        // Keeps m_uShowTime and m_uLoseStarTime at their config values, so the bar tracks the
        // lost-star window.
        if (m_bCanSetRest)
        {
            m_uTimer = m_uBattleTime;
            return;
        }

        // 金币山
        if (m_sFieldType.Contains("FightGoldHill"))
        {
            m_uTimer = CSActivitiesValueCfg.GetData("FightGoldHill").f_uNum;
            m_uShowTime = m_uTimer;
            m_uLoseStarTime = m_uTimer;
            return;
        }

        // 四英雄战
        if (m_sFieldType.Contains("NewGamingType"))
        {
            m_uTimer = CSActivitiesValueCfg.GetData("NewGamingType").f_uNum;
            m_uShowTime = m_uTimer;
            m_uLoseStarTime = m_uTimer;
            return;
        }
        
        // 测试
        if (m_sFieldType.Contains("houseTest"))
        {
            m_uTimer = 180;
            m_uShowTime = m_uTimer;
            return;
        }

        // PVP
        if (m_sFieldType.Contains("pvp"))
        {
            // PVP leaves m_uShowTime at the lost-star time from Awake; the tip shows only for a
            // PVP experience level of 2 or lower.
            m_uTimer = (int)CSPVPValueCfg.GetData("战斗时间").f_fPVPValue;
            if (CSPVPMgr.ms_uPVPExpLevel <= 2)
            {
                _PVPTip.gameObject.SetActive(true);
            }
        }
        // PVE
        else if (m_sFieldType.Contains("普通") || m_sFieldType.Contains("竞技精英"))
        {
            m_uTimer = m_uBattleTime;
        }
        else if(m_sFieldType.Contains("Woodcutting"))
        {
            m_uTimer = CSBattleValueCfg.GetData("伐木时间").f_uNum;
            m_uShowTime = m_uTimer;
            m_uLoseStarTime = m_uTimer;
            _Woodcutting.gameObject.SetActive(true);
            CreatRewardItems();

            // Places the reward card at the wood label's x and at this object's y minus half the
            // card height, using the height CreatRewardItems has just measured.
            Vector3 tempPos = _Woodcutting.gameObject.transform.localPosition;
            tempPos.y = this.gameObject.transform.localPosition.y - m_fAwardHeroHeight / 2f;

            m_goShowWoodAwardHero.transform.localPosition = tempPos;
            m_goShowWoodAwardHero.SetActive(true);
        }
        else if (m_sFieldType.Contains("OneVSSeven"))
        {
            m_uTimer = CSBattleValueCfg.GetData("1vs7时间").f_uNum;
            m_uShowTime = m_uTimer;
            m_uRemainingtime = m_uTimer;
        }
        else
        {
            // Any field that matches nothing gets 180 seconds, with the display values unchanged.
            m_uTimer = 180;
        }
    }

    private GameObject m_goShowWoodAwardHero = null;

    /// <summary>
    /// Builds the hidden reward card for the Woodcutting round. It is parented under the object
    /// tagged PVP, falling back to UIRoot. It shows the hero rewarded at the next wood level, with
    /// that hero's death sprite, stage 1 quality, level 1 and the configured star grade.
    /// </summary>
    private void CreatRewardItems()
    {
        GameObject cardGo = CSPrefabMgr.CreateGameObject("HeroPicture");
        GameObject root = GameObject.FindGameObjectWithTag("PVP");
        if (root == null)
        {
            root = GameObject.FindGameObjectWithTag("UIRoot");
        }
        cardGo.transform.parent = root.transform;
        cardGo.transform.localPosition = new Vector3(620f, 240f, 0f);
        cardGo.transform.localScale = Vector3.one * 1.2f;
        // The card prefab needs a BoxCollider; its height sets m_fAwardHeroHeight.
        Vector3 size = cardGo.GetComponent<BoxCollider>().size;
        m_fAwardHeroHeight = size.y;
        SCR_HeroPicture scrProgressHeroPic = cardGo.GetComponent<SCR_HeroPicture>();

        int nextWoodLevel = CSWoodcutting.ms_uWoodLevel + 1;
        string heroName = CSWoodLevelAwardHeroCfg.GetData(nextWoodLevel).f_sHeroName;
        // Exposed as f_sHeroName for other scripts.
        m_sHeroName = heroName;

        // 死亡贴图
        CSHeroData heroData = CSHeroData.GetHeroData(heroName);
        CSCardSpriteCfg config = null;

        config = CSCardSpriteCfg.GetData(heroName);
        string deathSprite = config.f_sDeathSprite;
        string quality = CSStageCfg.GetData(1).f_sOutBattleQuality;
        byte level = 1;
        byte grade = (byte)CSWoodLevelAwardHeroCfg.GetData(nextWoodLevel).f_uHeroStar;
        float clickRadius = 0.8f;
        scrProgressHeroPic.InitHeroPicture(deathSprite, quality, level, grade, clickRadius);

        m_goShowWoodAwardHero = cardGo;
        // Stays hidden until SetTimeType positions it.
        cardGo.SetActive(false);
    }

    // 正常倒计战斗时间，点击关闭休息
    public void CloseRest()
    {
        //PVE战斗时间恢复
        ResetRestState();
        // Restarts the tick that stopped when the rest began; see StartTimeRepeat about calling
        // this while the tick is running.
        InvokeRepeating("TimerStart", 1.0f, 1.0f);


        //三头龙
        if (m_sFieldType.Contains("FightThreeHeadsDragon"))
        {
            // In the three-headed dragon field, ending the rest spawns the next wave.
            int nextWaveIndex = CSFightThreeDragon._instace.waveCount + 1;
            CSFightThreeDragon._instace.CreateWaveSoldiers(nextWaveIndex);
        }

        if (CSTaskGoalStar.f_instance != null)
        {
            // Hands the current seconds to the task-goal star tracker, as every tick does.
            CSTaskGoalStar.f_instance.RetTimeCount(m_uTimer);
        }
    }

    public void ResetRestState()
    {
        // Undoes the rest state: it clears fort repair, the rest flags and the rest sprite, hides
        // the close button, and restores arm buttons, cooldowns and skills. It does not restart
        // the tick.
        RemoveFortRepair();
        CSBattleMgr.f_instance.f_bCanRestMove = false;
        CSBattleMgr.f_instance.f_bIsRestTime = false;
        CSBattleMgr.f_instance.SetRest(false, true, true);
        CSBattleMgr.f_instance.SetRestSp(false);
        _CloseRestBtn.SetActive(false);
        SCR_ArmsBtnMgr.InstancePlayer.ResetAllArmBtnBuildCount();
        SCR_ArmsBtnCDMgr._PlayerInstance.RestSetArmCD(false);
        SCR_ArmsBtnMgr.InstancePlayer.SetRestTipActive(false);
        SCR_SkillBtnMgr.ms_Instance.SetActiveTrue();
    }

    /// <summary>
    /// Called once a second by InvokeRepeating. It moves the counters, refreshes the label and bar,
    /// handles half-time for RestTime fields, then checks for time-out and the lost star.
    /// </summary>
    public void TimerStart()
    {
        // SetTimeType clears m_bAddTime, so the counters count down unless the flag is set.
        if (!m_bAddTime)
        {
            m_uTimer--;
            m_uShowTime--;
            m_uRemainingtime -= 1;
        }
        else
        {
            m_uTimer++;
            m_uShowTime++;
            m_uRemainingtime += 1;
        }

        string time = GetTime(m_uShowTime);

        m_uiLabel.text = time;

        // The fill covers the lost-star seconds; for example, 120 left of 240 gives 0.5.
        _TimeSp.fillAmount = (float)m_uShowTime / (float)m_uLoseStarTime;

        // Seconds until half-time. With a 300-second battle, the prompt appears at m_uTimer 155
        // (slot 5) and the rest starts at 150 (slot 0). Integer division rounds an odd battle time
        // down.
        int sliderSlot = (m_uTimer - m_uBattleTime / 2);


        // 中场休息
        bool bIsRest = m_bCanSetRest && 
                     sliderSlot <= 5 && sliderSlot >= 0;
        if (bIsRest)
        {
            // Slot 5 creates the rest countdown prefab that slots 4 to 1 then update.
            if (m_uTimer - m_uBattleTime / 2 == 5)
            {
                GameObject obj = CSPrefabMgr.CreateGameObject("Rest");
                m_scrRestTime = obj.GetComponent<SCR_RestTime>();
            }

            // Slot 0 enters the rest. Rest flags, arm cooldowns and skills switch to rest mode,
            // the close button appears, the countdown prefab is destroyed, the tick is cancelled,
            // and fort repair starts one second later.
            if (sliderSlot == 0)
            {
                I_Unity2Dll.ResetClientDataInfo("已完成指引");
                SCR_GuideMgr.TriggerEvent("中场触发休息");
                CSBattleMgr.f_instance.SetRest(true, false, true);
                CSBattleMgr.f_instance.f_bIsRestTime = true;
                CSBattleMgr.f_instance.f_bCanRestMove = true;
                SCR_ArmsBtnMgr.InstancePlayer.ResetAllArmBtnBuildCount();
                SCR_ArmsBtnCDMgr._PlayerInstance.RestSetArmCD(true);
                SCR_ArmsBtnMgr.InstancePlayer.SetRestTipActive(true);
                SCR_SkillBtnMgr.ms_Instance.SetActiveFalse();
                _CloseRestBtn.SetActive(true);
                // Relies on the prefab created at slot 5.
                Destroy(m_scrRestTime.gameObject);
                m_scrRestTime = null;
                OnDie();
                Invoke("PlayFortRepair", 1f);
            }
            // The field is null after slot 0, so the countdown text is written only for slots 5 to
            // 1.
            if (m_scrRestTime != null)
            {
                m_scrRestTime._RestTime.text = sliderSlot.ToString();
            }
        }

        // Runs after the counters move, so the value checked here is the one just shown.
        ActivitiesCheck();

        if (CSTaskGoalStar.f_instance != null)
        {
            CSTaskGoalStar.f_instance.RetTimeCount(m_uTimer);
        }
    }

    /// <summary>
    /// 关卡时间到了
    /// </summary>
    public void TimeGameOver(bool bIsWin)
    {
        // Ends the round on time-out or win. The AI and the tick stop and the game-over flag is
        // set first. A Woodcutting or PVP refresh-style win with soldiers on the floor makes each
        // character celebrate and delays the award window by two seconds. Every other case shows
        // the window at once, with background music stopped outside those two modes.
        CSBattleMgr.f_instance.GameOverStopSoliderAI();
        OnDie();
        CSBattleMgr.f_instance.f_bGameOver = true;

        if (CSSceneMgr.f_sCurFieldId.Contains("Woodcutting") || CSSceneMgr.f_bPVPRefreshStyle)
        {
            m_bIsGameWin = bIsWin;
            List<CSBaseSufferer> allSolider = CSBattleMgr.f_instance.f_playerTeam.f_lstFloorMembers;
            if (allSolider.Count > 0 && m_bIsGameWin)
            {
                // Walks backwards so RemoveAt does not shift an unvisited item into index i.
                for (int i = allSolider.Count - 1; i >= 0; --i)
                {
                    CSCharacter character = allSolider[i] as CSCharacter;
                    if (character != null)
                    {
                        character.DoActionState(EActionState.eAs_Celebrate);
                        allSolider.RemoveAt(i);
                        character.f_bIsGameOver = true;
                    }
                }
                
                // The result is kept in m_bIsGameWin because Invoke cannot pass arguments.
                Invoke("PVPTimeGameOver", 2f);
            }
            else
            {
                ShowAwardWnd(bIsWin);
            }
        }
        else
        {
            SCR_PlayBGMusic.StopBGMusic();
            ShowAwardWnd(bIsWin);
        }
    }

    private bool m_bIsGameWin = false;
    private void PVPTimeGameOver()
    {
        ShowAwardWnd(m_bIsGameWin);
    }

    private void ShowAwardWnd(bool bIsWin)
    {
        // Uses the task-goal star result if that object exists, otherwise the plain stage award.
        if (SCR_TaskGoalStar.f_instance)
        {
            SCR_TaskGoalStar.f_instance.GameOverAccount(bIsWin);
        }
        else
        {
            CSFbItemAward.FbWinAward(bIsWin);
        }
    }

    // 关卡时间到了检测
    private void ActivitiesCheck()
    {
        // 计时时间到了
        if (m_uTimer == 0)
        {
            // 3分钟pk
            if (m_sFieldType.Contains("threeMinutes"))
            {
                // On time-out these checks run in order: threeMinutes and FightGoldHill lose, and
                // Woodcutting wins.
                TimeGameOver(false);
                return;
            }

            // 金币山
            if (m_sFieldType.Contains("FightGoldHill"))
            {
                TimeGameOver(false);
                return;
            }

            // 伐木
            if (m_sFieldType.Contains("Woodcutting"))
            {
                TimeGameOver(true);
                return;
            }

            // Any other field destroys the player's fort to end the round, unless the game is
            // already over.
            if (!CSBattleMgr.f_instance.f_bGameOver)
            {
                OnDie();
                CSBattleMgr.f_instance.f_playerTeam.f_fort
                    .Death(Vector3.zero, Vector3.zero, true, true, false, null);
            }
        }
        // 时间星丢失
        else if (m_uTimer == m_uBattleTime - m_uLoseStarTime)
        {
            // Lost-star moment; for example, a 300-second battle with a 240-second lost-star time
            // fires at m_uTimer 60. Only normal and elite fields show the star crack, but the flag
            // is set for every field.
            if (m_sFieldType.Contains("普通") || m_sFieldType.Contains("竞技精英"))
            {
                CSStarCrack.StarCrack(I_StaticTextCfg.GetStaticText(10015));
            }
            m_bLostTime = true;
        }
    }

    /// <summary>
    /// First step after the rest starts. Both forts repair (null forts are skipped), then after the
    /// configured delay AddMp restores mana and readies rest soldiers for removal.
    /// </summary>
    private void PlayFortRepair()
    {
        CSFort fortPlayer = CSBattleMgr.f_instance.f_playerTeam.f_fort;
        if (fortPlayer != null)
        {
            fortPlayer.PlayFortRepair();
        }

        CSFort fortEnemy = CSBattleMgr.f_instance.f_enemyTeam.f_fort;
        if (fortEnemy != null)
        {
            fortEnemy.PlayFortRepair();
        }

        float delay = CSBattleValueCfg.GetData("中场休息修理时间").f_fNum;
        Invoke("AddMp", delay);
    }

    private void AddMp()
    {
        RestRecoverMP();
        ReadyRemoveRestSoldier();
    }

    private void RestRecoverMP()
    {
        // Mana recovered is the base rest gain plus its modifier.
        int speed = CSBattleMgr.f_instance.f_uRestAddMp + CSBattleMgr.f_instance.f_uRestAddMpChange;
        CSBattleMgr.f_instance.RecoverMP(speed);
    }

    private void ReadyRemoveRestSoldier()
    {
        CSFort fortPlayer = CSBattleMgr.f_instance.f_playerTeam.f_fort;
        if (fortPlayer != null)
        {
            fortPlayer.ReadyRemoveRestSoldier();
        }

        CSFort fortEnemy = CSBattleMgr.f_instance.f_enemyTeam.f_fort;
        if (fortEnemy != null)
        {
            fortEnemy.ReadyRemoveRestSoldier();
        }
    }

    private void RemoveFortRepair()
    {
        CSFort fortPlayer = CSBattleMgr.f_instance.f_playerTeam.f_fort;
        if (fortPlayer != null)
        {
            fortPlayer.RemoveFortRepair();
        }

        CSFort fortEnemy = CSBattleMgr.f_instance.f_enemyTeam.f_fort;
        if (fortEnemy != null)
        {
            fortEnemy.RemoveFortRepair();
        }
    }

    /// <summary>
    /// Formats seconds as mm:ss; for example, 125 gives "02:05". Zero or negative gives "00:00",
    /// and 6000 or more gives three minute digits.
    /// </summary>
    private string GetTime(int allsScond)
    {
        string   time = "";

        if (allsScond <= 0)
        {
            return "00:00";
        }

        int minute = allsScond / 60;
        int second = allsScond % 60;

        if (minute < 10)
        {
            time = time + "0" + minute + ":";
        }
        else
        {
            time = time + minute + ":";
        }

        if (second < 10)
        {
            time = time + "0" + second;
        }
        else
        {
            time = time + second;
        }

        return time;
    }

    /// <summary>
    /// 触发中场休息 
    /// </summary>
    public void TriggerHalfTime()
    {
        // Enters the rest like the half-time tick does, but leaves the close button hidden and
        // schedules no fort repair.
        CSBattleMgr.f_instance.SetRest(true, false, true);
        CSBattleMgr.f_instance.f_bIsRestTime = true;
        CSBattleMgr.f_instance.f_bCanRestMove = true;
        SCR_ArmsBtnMgr.InstancePlayer.ResetAllArmBtnBuildCount();
        SCR_ArmsBtnCDMgr._PlayerInstance.RestSetArmCD(true);
        SCR_ArmsBtnMgr.InstancePlayer.SetRestTipActive(true);
        SCR_SkillBtnMgr.ms_Instance.SetActiveFalse();
        _CloseRestBtn.SetActive(false);
        OnDie();
    }

    private GameObject m_showSecondLabel;
    private int m_uNextWaveSecond;

    /// <summary>
    /// 波次切换前的倒计时
    /// </summary>
    public void StartShowSecondForNextWave()
    {
        // Counts 10 down to 1 once a second; CloseRest fires after the same ten seconds to end the
        // rest and restart the clock.
        m_uNextWaveSecond = 10;
        m_showSecondLabel = CSPrefabMgr.CreateGameObject("NextWaveTip");
        ShowSecondForNextWave();
        Invoke("CloseRest", 10);
    }

    private void ShowSecondForNextWave()
    {
        // The label must be on the first child of the prefab's first child.
        m_showSecondLabel.transform.GetChild(0).transform.GetChild(0).GetComponent<UILabel>().text = m_uNextWaveSecond.ToString();
        m_uNextWaveSecond--;
        if (m_uNextWaveSecond > 0)
        {
            Invoke("ShowSecondForNextWave", 1f);
        }
        else
        {
            // The last call shows 1, so the label disappears about a second later, in step with
            // CloseRest.
            GameObject.Destroy(m_showSecondLabel, 1f);
        }
    }

    /// <summary>
    /// 切换阶段的预警图标初始化
    /// </summary>
    private void InitWarnImg()
    {
        // Lays one warning icon and one hidden cross per configured refresh time along the
        // 564-unit bar. A time t maps to an x offset of (L/2 − t) × 564 / L, where L is the
        // lost-star seconds. For example, with L 240, t 60 gives +141 and t 180 gives −141, so
        // icons are centred on _TimeSp's origin. With no config nothing is created and the
        // dictionaries stay null.
        string refreshType = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_sRefreshSoldierType;
        Dictionary<float, string>dic = CSMatchMpRefreshSoliderCfg.GetSoliderWarnImg(refreshType);
        float barLength = 564f;
        float now2TimeScale = barLength / m_uLoseStarTime;
        if (dic != null)
        {
            m_dictWarnImg = new Dictionary<float, GameObject>();
            m_dicWarnCross = new Dictionary<float, GameObject>();
            m_dicWarnNum = new Dictionary<int, GameObject>();
            m_dicWarnCurImg = new Dictionary<int, string>();
            int countDex = 0;
            foreach (KeyValuePair<float, string> kvp in dic)
            {
                float time = kvp.Key;
                string arm = kvp.Value;
                float position = time - m_uLoseStarTime / 2f;
                float finialPosition = 0;
                if (position > 0)
                {
                    //向左移
                    position = -position;
                }
                else
                {
                    //向右移
                    position = m_uLoseStarTime / 2f - time;
                }
                
                finialPosition = (position * now2TimeScale);

                GameObject goImg = CSPrefabMgr.CreateGameObject("RefreshArmWarn");
                UISprite spWarnImg = goImg.GetComponentInChildren<UISprite>();
                spWarnImg.spriteName = arm;
                goImg.transform.parent = _TimeSp.gameObject.transform;
                goImg.transform.localPosition = Vector3.zero + Vector3.right * finialPosition;
                goImg.transform.localScale = Vector3.one;
                m_dictWarnImg[time] = goImg;

                //存放当前阶段的数量，预警后当前阶段恢复为默认
                countDex++;
                // Stage numbers start at 1 and follow the order in which the config dictionary
                // enumerates.
                m_dicWarnCurImg[countDex] = arm;

                GameObject goWrown = CSPrefabMgr.CreateGameObject("RefreshArmCross");
                goWrown.transform.parent = _TimeSp.gameObject.transform;
                goWrown.transform.localPosition = Vector3.zero + Vector3.right * finialPosition;
                goWrown.transform.localScale = Vector3.one;
                goWrown.SetActive(false);
                m_dicWarnCross[time] = goWrown;


                // The same cross object as in m_dicWarnCross, here reachable by stage number.
                m_dicWarnNum[countDex] = goWrown;
            }
        }
    }

    public void ShowWarnImg(float fTime,RefreshWarnCallBack callback)
    {
        // Null when InitWarnImg found no config or the battle has not started.
        if (m_dictWarnImg == null)
        {
            return;
        }

        if (m_dictWarnImg.ContainsKey(fTime))
        {
            GameObject go = m_dictWarnImg[fTime];
            // Each time warns only once because its entry is removed afterwards; times not in the
            // dictionary do nothing.
            SCR_RefreshSoliderWarnShow spWarnShow = go.AddComponent<SCR_RefreshSoliderWarnShow>();
            spWarnShow.StartShowWarn(callback);

            m_dictWarnImg.Remove(fTime);
        }
        
    }

    /// <summary>
    /// 切换下一阶段后会将此方法从预警切换到不显示叉叉的当前阶段
    /// </summary>
    private GameObject m_goCross;
    private GameObject m_goWarnImg;
    public void ShowCurStage(int CountDex)
    {
        // Adds a fresh stage icon at the cross position of stage CountDex, which must be a number
        // InitWarnImg filled; the icon and cross both appear half a second later in CurStage.
        GameObject goImg = CSPrefabMgr.CreateGameObject("RefreshArmWarn");
        UISprite spWarnImg = goImg.GetComponentInChildren<UISprite>();
        spWarnImg.spriteName = m_dicWarnCurImg[CountDex];
        goImg.SetActive(false);
        goImg.transform.parent = _TimeSp.gameObject.transform;
        goImg.transform.localPosition = m_dicWarnNum[CountDex].transform.localPosition;
        goImg.transform.localScale = Vector3.one;
        // Single slots: a second call within half a second overwrites them, leaving the earlier
        // icon hidden.
        m_goCross = m_dicWarnNum[CountDex];
        m_goWarnImg = goImg;
        Invoke("CurStage", 0.5f);
    }

    public void CurStage()
    {
        m_goCross.SetActive(true);
        m_goWarnImg.SetActive(true);
    }

    public void PVPRest()
    {
        // A lighter rest for PVP, with no arm cooldown, rest tip or close button; StopPVPRest
        // reverses it and restarts the tick.
        CSBattleMgr.f_instance.SetRest(true, false, true);
        CSBattleMgr.f_instance.f_bIsRestTime = true;
        CSBattleMgr.f_instance.f_bCanRestMove = true;
        SCR_ArmsBtnMgr.InstancePlayer.ResetAllArmBtnBuildCount();
        SCR_SkillBtnMgr.ms_Instance.SetActiveFalse();
        OnDie();
    }

    public void StopPVPRest()
    {
        CSBattleMgr.f_instance.f_bCanRestMove = false;
        CSBattleMgr.f_instance.f_bIsRestTime = false;
        CSBattleMgr.f_instance.SetRest(false, true, true);
        CSBattleMgr.f_instance.SetRestSp(false);
        SCR_ArmsBtnMgr.InstancePlayer.ResetAllArmBtnBuildCount();
        SCR_SkillBtnMgr.ms_Instance.SetActiveTrue();
        InvokeRepeating("TimerStart", 1.0f, 1.0f);
    }

    void OnDie()
    {
        // Stops only the tick; other pending Invokes such as PlayFortRepair or CloseRest still
        // run.
        CancelInvoke("TimerStart");
    }

    void OnDestroy()
    {
        SCR_Dll2Unity.OnDieEvent -= OnDie;
        SCR_Dll2Unity.OnBattleStartEvent -= StartCountdown;
        SCR_GuideMgr.UnRegisterGuide("中场休息");
    }

    private GameObject m_goDynamicTime;
    public void CreateDynamicTime()
    {
        // A destroyed GameObject tests false in Unity, so a new label can be made once the
        // previous one is gone.
        if (m_goDynamicTime)
        {
            return;
        }
        m_goDynamicTime = CSPrefabMgr.CreateGameObject("Time");
        m_goDynamicTime.transform.parent = transform;
        m_goDynamicTime.transform.localPosition = Vector3.zero;
        m_goDynamicTime.transform.localScale = Vector3.one;
        // Shows raw seconds, not mm:ss.
        m_goDynamicTime.GetComponent<UILabel>().text = m_uTimer.ToString();

        //1.5秒后删除此窗口
        GameObject.Destroy(m_goDynamicTime, 1.5f);
    }
#region 伐木
    public int m_uWoodNum;
    public void SetWoodNum(int uWoodNum)
    {
        m_uWoodNum = uWoodNum;
        _Woodcutting.text = m_uWoodNum.ToString() + " / " + "100";
        // The progress mask shrinks as wood grows; for example, 25 wood leaves a fill of 0.75.
        float a = (float)m_uWoodNum / 100.0f;
        if (m_goShowWoodAwardHero != null)
        {
            SCR_HeroPicture obj = m_goShowWoodAwardHero.GetComponent<SCR_HeroPicture>();
            obj._goShowCardProgress.GetComponent<UISprite>().fillAmount = 1 - a;
        }
    }
    public void WoodcuttingEnd()
    {
        // Slows time to 0.3 at once; InvokeSetTimeScale later restores 1.0 and, two seconds after
        // that, shows the wood result panel.
        Invoke("InvokeSetTimeScale", 0.5f);
        SCR_GameMain.SetTimeScale(0.3f);
        TimeGameOver(true);
        CSWoodcutting.AddHero();
    }

    private void InvokeSetTimeScale()
    {
        SCR_GameMain.SetTimeScale(1.0f);
        Invoke("InvokeShowHero", 2.0f);
    }

    private void InvokeShowHero()
    {
        SCR_UIPanelMgr.SetWoodBattleOver(CSWoodcutting.ms_uAddNum);
    }
#endregion
}
