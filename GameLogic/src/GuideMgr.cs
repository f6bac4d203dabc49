/*
 * Drives the step-by-step tutorial: named UI events are mapped to ordered lists of guide steps,
 * and firing an event starts the first eligible step by invoking a callback registered under that
 * step's name. Only one step runs at a time, held in m_sCurGuide. When a step completes,
 * CanFinishGuide flags it and queues its name. FinishedGuide later persists the queued names
 * through I_Unity2Dll.SaveFirstFinish, and ResetCanFinishGuide can roll back the tail of that
 * queue. CSGuideDataCfg holds one step's prerequisite rules, and a step whose prerequisite is
 * flagged but not yet saved still counts as ready.
 */
using System.Collections.Generic;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Framework;
using UnityEngine;
using System;

public class SCR_GuideMgr : MonoBehaviour
{
    //触发的指引
    public const string EVENT_ENTER_MAINLINESCENE = "主界面";
    public const string EVENT_ENTER_LEVELPANEL = "选关界面";
    public const string EVENT_ENTER_SELECT_HEROPANEL = "选兵界面";
    public const string EVENT_ENTER_SALVAGEPANEL = "打捞界面";
    public const string EVENT_ENTER_BATTLE = "战斗界面";
    public const string EVENT_RESTTIME = "中场触发休息";
    public const string EVENT_BATTLEEFFECT = "战斗触发指引";
    public const string EVENT_EXIT = "退回主界面";
    public const string EVENT_STONEUNLOCKHERO = "灵魂石解锁英雄指引";
    public const string EVENT_PECK_OF_GIFT = "礼包";
    public const string EVENT_CLOSEPVP_FIRSTRECHARGE = "PVP首充";
    public const string EVENT_SWEEP = "扫荡";
    public const string EVENT_PVPSNATCH = "掠夺";
    public const string EVENT_ELITE_CHAPTER = "精英本";
    public const string EVENT_FETTER = "羁绊";




    //需要的指引
    public const string GUIDE_WOODCUTTING = "指引Woodcutting";
    public const string GUIDE_SNATCH = "指引掠夺";
    public const string GUIDE_MAINLINE = "普通1_1";
    public const string GUIDE_MAINLINE_TWOONE = "普通2_1";
    public const string GUIDE_SELECTCHAPTER_ONE = "选择第一章";
    public const string GUIDE_HERO = "穿装备";
    public const string GUIDE_EXIT_EXITTOMAINLINE = "退回主界面";
    public const string GUIDE_LEVEL_FIRSTENTER = "进入普通1_1";
    public const string GUIDE_PROLOGUE_HERO1 = "普通1_1士兵展示";
    public const string GUIDE_PROLOGUE_HERO2 = "普通1_1士兵上阵";
    public const string GUIDE_TECH = "星星商店1";
    public const string GUIDE_SALVAGE = "进入打捞";
    public const string GUIDE_BATTLE_WOODCUTTING = "Woodcutting1战斗";
    public const string GUIDE_BATTLE_ONE = "普通1_1战斗";
    public const string GUIDE_BATTLE_TWO = "普通1_2战斗";
    public const string GUIDE_BATTLE_THREE = "普通1_3战斗";
    public const string GUIDE_LIMITTIMEFIGHT_ENTER = "进入限时杀敌";
    public const string GUIDE_FIGHTGOLDHILL_ENTER = "进入打金山";
    public const string GUIDE_FIGHTBOSS_ENTER = "进入BOSS战";
    public const string GUIDE_DAY_MISSION = "每日任务";
    public const string GUIDE_SKILL_UPGRADE = "英雄技能升级";
    public const string GUIDE_UPGRADE_EUIPMENT = "升级穿装备";
    public const string GUIDE_PVP_ENTER = "进入PVP";
    public const string GUIDE_ACHI = "加成就";
    public const string GUIDE_HEROSTAR = "升星";
    public const string GUIDE_RESTTIME = "中场休息";
    public const string GUIDE_BATTLEUPGRADE = "基地升级";
    public const string GUIDE_HEROCONTROLGUIDE = "英雄控制指引";
    public const string GUIDE_STONE_UNLOCK = "灵魂石解锁";
    public const string GUIDE_PECK_OF_GIFT = "领取礼包";
    public const string GUIDE_CLOSEPVP_FIRSTRECHARGE = "PVP首充";
    public const string GUIDE_BATTERY = "电池";
    public const string GUIDE_SNATCH_TIP = "掠夺剧情";
    public const string GUIDE_ONEVSSEVEN = "指引1v7";
    public const string GUIDE_HURTCARD = "碎卡";
    public const string GUIDE_SWEEP = "扫荡";
    public const string GUIDE_ENTERLEVELPANEL = "进入选关";
    public const string GUIDE_PVPSNATCH = "掠夺";
    public const string GUIDE_ELITE_CHAPTER = "精英本";
    public const string GUIDE_FETTER = "羁绊";
    
