/*
 * Keeps the client-side state of the snatch feature in static fields and connects server replies
 * to its UI panels. Requests go out through CSGac2GasShellCall. List replies arrive as
 * Begin/item/End triples that clear a list and a dictionary, fill them keyed by id, then ask the
 * open SCR_SnatchMgr to redraw. A fight runs in three steps. CreateSnatchFightPanel needs
 * ms_CurFightEnemy set and present in ms_dicEnemyData. ReturnSnatchFight loads the enemy line-up
 * into the PVP and soldier-refresh managers. SnatchFightEnd reports the result with the heroes and
 * unused soldiers. Log rows register by battle id so message replies reach the right row.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Tick;
using GameLogic.Config;
using GameLogic.Rpc;
using GameLogic.Snatch;
using GameLogic.Common;
using GameLogic.InitData;
using GameLogic.Framework;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.SoldierGroup;
using GameLogic.Guide;
using GameLogic.Scene.BattleScene.RefreshSoldiers;

namespace GameLogic.Snatch
{
    /// <summary>
    /// One opponent from the enemy-list reply, stored in ms_dicEnemyData under its enemy id and
    /// read when a fight panel opens or a fight ends.
    /// </summary>
    class CSSnatchEnemyData
    {
        public string m_sEnemyType { get; set; }                         //类型：master、slave
        public string m_sEnemySlaveName { get; set; }
        public bool m_bAvenger { get; set; }                        //是否可复仇，即是否master
        public int m_uEnemyLevel { get; set; }                      //等级
        public int m_uEnemyResCount { get; set; }                   //资源数量
        public int m_uFoodFightState { get; set; }                  //粮仓：0：已防守，1：未防守，2：防守公式为空
        public int m_uGoldFightState { get; set; }                  //金币矿：0：已防守，1：未防守，2：防守公式为空
        public int m_uScrollFightState { get; set; }                //竹简堂：0：已防守，1：未防守，2：防守公式为空
        public string m_sEmemyIcon { get; set; }                         //图片
        public string m_sEnemyName { get; set; }                         //昵称

        public CSSnatchEnemyData(string sEnemyType, string sSlaveName, int uEnemyLevel, int uEnemyRes, int uFoodFightState,
            int uGoldFightState, int uScrollFightState, string sEnemyIcon, string sEnemyName)
        {
            m_sEnemyType = sEnemyType;
            m_sEnemySlaveName = sSlaveName;
            m_uEnemyLevel = uEnemyLevel;
            m_uEnemyResCount = uEnemyRes;
            m_uFoodFightState = uFoodFightState;
            m_uGoldFightState = uGoldFightState;
            m_uScrollFightState = uScrollFightState;
            // Derived, not passed in: only the exact, case-sensitive type "master" makes the enemy
            // an avenger, and "slave" or any other text gives false.
            m_bAvenger = sEnemyType == "master";
            m_sEnemyName = sEnemyName;
            m_sEmemyIcon = sEnemyIcon;
        }
    }

    /// <summary>
    /// One captured slave from the slave-list reply, stored in ms_dicSlaveData under its slave id;
    /// m_uSlaveTime is later overwritten by RetReceiveRobotAward when a claim fails.
    /// </summary>
    class CSSnatchSlaveData
    {
        public int m_uSlaveTime { get; set; }                            //返回时间
        public int m_uResCount { get; set; }                        //资源数量
        public string m_sSlaveName { get; set; }                    //抢夺的名称
        public string m_sSlaveReply { get; set; }                    //回复信息
        public string m_sSlaveIcon { get; set; }                     //图片

        public CSSnatchSlaveData(int uSlaveTime, int uResCount, string sSlaveName,
           string sSlaveIcon, string sSlaveReply)
        {
            m_uSlaveTime = uSlaveTime;
            m_uResCount = uResCount;
            m_sSlaveName = sSlaveName;
            m_sSlaveReply = sSlaveReply;
            m_sSlaveIcon = sSlaveIcon;
        }
    }

    /// <summary>
    /// All members are static, so there is one snatch state per client and every panel reads and
    /// writes the same fields.
    /// </summary>
    class CSSnatch
    {
        /// <summary>
        /// Creates the lists and dictionaries up front so the Begin and item handlers can Clear and
        /// Add without null checks, and starts the fight fields empty.
        /// </summary>
        static CSSnatch()
        {
            ms_sPreEnemyID = "";
            ms_CurEnemyHeros = "";
            ms_CurFightID = 0;
            ms_CurFightEnemy = "";
            ms_bShowNewMark = false;
            ms_bSnatchSuc = false;
            ms_lstEnemyID = new List<string>();
            ms_dicEnemyData = new Dictionary<string, CSSnatchEnemyData>();
            ms_lstSlaveID = new List<string>();
            ms_lstUsedHero = new List<string>();
            ms_dicSlaveData = new Dictionary<string, CSSnatchSlaveData>();
        }

        #region Common
        /// <summary>
        /// The single open snatch window; Unity's overloaded bool test treats a destroyed window as
        /// false, so OpenSnatchPanel can build a new one after the old one is closed.
        /// </summary>
        public static GameObject m_goSnatchWnd;

        public static void OpenSnatchPanel(bool bSnatchSuc = false)
        {
            // 开启条件
            if (!CSActionOpen.IsOpenAction("掠夺", true, null)) return;

            // 指引时，掠夺界面关闭，返回战斗界面，新手指引消失
            bool bSnatchGuide = false;
            // The guide mark is removed before the already-open check, so it disappears even when
            // the window exists and no new one is built.
            if (SCR_GuideMgr.m_sCurGuide == "指引掠夺")
            {
                SCR_GuideMgr.DestroyGuideMark();
                bSnatchGuide = true;
            }

            // 保证界面不打开多次
            if (m_goSnatchWnd) return;

            // The window is parented under the main-line root and reset to zero position and unit
            // scale so it sits where the layout expects; every panel built in this class follows
            // the same pattern.
            m_goSnatchWnd = CSPrefabMgr.CreateGameObject("SnatchPanel");
            m_goSnatchWnd.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            m_goSnatchWnd.transform.localPosition = Vector3.zero;
            m_goSnatchWnd.transform.localScale = Vector3.one;

            // The guide and success flags go to the window's own manager, which decides what to
            // show first.
            SCR_SnatchMgr snatchMgr = m_goSnatchWnd.GetComponent<SCR_SnatchMgr>();
            snatchMgr.OpenSnatchWnd(bSnatchGuide, bSnatchSuc);

        }
        #endregion
        #region 防御阵型、掠夺对手按钮
        /// <summary>
        /// Sends one queue's defence line-up to the server; AutoSetDefenceLine makes the same call
        /// with a comma-joined hero list.
        /// </summary>
        public static void SaveSnatchDefenceHero(string sQueue, string sHero)
        {
            CSGac2GasShellCall.SaveSnatchDefenceHero(sQueue, sHero);
        }

        public static void GetPlayerDefenceLine()
        {
            CSGac2GasShellCall.GetPlayerDefenceLine();
        }

        public static void SnatchFight(string sEnemyId)
        {
            // Clears the previous opponent's line-up first, so until ReturnSnatchFight fills it,
            // SnatchFightEnd would report an empty line-up rather than the last opponent's.
            ms_CurEnemyHeros = "";
            CSGac2GasShellCall.GetSnatchEnemyInfo(sEnemyId);
        }

        /// <summary>
        /// Handles the player's defence line-up reply by building a fresh hero-selection panel each
        /// time and handing it the heroes of the three queues.
        /// </summary>
        public static void RetPlayerDefenceLine(string sFoodHero, string sGoldHero, string sScrollHero)
        {
            // 创建预设体
            GameObject goPanel = CSPrefabMgr.CreateGameObject("SnatchSelectHero");
            goPanel.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            goPanel.transform.localPosition = Vector3.zero;
            goPanel.transform.localScale = Vector3.one;

            SCR_SnatchSelectHeroMgr snatchSelectMgr = goPanel.GetComponent<SCR_SnatchSelectHeroMgr>();
            snatchSelectMgr.RetPlayerDefenceLine(sFoodHero, sGoldHero, sScrollHero);
        }

        public static void RetEnemyDefenceLine(string sMsg, string sEnemyId, string sFoodHero, string sGoldHero, string sScrollHero,
            bool bFoodOpen, bool bGoldOpen, bool bScrollOpen)
        {
            // An empty sMsg means success; any other text is an error shown as a floating label
            // with the error sound, and the fight panel is not updated.
            if (sMsg != "")
            {
                I_Unity2Dll.PlaySound("点击界面错误反馈");
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, false, 1.0f);
            }
            else
            {
                // SCR_SnatchFight.f_instance is used without a null check, so this reply has to
                // arrive while the fight panel exists.
                SCR_SnatchFight.f_instance.RetEnemyDefenceLine(sEnemyId, sFoodHero, sGoldHero, sScrollHero);
            }
        }
        #endregion

        #region 采集敌方信息（master、slave）
        /// <summary>
        /// ms_lstEnemyID keeps the server's order for display while ms_dicEnemyData gives lookup by
        /// id; both are refilled by the ReturnCheckSnatchEnemy triple.
        /// </summary>
        public static List<string> ms_lstEnemyID { get; set; }
        public static Dictionary<string, CSSnatchEnemyData> ms_dicEnemyData { get; set; }
        public static List<string> ms_lstSlaveID { get; set; }
        public static Dictionary<string, CSSnatchSlaveData> ms_dicSlaveData { get; set; }

        /// <summary>
        /// Starts a new enemy list; without this clear, rows from the previous reply would stay and
        /// ids would repeat in the list.
        /// </summary>
        public static void ReturnCheckSnatchEnemyBegin()
        {
            ms_lstEnemyID.Clear();
            ms_dicEnemyData.Clear();
        }

        public static void ReturnCheckSnatchEnemy(string sEnemyID, string sEnemyType, string sSlaveName, int uEnemyLevel, int uEnemyRes, int uFoodFightState, int uGoldFightState,
            int uScrollFightState, string sPicture, string sEnemyName)
        {
            // A repeated id is added to the list twice but its dictionary entry is replaced, so
            // the last row for that id wins.
            ms_lstEnemyID.Add(sEnemyID);
            ms_dicEnemyData[sEnemyID] = new CSSnatchEnemyData(sEnemyType, sSlaveName, uEnemyLevel, uEnemyRes, uFoodFightState, uGoldFightState, uScrollFightState, sPicture, sEnemyName);
        }

        /// <summary>
        /// Closes the enemy-list reply; the list redraws only when no error text came and the
        /// window manager exists, so a reply after the window closed just leaves the data stored.
        /// </summary>
        public static void ReturnCheckSnatchEnemyEnd(string sMsg)
        {
            if (sMsg != "")
            {
                I_Unity2Dll.PlaySound("点击界面错误反馈");
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, false, 1.0f);
            }
            else
            {
                if (SCR_SnatchMgr.f_instance != null)
                {
                    SCR_SnatchMgr.f_instance.ShowEnemy();
                }
            }
        }
        #endregion

        #region 采集奴隶信息
        /// <summary>
        /// The slave-position value from the server, set by ReturnGetSlaveBegin and replaced by
        /// RetBuySlavePos on success.
        /// </summary>
        public static int ms_uSlavePos { get; set; }

        /// <summary>
        /// Same Begin/item/End pattern as the enemy list: clear here, fill in ReturnGetSlave,
        /// redraw in ReturnGetSlaveEnd.
        /// </summary>
        public static void ReturnGetSlaveBegin(int uSlavePos)
        {
            ms_uSlavePos = uSlavePos;
            ms_lstSlaveID.Clear();
            ms_dicSlaveData.Clear();
        }

        public static void ReturnGetSlave(string sSlaveID, int uSlaveTime, int uResCount, string sSlaveName, string sSlaveIcon, string sSlaveReply)
        {
            ms_lstSlaveID.Add(sSlaveID);
            // As with enemies, a repeated slave id appears twice in the list while the dictionary
            // keeps only the last row.
            ms_dicSlaveData[sSlaveID] = new CSSnatchSlaveData(uSlaveTime, uResCount, sSlaveName, sSlaveIcon, sSlaveReply);
        }

        public static void ReturnGetSlaveEnd()
        {
            if (SCR_SnatchMgr.f_instance != null)
            {
                SCR_SnatchMgr.f_instance.ShowSlave();
            }
        }
        #endregion

        #region 掠夺日志信息

        public static void GetSnatchDefenceLog()
        {
            CSGac2GasShellCall.GetSnatchDefenceLog();
        }

        public static void GetSnatchFightLog()
        {
            CSGac2GasShellCall.GetSnatchFightLog();
        }
        #endregion

        #region 详细比分信息
        public static void GetFightDetailedLog(string sFightHeroId, string sDenfenceHeroId, int uBattleID)
        {
            CSGac2GasShellCall.GetFightDetailedLog(sFightHeroId, sDenfenceHeroId, uBattleID);
        }

        /// <summary>
        /// Builds a new detailed-log panel and hands the header data to
        /// SCR_SnatchDetailedLog.f_instance. That static instance is used without a null check, so
        /// it has to refer to the detailed-log view by this point.
        /// </summary>
        public static void RetFightDetailedBegin(int uDataCount, string sDefenceName, string sDefenceIcon, int uDefenceLevel,
            string sSnatchName, string sSnatchIcon, int uSnatchLevel, bool bSalve)
        {
            // 创建预设体
            GameObject goPanel = CSPrefabMgr.CreateGameObject("SnatchLogDetailed");
            goPanel.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            goPanel.transform.localPosition = Vector3.zero;
            goPanel.transform.localScale = Vector3.one;

            SCR_SnatchDetailedLog.f_instance.RetFightDetailedBegin(uDataCount, sDefenceName, sDefenceIcon, uDefenceLevel, sSnatchName, sSnatchIcon, uSnatchLevel, bSalve);
        }
        #endregion

        #region 创建掠夺准备界面，开始战斗
        /// <summary>
        /// Fight bookkeeping shared by the fight panel and the end-of-fight report.
        /// ms_CurFightEnemy selects the row in ms_dicEnemyData, ms_CurFightID and ms_sPreEnemyID
        /// come from ReturnSnatchFightEnd, and Reset clears the id and the enemy.
        /// </summary>
        public static int ms_CurFightID { get; set; }
        public static string ms_sPreEnemyID { get; set; }
        public static string ms_CurEnemyHeros { get; set; }                       //当前玩家打得对手阵容
        public static string ms_CurFightEnemy { get; set; }                      //当前玩家打的对手
        public static string ms_CurFightType { get; set; }                       //当前玩家打的类型
        public static bool ms_bShowNewMark { get; set; }                    //是否显示NEW图标
        public static bool ms_bSnatchSuc { get; set; }                   //是否掠夺成功

        /// <summary>
        /// Requires ms_CurFightEnemy to be a key in ms_dicEnemyData; otherwise the dictionary
        /// indexer throws before the enemy info request is sent.
        /// </summary>
        public static void CreateSnatchFightPanel()
        {
            // 创建预设体
            GameObject goPanel = CSPrefabMgr.CreateGameObject("SnatchFightPanel");
            goPanel.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            goPanel.transform.localPosition = Vector3.zero;
            goPanel.transform.localScale = Vector3.one;

            SCR_SnatchFight snatchFightMgr = goPanel.GetComponent<SCR_SnatchFight>();
            // Init runs before SnatchFight, so the panel is in place before the enemy info request
            // goes out.
            snatchFightMgr.Init(ms_CurFightEnemy, ms_dicEnemyData[ms_CurFightEnemy].m_bAvenger, false);
            CSSnatch.SnatchFight(CSSnatch.ms_CurFightEnemy);
        }

        /// <summary>
        /// Reports a finished fight with its id and type. It sends the unused soldier names, the
        /// player's hero details from GetHerosNameInfo, the enemy line-up captured in
        /// ReturnSnatchFight and the enemy icon.
        /// </summary>
        public static void SnatchFightEnd(bool bIsWin)
        {
            //取得我方参与战斗的未使用过的兵种
            string strArmyUnused = "";
            if (SCR_ArmsBtnMgr.InstancePlayer != null)
            {
                List<SCR_ArmsBtn> list = SCR_ArmsBtnMgr.InstancePlayer.f_lstArmsBtn;
                for (int i = 0; i < list.Count; ++i )
                {
                    // A soldier counts as unused when its name is absent from ms_lstUsedHero,
                    // which the ReturnSnatchUsedHero calls fill. Example: buttons A, B, C with
                    // used list {B} give "A,C,", trimmed below to "A,C".
                    if (!ms_lstUsedHero.Contains(list[i].f_sSoldierName))
                    {
                        strArmyUnused += list[i].f_sSoldierName + ",";
                    }
                }
                // Only trims when something was added; with no unused soldiers or no player arms
                // bar, the empty string is sent.
                if (strArmyUnused != "")
                {
                    strArmyUnused = strArmyUnused.Substring(0, strArmyUnused.Length - 1);
                }
            }
            //英雄名称，等级，星级
            string strHeroInfo = GetHerosNameInfo();
            // Indexes by ms_CurFightEnemy, so the enemy must still be in ms_dicEnemyData; a new
            // enemy-list reply between fight start and end that drops it would make this throw.
            string strEnemyIcon = ms_dicEnemyData[ms_CurFightEnemy].m_sEmemyIcon;
            CSGac2GasShellCall.SnatchFightEnd(ms_CurFightEnemy, ms_CurFightType, ms_CurFightID, bIsWin, strHeroInfo, ms_CurEnemyHeros, strArmyUnused, strEnemyIcon);
        }

        /// <summary>
        /// Heroes the server reports as used in this fight; cleared and filled by the two methods
        /// below and by ResetSnatchData, and read by SnatchFightEnd.
        /// </summary>
        public static List<string> ms_lstUsedHero { get; set; }        //本场战斗使用过的英雄
        public static void ReturnSnatchUsedHeroBegin()
        {
            ms_lstUsedHero.Clear();
        }

        public static void ReturnSnatchUsedHero(string sUsedHeroName)
        {
            ms_lstUsedHero.Add(sUsedHeroName);
        }

        /// <summary>
        /// Clears the per-fight type, the enemy line-up and the used-hero list; ms_CurFightID and
        /// ms_CurFightEnemy are kept and cleared only by Reset.
        /// </summary>
        public static void ResetSnatchData()
        {
            ms_CurFightType = "";
            ms_CurEnemyHeros = "";
            ms_lstUsedHero.Clear();
        }

        /// <summary>
        /// Builds one "name/level/star/stage picture" entry per hero in the current field's soldier
        /// group, joined by commas. For example, hero X at level 4, star 2, picture P gives
        /// "X/4/2/P".
        /// </summary>
        private static string GetHerosNameInfo()
        {
            string strInfo = "";
            string sSoldierGroup = CSSoldierGroup.GetSoldierGroup(CSSceneMgr.f_sCurFieldId);
            string[] sSoldierGroups = sSoldierGroup.Split(',');
            // string.Split returns at least one element, so this branch is taken even for an empty
            // group string, which yields one entry with an empty hero name.
            if (sSoldierGroups.Length > 0)
            {
                for (int i = 0; i < sSoldierGroups.Length; ++i)
                {
                    string sHeroName = sSoldierGroups[i];
                    List<string> listHeroInfo = I_Unity2Dll.GetSelectHeroData(sHeroName);
                    string sHeroLevel = listHeroInfo[(int)C2I_SelectHeroKey.Level];
                    string sHeroStar = listHeroInfo[(int)C2I_SelectHeroKey.LevelSub];
                    string sHeroStarPicture = listHeroInfo[(int)C2I_SelectHeroKey.StagePicture];
                    strInfo += (sHeroName + "/" + sHeroLevel + "/"
                        + sHeroStar + "/" + sHeroStarPicture + ",");
                }
                // Drops the trailing comma left by the loop.
                strInfo = strInfo.Substring(0, strInfo.Length - 1);
            }

            return strInfo;
        }
        #endregion

        #region 掠夺日志与战斗结果的通知关系
        /// <summary>
        /// Log rows by battle id, kept apart for the defence log and the snatch log, so
        /// RetSnatchMessage can reach the row the server answered; a later registration for the
        /// same battle id replaces the earlier row.
        /// </summary>
        public static Dictionary<int, SCR_SnatchLogItem> ms_dictDefenceLog = new Dictionary<int, SCR_SnatchLogItem>();
        public static Dictionary<int, SCR_SnatchLogItem> ms_dictSnatchLog = new Dictionary<int, SCR_SnatchLogItem>();
        public static void Regisest(bool bDefence, int uBattleID, SCR_SnatchLogItem goLogItem)
        {
            if (bDefence)
            {
                ms_dictDefenceLog[uBattleID] = goLogItem;
            }
            else
            {
                ms_dictSnatchLog[uBattleID] = goLogItem;
            }
        }

        /// <summary>
        /// Clears every registered row of one kind at once, not a single battle id.
        /// </summary>
        public static void UnRegisest(bool bDefence)
        {
            if (bDefence)
            {
                ms_dictDefenceLog.Clear();
            }
            else
            {
                ms_dictSnatchLog.Clear();
            }
        }

        /// <summary>
        /// A successful reply goes to the defence-log row with true, and a successful message goes
        /// to the snatch-log row with false; an unregistered battle id is ignored. A failure shows
        /// one of two texts chosen by bReply, passing bSuc (false) as the label's success flag.
        /// </summary>
        public static void RetSnatchMessage(bool bSuc, int uBattleID, bool bReply)
        {
            if (bSuc)
            {
                if (bReply)
                {
                    if (ms_dictDefenceLog.ContainsKey(uBattleID))
                    {
                        ms_dictDefenceLog[uBattleID].RetSnatchMessage(true);
                    }
                    return;
                }
                else
                {
                    if (ms_dictSnatchLog.ContainsKey(uBattleID))
                    {
                        ms_dictSnatchLog[uBattleID].RetSnatchMessage(false);
                    }
                    return;
                }
            }
            else
            {
                string sMsg = bReply ? "回复失败" : "留言失败";
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, bSuc, 1.0f);
            }
        }
        #endregion

        #region 掠夺过程中遇到的情况
        /// <summary>
        /// Clears only the fight id and the enemy; the enemy data, fight type and line-up stay
        /// until ResetSnatchData or the next list reply.
        /// </summary>
        public static void Reset()
        {
            ms_CurFightID = 0;
            ms_CurFightEnemy = "";
        }

        /// <summary>
        /// Sets ms_bShowNewMark for the NEW icon, then shows a popup at the fixed local offset
        /// (-350, -200) that Unity destroys after 5 seconds.
        /// </summary>
        public static void ShowSnatchSucInform(string sMasterName)
        {
            ms_bShowNewMark = true;
            //新建游戏对象
            GameObject go = CSPrefabMgr.CreateGameObject("SnatchInform");
            //调整位置
            go.transform.parent = SCR_MainLineRoot.GetTransformParent();
            go.transform.localPosition = new Vector3(-350, -200, 0);
            go.transform.localScale = Vector3.one;

            //修改label信息
            string sSentence = "你被" + sMasterName + "掠夺了！";
            go.GetComponentInChildren<UILabel>().text = sSentence;
            GameObject.Destroy(go, 5.0f);
        }

        /// <summary>
        /// Same popup as ShowSnatchSucInform with the revenge text; both set the NEW mark.
        /// </summary>
        public static void ShowRevengeSucInform(string sSlaveName)
        {
            ms_bShowNewMark = true;
            //新建游戏对象
            GameObject go = CSPrefabMgr.CreateGameObject("SnatchInform");
            //调整位置
            go.transform.parent = SCR_MainLineRoot.GetTransformParent();
            go.transform.localPosition = new Vector3(-350, -200, 0);
            go.transform.localScale = Vector3.one;

            //修改label信息
            string sSentence = sSlaveName + " 反击成功！";
            go.GetComponentInChildren<UILabel>().text = sSentence;
            GameObject.Destroy(go, 5.0f);
        }

        /// <summary>
        /// The message always shows; only on failure is the slave's return time replaced by the
        /// server's uTime and the list redrawn. sSlaveID must be in ms_dicSlaveData or the indexer
        /// throws.
        /// </summary>
        public static void RetReceiveRobotAward(bool bSuc, string sSlaveID, int uTime, string sMsg)
        {
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, bSuc, 1.0f);
            if (!bSuc)
            {
                ms_dicSlaveData[sSlaveID].m_uSlaveTime = uTime;
                if (SCR_SnatchMgr.f_instance != null)
                {
                    SCR_SnatchMgr.f_instance.ShowSlave();
                }
            }
        }

        /// <summary>
        /// Only a successful purchase updates ms_uSlavePos and redraws the slave list; a failure
        /// just shows sMsg.
        /// </summary>
        public static void RetBuySlavePos(bool bSuc, string sMsg, int uPos)
        {
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, bSuc, 1.0f);
            if (bSuc)
            {
                ms_uSlavePos = uPos;
                if (SCR_SnatchMgr.f_instance != null)
                {
                    SCR_SnatchMgr.f_instance.ShowSlave();
                }
            }
        }
        #endregion

        /// <summary>
        /// Handles the enemy info reply. An empty sInfo means success: it stores the fort level,
        /// start MP and population limit, fills the enemy line-up as a robot or a real player, and
        /// records the fight type and enemy with the soldier-refresh manager. It then asks the
        /// fight panel, if present, to open hero selection.
        /// </summary>
        public static void ReturnSnatchFight(string sEnemyHero, int uEnemyLevel, int uEnemyPopulationLimit, int uFortLevel, int uStartMp, string sInfo, string sFightType)
        {
            if (sInfo != "")
            {
                I_Unity2Dll.PlaySound("点击界面错误反馈");
                CSShowWaveLabel.ShowWaveLabel(sInfo, Vector3.zero, false, 1.0f);
            }
            else
            {
                CSPVPMgr.ms_uEnemyFortLevel = uFortLevel;
                CSPVPMgr.ms_uStartMp = uStartMp;
                CSBattlefieldSceneCfg._PVPEnemyPopulationLimit = uEnemyPopulationLimit;

                //是否机器人
                int uConfigId;
                // A line-up that parses as an integer is a robot config id; anything else is
                // treated as a real player's line-up string.
                if (int.TryParse(sEnemyHero, out uConfigId))
                {
                    //如果掠夺的目标是配置好的机器人
                    string sActualHeroConfigNum = "";
                    // The fight type chooses which of three robot tables to read; any other type
                    // leaves the line-up empty.
                    switch (sFightType)
                    {
                        case "食物":
                            sActualHeroConfigNum = CSPVPRobotSoldierRuleCfg.DictTextData1[uConfigId];
                            break;

                        case "金币":
                            sActualHeroConfigNum = CSPVPRobotSoldierRuleCfg.DictTextData2[uConfigId];
                            break;

                        case "卷轴":
                            sActualHeroConfigNum = CSPVPRobotSoldierRuleCfg.DictTextData3[uConfigId];
                            break;

                        default:
                            break;
                    }
                    // Robot tables separate heroes with '/', which are turned into commas here;
                    // for example "A/B" becomes "A,B".
                    CSPVPMgr.ms_sEnemyHero = sActualHeroConfigNum == "" ? "" : sActualHeroConfigNum.Replace("/", ",");

                    CSRefreshSoldiersMgr._isRobot = true;
                    CSRefreshSoldiersMgr._configId = uConfigId;
                    CSRefreshSoldiersMgr._robotLevel = uEnemyLevel;


                    // 取得敌方的兵团信息
                    string[] enemyHeroList = CSPVPMgr.ms_sEnemyHero.Split(',');
                    string enemyInfo = "";
                    if (enemyHeroList.Length > 0)
                    {
                        // Each robot hero is formatted like GetHerosNameInfo's entries, with star
                        // and stage picture derived from the robot level alone, so all heroes
                        // share them. Example: heroes A,B at level 3 give "A/3/s/p,B/3/s/p", where
                        // s and p come from StarLevel(3) and StagePicture(3).
                        for (int i = 0; i < enemyHeroList.Length; ++i)
                        {
                            int star = CSRefreshSoldiersMgr.StarLevel(uEnemyLevel);
                            string picture = CSRefreshSoldiersMgr.StagePicture(uEnemyLevel);
                            enemyInfo += enemyHeroList[i] + "/" + uEnemyLevel + "/"
                                + star + "/" + picture;

                            // The comma goes between entries only, so no trimming is needed
                            // afterwards.
                            if (i != enemyHeroList.Length - 1)
                            {
                                enemyInfo += ",";
                            }
                        }
                    }
                    ms_CurEnemyHeros = enemyInfo;
                }
                else
                {
                    //如果掠夺的目标非机器人
                    CSRefreshSoldiersMgr._isRobot = false;

                    //构造英雄信息
                    string[] SoldierInfoHalf = sEnemyHero.Split(',');
                    // A player's line-up is comma-separated entries of slash-separated fields.
                    // Only the first field, the hero name, goes to CSPVPMgr.ms_sEnemyHero, while
                    // the full string is kept for the fight report and the soldier-refresh
                    // manager. Example: "X/5/2/P,Y/4/1/Q" gives "X,Y".
                    string strHead = "";
                    if (SoldierInfoHalf.Length > 0)
                    {
                        for (int i = 0; i < SoldierInfoHalf.Length; ++i)
                        {
                            string[] strInfo = SoldierInfoHalf[i].Split('/');
                            strHead += strInfo[0];
                            if (i != SoldierInfoHalf.Length - 1)
                            {
                                strHead += ",";
                            }
                        }
                    }

                    CSPVPMgr.ms_sEnemyHero = strHead;
                    ms_CurEnemyHeros = sEnemyHero;
                    CSRefreshSoldiersMgr._pvpPlayerSoldierInfo = sEnemyHero;
                }

                //设置是哪一种类型的Robot遭遇
                CSRefreshSoldiersMgr.instance.SetEnemyPvpInfo(sFightType, ms_CurFightEnemy);

                // The fight panel is optional here; without it the enemy state is still stored but
                // no hero selection opens.
                if (SCR_SnatchFight.f_instance != null)
                {
                    SCR_SnatchFight.f_instance.CreateSelectHero();
                }
            }
        }

        /// <summary>
        /// Stores the server's fight outcome and the ids it returns, including the previous enemy
        /// id, then tells the panel manager the battle is over with the win flag and type.
        /// </summary>
        public static void ReturnSnatchFightEnd(bool bSnatchSuc, string sEnemyID, int uCurFightID, string sPreEnemyID, bool bIsWin, string sSnatchType)
        {
            ms_bSnatchSuc = bSnatchSuc;
            ms_CurFightEnemy = sEnemyID;
            ms_CurFightID = uCurFightID;
            ms_sPreEnemyID = sPreEnemyID;
            SCR_UIPanelMgr.SetSnatchBattleOver(bIsWin,sSnatchType);
        }

        #region 自动送出阵容
        /// <summary>
        /// Auto-fills the three defence queues with the player's strongest heroes, but only when
        /// uCurLevel equals the configured level; any lower or higher level returns early.
        /// </summary>
        public static void AutoSetDefenceLine(int uCurLevel)
        {
            int autolevel = CSActivitiesValueCfg.GetData("掠夺可匹配到真人玩家等级限制").f_uNum;
            if (uCurLevel < autolevel || uCurLevel > autolevel)
            {
                return;
            }

            // 未解锁的兵种(隐藏兵种)
            string sUnlockedHeroes = CSInitHeroData.GetAllUnlockedHeroName();
            // No unlocked heroes means nothing to send.
            if (sUnlockedHeroes.Length == 0)
            {
                return;
            }
            List<string> lstUnlockedHeroes = new List<string>();

            string[] sHeros = sUnlockedHeroes.Split(',');
            int sHeroLength = sHeros.Length;
            for (int i = 0; i < sHeroLength; ++i)
            {
                // Heroes whose configured system soldier type is "系统兵种" are left out of the
                // line-ups.
                if (CSSoldierCfg.GetData(sHeros[i]).f_sSystemSoldierType != "系统兵种")
                {
                    lstUnlockedHeroes.Add(sHeros[i]);
                }
            }

            sHeroLength = lstUnlockedHeroes.Count;
            // Fight values are kept in a parallel array so the sort below can swap them together
            // with the names.
            int[] arrHeroData = new int[sHeroLength];
            for (int i = 0; i < sHeroLength; ++i)
            {
                arrHeroData[i] = CSHeroProperyData.GetSoliderFightValue(lstUnlockedHeroes[i]);
            }

            // 按战斗力从大到小排序
            int nTempData = 0;
            string sTempHero = "";
            // Exchange sort, highest first: each position i takes the largest remaining value by
            // swapping with any larger one after it. Example: values 3,9,5 become 9,3,5 at i = 0
            // and 9,5,3 at i = 1.
            for (int i = 0; i < sHeroLength - 1; ++i)
            {
                for (int j = i; j < sHeroLength; ++j)
                {
                    if (arrHeroData[i] < arrHeroData[j])
                    {
                        nTempData = arrHeroData[i];
                        arrHeroData[i] = arrHeroData[j];
                        arrHeroData[j] = nTempData;

                        sTempHero = lstUnlockedHeroes[i];
                        lstUnlockedHeroes[i] = lstUnlockedHeroes[j];
                        lstUnlockedHeroes[j] = sTempHero;
                    }
                }
            }
            //文本表优先级为粮仓，金矿，轴矿，——先将战斗力最高的兵种分配到粮仓
            string[] strKeys = CSActivitiesStrValueCfg.GetData("可掠夺资源顺序").f_sValue.Split(',');
            // The first three entries of the configured resource order name the queues; i0 marks
            // where the next queue starts in the sorted list.
            string str = "";
            int i0 = 0;
            {
                int nHeroesLength;
                int j0, i00;
                // Each queue takes up to five heroes in sorted order, but stops early enough to
                // leave one hero for each later queue, since nHeroesLength is the count minus the
                // queues still to fill. With 7 heroes, queue 0 gets 0-4, queue 1 gets 5 and queue
                // 2 gets 6. With 2 heroes, queue 0 is empty and queues 1 and 2 get one each.
                for (int i = 0; i < 3; ++i)
                {
                    str = "";
                    nHeroesLength = sHeroLength - (2 - i);
                    j0 = i0;
                    i00 = j0 + 5;
                    i00 = i00 > nHeroesLength ? nHeroesLength : i00;
                    // The next queue starts where this one ended.
                    i0 = i00;
                    if (j0 < i00)
                    {
                        for (int j = j0; j < i00; ++j)
                        {
                            str += lstUnlockedHeroes[j];
                            if (j < i00 - 1)
                            {
                                str += ",";
                            }
                        }
                        CSGac2GasShellCall.SaveSnatchDefenceHero( strKeys[i], str);
                    }
                    else
                    {
                        // An empty range sends nothing for that queue and only logs.
                        Debug.Log("糟糕啊，有空阵容..");
                    }
                }
            }

        }
        #endregion
    }
}