    /// <summary>
    /// Name of the running step; the empty string means none is running, and TriggerEvent refuses
    /// to start another while this is non-empty.
    /// </summary>
    public static string m_sCurGuide = "";
    /// <summary>
    /// One-slot save of m_sCurGuide used by SetCutGuide and ResetCutGuide; a second SetCutGuide
    /// before a reset overwrites the first saved name.
    /// </summary>
    public static string m_sCutGuide = "";
    public static string m_sPVPGuide = "";
    /// <summary>
    /// Master switch checked first by TriggerEvent; while false no event starts any step.
    /// </summary>
    public static bool ms_bEnterLevel = false;
    public static bool m_bGuideState = false;
    /// <summary>
    /// One-shot request consumed by CheckCanTrigger.
    /// </summary>
    public static bool m_bCanTriggerLevelScene = false;
    public static bool ms_isOpenGuideDebug { get; set; }
    /// <summary>
    /// Full-screen blocker object made by CreateBgCollider; at most one is kept because each create
    /// destroys the previous one.
    /// </summary>
    public static GameObject m_Collider { get; set; }
    public static bool m_bShowGiftGuide { get; set; }



    /// <summary>
    /// Pushes the current step into m_sCutGuide and makes sGuideName current, so ResetCutGuide can
    /// restore it. For example, current "A" plus SetCutGuide("B") gives current "B" with "A" saved,
    /// and ResetCutGuide brings back "A".
    /// </summary>
    public static void SetCutGuide(string sGuideName)
    {
        m_sCutGuide = m_sCurGuide;
        m_sCurGuide = sGuideName;
    }
    public static void ResetCutGuide()
    {
        m_sCurGuide = m_sCutGuide;
        m_sCutGuide = "";
    }

    /// <summary>
    /// Fires EVENT_ENTER_LEVELPANEL at most once per time m_bCanTriggerLevelScene is set, then
    /// drops the flag.
    /// </summary>
    public static void CheckCanTrigger()
    {
        if (m_bCanTriggerLevelScene)
        {
            TriggerEvent(EVENT_ENTER_LEVELPANEL);
            m_bCanTriggerLevelScene = false;
        }
    }

    /// <summary>
    /// Rebuilds all step tables from config. The clears must come before Init because Init uses
    /// Dictionary.Add, which throws on a key that is already present.
    /// </summary>
    public static void ClearGuideInfo()
    {
        m_dictGuide.Clear();
        m_dictTriggerGuide.Clear();
        battleGuideNameList.Clear();
        m_lstCanFinishGuide.Clear();
        m_sCurGuide = "";

        Init();
    }

    /// <summary>
    /// Step name to the callback that shows that step; filled by RegisterGuide, and TriggerEvent
    /// skips a step with no entry here.
    /// </summary>
    private static Dictionary<string, GuideDelegate> m_dictGuide = new Dictionary<string, GuideDelegate>();
    /// <summary>
    /// Event name to its candidate steps, in the order TriggerEvent tries them.
    /// </summary>
    private static Dictionary<string, List<CSGuideDataCfg>> m_dictTriggerGuide = new Dictionary<string, List<CSGuideDataCfg>>();
    /// <summary>
    /// Names flagged complete but not yet persisted, in completion order; ResetCanFinishGuide rolls
    /// back by position in this list.
    /// </summary>
    public static List<string> m_lstCanFinishGuide = new List<string>();
    /// <summary>
    /// Names of config steps whose event is EVENT_ENTER_BATTLE, collected in config order during
    /// Init.
    /// </summary>
    private static List<string> battleGuideNameList = new List<string>();
    public static List<string> BattleGuideNameList
    {
        get { return battleGuideNameList;}
    }

    /// <summary>
    /// Init works on static dictionaries, so it must run against empty tables; a second run without
    /// ClearGuideInfo would throw on the repeated keys.
    /// </summary>
    private void Start()
    {
        Init();

        m_bShowGiftGuide = true;
    }

    private static void Init()
    {
        // Every event that TriggerEvent or a config row may name needs a key here: the config loop
        // below indexes the dictionary directly and throws KeyNotFoundException for an unknown
        // event name.
        m_dictTriggerGuide.Add(EVENT_ENTER_MAINLINESCENE, new List<CSGuideDataCfg>());          //主界面
        m_dictTriggerGuide.Add(EVENT_ENTER_LEVELPANEL, new List<CSGuideDataCfg>());             //选关界面
        m_dictTriggerGuide.Add(EVENT_ENTER_SELECT_HEROPANEL, new List<CSGuideDataCfg>());             //选兵界面
        m_dictTriggerGuide.Add(EVENT_ENTER_SALVAGEPANEL, new List<CSGuideDataCfg>());             //打捞界面
        m_dictTriggerGuide.Add(EVENT_RESTTIME, new List<CSGuideDataCfg>());                     //中场休息
        m_dictTriggerGuide.Add(EVENT_ENTER_BATTLE, new List<CSGuideDataCfg>());                 //战斗界面
        m_dictTriggerGuide.Add(EVENT_EXIT, new List<CSGuideDataCfg>());
        m_dictTriggerGuide.Add(EVENT_BATTLEEFFECT, new List<CSGuideDataCfg>());                  //战斗界面触发指引
        m_dictTriggerGuide.Add(EVENT_STONEUNLOCKHERO, new List<CSGuideDataCfg>());               //灵魂石解锁英雄指引
        m_dictTriggerGuide.Add(EVENT_PECK_OF_GIFT, new List<CSGuideDataCfg>());                  //PECK_OF_GIFT
        m_dictTriggerGuide.Add(EVENT_CLOSEPVP_FIRSTRECHARGE, new List<CSGuideDataCfg>());         //PVP首充
        m_dictTriggerGuide.Add(EVENT_SWEEP, new List<CSGuideDataCfg>());                         //扫荡
        m_dictTriggerGuide.Add(EVENT_ELITE_CHAPTER, new List<CSGuideDataCfg>());                 //精英本
        m_dictTriggerGuide.Add(EVENT_PVPSNATCH, new List<CSGuideDataCfg>());                   // 掠夺
        m_dictTriggerGuide.Add(EVENT_FETTER, new List<CSGuideDataCfg>());                       // 羁绊


        // Fixed steps with no prerequisite, placed ahead of any config rows that land on the same
        // event.
        m_dictTriggerGuide[EVENT_RESTTIME].Add(new CSGuideDataCfg(GUIDE_RESTTIME));
        m_dictTriggerGuide[EVENT_EXIT].Add(new CSGuideDataCfg(EVENT_EXIT));
        m_dictTriggerGuide[EVENT_BATTLEEFFECT].Add(new CSGuideDataCfg(GUIDE_BATTLEUPGRADE));
        m_dictTriggerGuide[EVENT_STONEUNLOCKHERO].Add(new CSGuideDataCfg(GUIDE_STONE_UNLOCK));
        m_dictTriggerGuide[EVENT_PECK_OF_GIFT].Add(new CSGuideDataCfg(GUIDE_PECK_OF_GIFT));
        m_dictTriggerGuide[EVENT_CLOSEPVP_FIRSTRECHARGE].Add(new CSGuideDataCfg(GUIDE_CLOSEPVP_FIRSTRECHARGE));
        m_dictTriggerGuide[EVENT_SWEEP].Add(new CSGuideDataCfg(EVENT_SWEEP));
        m_dictTriggerGuide[EVENT_ELITE_CHAPTER].Add(new CSGuideDataCfg(EVENT_ELITE_CHAPTER));
        m_dictTriggerGuide[EVENT_PVPSNATCH].Add(new CSGuideDataCfg(EVENT_PVPSNATCH));
        m_dictTriggerGuide[EVENT_FETTER].Add(new CSGuideDataCfg(EVENT_FETTER));

        // Config rows are read by position from 0 to Count-1, and each row is appended to its
        // event's list, so row order sets trial order.
        for (int i = 0; i < CSGuideCfg.DictTextData.Count; ++i)
        {
            // The first row gets no prerequisite, so it can start with nothing finished. Every
            // later row is chained to its f_sPreGuideName, which CheckGuide enforces.
            if (i == 0)
            {
                m_dictTriggerGuide[CSGuideCfg.DictTextData[i].f_sEventName].Add(new CSGuideDataCfg(CSGuideCfg.DictTextData[i].f_sGuideName));
            }
            else
            {
                m_dictTriggerGuide[CSGuideCfg.DictTextData[i].f_sEventName].Add(new CSGuideDataCfg(CSGuideCfg.DictTextData[i].f_sGuideName, CSGuideCfg.DictTextData[i].f_sPreGuideName));

            }

            if (CSGuideCfg.DictTextData[i].f_sEventName == EVENT_ENTER_BATTLE)
            {
                battleGuideNameList.Add(CSGuideCfg.DictTextData[i].f_sGuideName);
            }
        }
    }

    /// <summary>
    /// Last registration wins, because the indexer replaces any earlier callback for the same name.
    /// </summary>
    public static void RegisterGuide(string sGuideName, GuideDelegate func)
    {
        if (ms_isOpenGuideDebug)
        {
            Debug.Log("add "+sGuideName);
        }
        m_dictGuide[sGuideName] = func;
    }

    public static void UnRegisterGuide(string sGuideName)
    {
        if (ms_isOpenGuideDebug)
        {
            Debug.Log("del "+sGuideName);
        }
        m_dictGuide.Remove(sGuideName);
    }

    /// <summary>
    /// Persists every queued name in queue order and then empties the queue, so flagged steps
    /// become finished as seen by CheckFinished.
    /// </summary>
    public static void FinishedGuide()
    {
        for (int i = 0; i < m_lstCanFinishGuide.Count; i++)
        {
            if(ms_isOpenGuideDebug)
                Debug.Log(m_lstCanFinishGuide[i]);
            I_Unity2Dll.SaveFirstFinish(m_lstCanFinishGuide[i]);
        }
        m_lstCanFinishGuide.Clear();
    }

    /// <summary>
    /// Persists one name directly, bypassing the queue and the f_bCanFinish flag.
    /// </summary>
    public static void FinishedGuide(string sGuideName)
    {
        if(ms_isOpenGuideDebug)
            Debug.Log(sGuideName);
        I_Unity2Dll.SaveFirstFinish(sGuideName);
    }

    /// <summary>
    /// Marks the running step complete. It scans every event list for the first entry named
    /// m_sCurGuide, sets its flag, queues the name and clears m_sCurGuide so a new step may start.
    /// If no entry matches, or nothing is running, it changes nothing and m_sCurGuide stays set.
    /// </summary>
    public static void CanFinishGuide()
    {
        foreach (KeyValuePair<string, List<CSGuideDataCfg>> kvp in m_dictTriggerGuide)
        {
            for (int i = 0; i < kvp.Value.Count; i++)
            {
                if(m_sCurGuide == "")
                    return;
                if (m_sCurGuide == kvp.Value[i].f_sGuideName)
                {
                    if (ms_isOpenGuideDebug)
                    {
                        Debug.Log(kvp.Value[i]);
                    }
                    kvp.Value[i].f_bCanFinish = true;
                    m_lstCanFinishGuide.Add(m_sCurGuide);
                    if (ms_isOpenGuideDebug)
                    {
                        Debug.Log("结束指引" + m_sCurGuide);
                    }
                    m_sCurGuide = "";
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 重设pvp状态
    /// </summary>
    public static void ResetCanFinishGuide(int uStartIndex)
    {
        //首先保存已经完成的
        List<string> tempTable = new List<string>();
        // Queued names before uStartIndex survive. uStartIndex must not exceed the queue length,
        // or indexing the list throws.
        for (int i = 0; i < uStartIndex; i++)
        {
            tempTable.Add(m_lstCanFinishGuide[i]);
        }
        // Each later name has the flag cleared on its first matching entry, so TriggerEvent can
        // offer that step again. For example, queue [A,B,C] with index 1 unflags B and C and
        // leaves [A].
        for (int i = uStartIndex; i < m_lstCanFinishGuide.Count; i++)
        {
            bool bIsFind = false;
            foreach (KeyValuePair<string, List<CSGuideDataCfg>> kvp in m_dictTriggerGuide)
            {
                for (int j = 0; j < kvp.Value.Count; j++)
                {
                    // If an empty name is met in the rolled-back part, the method returns at once,
                    // and the queue keeps its full contents.
                    if (m_lstCanFinishGuide[i] == "")
                        return;
                    if (m_lstCanFinishGuide[i] == kvp.Value[j].f_sGuideName)
                    {
                        kvp.Value[j].f_bCanFinish = false;
                        bIsFind = true;
                        break;
                    }
                }
                if (bIsFind)
                    break;
            }
        }

        m_lstCanFinishGuide.Clear();
        //塞入已经完成的
        for (int i = 0; i < tempTable.Count; i++)
        {
            m_lstCanFinishGuide.Add(tempTable[i]);
        }
    }

    /// <summary>
    /// Returns the flag of the first entry with this name across all events, or false when no entry
    /// has that name.
    /// </summary>
    public static bool IsCanFinishGuide(string sGuideName)
    {
        foreach (KeyValuePair<string, List<CSGuideDataCfg>> kvp in m_dictTriggerGuide)
        {
            for (int i = 0; i < kvp.Value.Count; i++)
            {
                if (sGuideName == kvp.Value[i].f_sGuideName)
                {
                    return kvp.Value[i].f_bCanFinish;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Removes the highlight frame and the dialog window shown for a step.
    /// </summary>
    public static void DestroyGuideMark()
    {
        CSWireFrame.DestroyWireFrame();
        I_Unity2Dll.DestroyCommunicationWnd();
    }

    /// <summary>
    /// Tries to start one step for sEventName. It does nothing while guides are off, while another
    /// step is running, or for an unknown event.
    /// </summary>
    public static void TriggerEvent(string sEventName)
    {
        if(ms_isOpenGuideDebug)
        {
            Debug.Log("trigger " + sEventName);
            Debug.Log(m_bGuideState);
        }
        
        if(m_bGuideState == false)
            return;
        if (ms_isOpenGuideDebug)
        {
            Debug.Log(m_sCurGuide == "");
            if(m_sCurGuide != "")
                Debug.Log("1"+m_sCurGuide+"1");
        }
        if (m_sCurGuide != "")
            return;

        if (m_dictTriggerGuide.ContainsKey(sEventName) == true)
        {
            List<CSGuideDataCfg> listData = m_dictTriggerGuide[sEventName];
            if (ms_isOpenGuideDebug)
            {
                Debug.Log(listData.Count);
            }
            for (int i = 0; i < listData.Count; i++)
            {
                if (ms_isOpenGuideDebug)
                {
                    Debug.Log(listData[i].f_sGuideName);
                    Debug.Log((!I_Unity2Dll.CheckFinished(listData[i].f_sGuideName)|| listData[i].f_sGuideName == EVENT_EXIT));
                    Debug.Log(!listData[i].f_bCanFinish);
                }
                // A step qualifies when it is not yet persisted as finished and not already
                // flagged. A step named EVENT_EXIT qualifies even after it is finished, so the
                // return-to-main-screen guide can repeat.
                if ((!I_Unity2Dll.CheckFinished(listData[i].f_sGuideName) || listData[i].f_sGuideName == EVENT_EXIT) && !listData[i].f_bCanFinish)
                {
                    if (ms_isOpenGuideDebug)
                    {
                        Debug.Log(listData[i].CheckGuide());
                    }
                    // The scan stops at the first qualifying step whose prerequisites fail or
                    // which has no callback, and later steps in the list are not tried, so list
                    // order acts as a queue.
                    if(listData[i].CheckGuide() == false)
                        break;
                    if (ms_isOpenGuideDebug)
                    {
                        Debug.Log(m_dictGuide.ContainsKey(listData[i].f_sGuideName));
                    }
                    if (m_dictGuide.ContainsKey(listData[i].f_sGuideName) == false)
                        break;
                    // m_sCurGuide must be set before Action, which switches on it, and before the
                    // callback, which receives it.
                    m_sCurGuide = listData[i].f_sGuideName;
                    Action();
                    m_dictGuide[listData[i].f_sGuideName](m_sCurGuide);
                    if (ms_isOpenGuideDebug)
                        Debug.Log("触发指引 " + m_sCurGuide);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Prepares the scene for the step just made current: it shows a needed button or locks
    /// main-map dragging. The early returns only skip the trailing break once the button is shown;
    /// when the button's instance is missing, an error is logged instead.
    /// </summary>
    private static void Action()
    {
        switch (m_sCurGuide)
        {
            case GUIDE_UPGRADE_EUIPMENT:
                {
                    // 显示升级按钮
                    if (SCR_HeroAddExpBtn.f_instance != null)
                    {
                        SCR_HeroAddExpBtn.f_instance.gameObject.SetActive(true);
                    }
                }
                break;
            case GUIDE_LIMITTIMEFIGHT_ENTER:
            case GUIDE_FIGHTGOLDHILL_ENTER:
            case GUIDE_FIGHTBOSS_ENTER:
            case GUIDE_ONEVSSEVEN:
            case GUIDE_SALVAGE:
            case GUIDE_SNATCH:
                {
                    // 主地图不允许拖动
                    SCR_MainCityDragAndScale._isCanDrag = false;
                }
                break;
            case SCR_GuideMgr.GUIDE_TECH:
                {
                    if (SCR_ShiftBtn.f_instance != null)
                    {
                        SCR_ShiftBtn.f_instance.ShowTechEnterBtn();

                        return;
                    }
                    else
                    {
                        Debug.LogError("无法显示科技按钮");
                    }
                }
                break;
            case GUIDE_ACHI:
                {
                    if (SCR_BelowChapterBtn.f_instance != null)
                    {
                        SCR_BelowChapterBtn.f_instance.ShowAchiBtn();
                        return;
                    }
                    else
                    {
                        Debug.LogError("无法显示成就按钮");
                    }
                }
                break;
            case SCR_GuideMgr.EVENT_ELITE_CHAPTER:
                {
                    if (SCR_TournamentShiftBtn.ms_instace != null)
                    {
                        SCR_TournamentShiftBtn.ms_instace.ShowElitebtn();
                        return;
                    }
                    else
                    {
                        Debug.LogError("无法显示精英按钮");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// True until GUIDE_MAINLINE is persisted as finished.
    /// </summary>
    public static bool FirstClickMainLineBtn()
    {
        if (I_Unity2Dll.CheckFinished(GUIDE_MAINLINE) == false)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Consumes the return-from-battle flag and fires EVENT_EXIT or EVENT_ENTER_LEVELPANEL
    /// depending on _bIsGuideBack, then always runs CreateGuide, even when no battle return was
    /// pending.
    /// </summary>
    public static void GuideFromBattle()
    {
        if (CSGuideCfg._bIsFromBattle)
        {
            CSGuideCfg._bIsFromBattle = false;
            if (CSGuideCfg._bIsGuideBack)
            {
                TriggerEvent(EVENT_EXIT);
                CSGuideCfg._bIsGuideBack = false;
            }
            else
            {
                TriggerEvent(EVENT_ENTER_LEVELPANEL);
            }
        }

        CreateGuide();
    }

    /// <summary>
    /// Draws the chapter-selection frame for chapter 1 or 2 when the current step asks for it.
    /// DeleteBgCollider runs in every case, and SCR_TournamentChapMgr.f_instance is used without a
    /// null check.
    /// </summary>
    public static void CreateGuide()
    {
        switch (m_sCurGuide)
        {
            case GUIDE_SELECTCHAPTER_ONE:
                SCR_TournamentChapMgr.f_instance.CreateSelectChapterWireFrame(1);
                break;
            case GUIDE_MAINLINE_TWOONE:
                SCR_TournamentChapMgr.f_instance.CreateSelectChapterWireFrame(2);
                break;
        }
        SCR_TournamentChapMgr.f_instance.DeleteBgCollider();
    }

    /// <summary>
    /// Replaces any existing blocker with a new one under the object tagged UIRoot. A non-zero
    /// fTime schedules its destruction after that many seconds, while zero keeps it until
    /// DestroyBgCollider runs.
    /// </summary>
    public static void CreateBgCollider(float fTime = 0)
    {
        DestroyBgCollider();
        m_Collider = CSPrefabMgr.CreateGameObject("DebugToolBackground");
        m_Collider.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        if (fTime != 0)
        {
            Destroy(m_Collider, fTime);
        }
    }

    /// <summary>
    /// Destroy is deferred by Unity and the field is not cleared; after the object is destroyed,
    /// Unity's overloaded null comparison makes later checks see null.
    /// </summary>
    public static void DestroyBgCollider()
    {
        if (m_Collider != null)
        {
            Destroy(m_Collider);
        }
    }

    /// <summary>
    /// Picks the first level in f_LstLevel, in list order, that is above the player's level and
    /// whose guide is unfinished. For example, with levels [5,10,15], a current level of 7 and the
    /// level-10 guide done, it stores the level-15 guide. If nothing matches, m_sPVPGuide keeps its
    /// previous value.
    /// </summary>
    public static void CheckPVPGuide(int uNowPVPExpLevel)
    {
        List<int> tempTable = CSPVPLevelGuideCfg.f_LstLevel;
        int iTableNum = tempTable.Count;

        for (int i = 0; i < iTableNum; i++)
        {
            if (uNowPVPExpLevel < tempTable[i])
            {
                CSPVPLevelGuideCfg data = CSPVPLevelGuideCfg.GetData(tempTable[i]);
                if (!I_Unity2Dll.CheckFinished(data.f_sPVPGuide))
                {
                    m_sPVPGuide = data.f_sPVPGuide;
                    return;
                }
            }
        }
    }
}

/// <summary>
/// One guide step: its name, an optional prerequisite step, steps that must be finished, steps that
/// must not be finished, and a flag set between completion and persistence.
/// </summary>
internal class CSGuideDataCfg
{
    private string[] m_arrNeedFinish = null;
    private string[] m_arrNotFinish = null;
    private string m_sGuideName = null;
    private string m_sPreGuideName = null;
    private bool m_bCanFinish = false;
    public CSGuideDataCfg(string sGuideName, string sPreGuideName = null,string[] arrNeedFinish = null, string[] arrNotFinish = null)
    {
        m_sGuideName = sGuideName;
        m_sPreGuideName = sPreGuideName;
        m_arrNeedFinish = arrNeedFinish;
        m_arrNotFinish = arrNotFinish;
        m_bCanFinish = false;
    }

    /// <summary>
    /// All three rules must pass. The prerequisite counts as met if it is persisted or only flagged
    /// by CanFinishGuide, so chained steps can run before FinishedGuide saves. Any finished name in
    /// the not-finished list, or any unfinished name in the must-finish list, blocks the step, and
    /// null lists are skipped.
    /// </summary>
    public bool CheckGuide()
    {
        if (m_sPreGuideName != null)
        {
            if (I_Unity2Dll.CheckFinished(m_sPreGuideName) == false && SCR_GuideMgr.IsCanFinishGuide(m_sPreGuideName)==false)
            {
                return false;
            }
        }
        if (m_arrNotFinish != null)
        {
            for (int i = 0; i < m_arrNotFinish.Length; ++i)
            {
                if (I_Unity2Dll.CheckFinished(m_arrNotFinish[i]))
                {
                    return false;
                }
            }
        }
        if (m_arrNeedFinish != null)
        {
            for (int i = 0; i < m_arrNeedFinish.Length; ++i)
            {
                if (I_Unity2Dll.CheckFinished(m_arrNeedFinish[i]) == false)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Persists every name in the not-finished list as finished, which makes this step's CheckGuide
    /// fail from then on.
    /// </summary>
    public  void SaveFirst()
    {
        if (m_arrNotFinish != null)
        {
            for (int i = 0; i < m_arrNotFinish.Length; ++i)
            {
                I_Unity2Dll.SaveFirstFinish(m_arrNotFinish[i]);
            }
        }
    }

    public string f_sGuideName
    {
        get { return m_sGuideName; }
    }

    public bool f_bCanFinish
    {
        get { return m_bCanFinish; }
        set { m_bCanFinish = value; }
    }
}
