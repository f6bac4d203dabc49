/*
 * Reads the PrefabCfg table once into a lookup by name and a list per scene, then runs the preload
 * that comes before a scene is entered. Load resets its tracking state and switches to the loading
 * scene. It then works out which character prefabs the current battlefield needs through
 * GetLoadCharacterPrefabList and AddLoadCharacterPrefabNameList, and issues one resource request
 * per distinct qualifying name. Each request callback registers its prefab with the prefab manager
 * according to its type. The callback that completes the count passes the collected character,
 * 大头狗攻击替身, 选兵角色 and 基地 prefabs to AddEffect, and AddEffectCallBack counts those completions down
 * before loading the target scene. The static counters and flags are shared by Load, its
 * callbacks, AddEffectCallBack and DebugLoadFaildMsg.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using GameEngine;
using GameEngine.Loader;
using GameLogic;
using GameLogic.Load;
using GameLogic.Scene;
using GameEngine.Pool;
using GameLogic.Common;
using GameLogic.Scene.BattleScene.BattleAddSoldier;
using GameLogic.Config.MultiLevelMatEffect;

namespace GameLogic.Config
{
    /// <summary>
    /// 预设配置信息类。
    /// </summary>
    public class CSPrefabCfg
    {
        /// <summary>
        /// Debug数。
        /// </summary>
        private static int ms_uDebugNum = 0;

        /// <summary>
        /// 加载特效数。
        /// </summary>
        private static int ms_uAddEffectCount = 0;

        /// <summary>
        /// 进入准备状态。
        /// </summary>
        private static bool ms_bReadyInit = false;

        /// <summary>
        /// 所有预设加入。
        /// </summary>
        private static bool ms_bAllAdd = false;

        #region 配置表读取数据

        /// <summary>
        /// 预设路径。
        /// </summary>
        private string m_sResPath;

        /// <summary>
        /// 预设名称。
        /// </summary>
        private string m_sName;

        /// <summary>
        /// 预设类型：角色、特效或音效。
        /// </summary>
        private string m_Type;

        /// <summary>
        /// 预设数量限制。
        /// </summary>
        private int m_iLimit;

        /// <summary>
        /// 预留对象池大小。
        /// </summary>
        private int m_uPreAlloc;

        /// <summary>
        /// 多极特效标识
        /// </summary>
        private bool m_bMultiLevel = false;

        /// <summary>
        /// 超出预设数量的时候，处理
        /// </summary>
        private string m_sChangeLimit;

        /// <summary>
        /// 属于哪个场景的预设体
        /// </summary>
        private string m_sPrefabSceneName;

        /// <summary>
        /// 保存所有场景预设体信息
        /// </summary>
        private static Dictionary<string, List<CSPrefabCfg>> ms_dicScenePrefabData;

        /// <summary>
        /// 游戏数据集合。
        /// </summary>
        private static Dictionary<string, CSPrefabCfg> ms_dictTextData;
        #endregion

        /// <summary>
        /// 下个预加载关卡名字
        /// </summary>
        static string m_sPreLoadSceneName;

        /// <summary>
        /// 已经加载文件类型
        /// </summary>
        static List<string> m_lstAlreadlyLoadFile = new List<string>();

        /// <summary>
        /// 已经加载名字预设
        /// </summary>
        static Dictionary<string, bool> m_dicAlreadlyLoadPrefabName = new Dictionary<string, bool>();

        /// <summary>
        /// 加载特效配置信息
        /// </summary>
        static bool m_bIsLoadPrefab = false;

        /// <summary>
        /// 预设加载的路径
        /// </summary>
        static string ms_LoadPath;

        /// <summary>
        /// 初始化静态数据。
        /// </summary>
        static CSPrefabCfg()
        {
            // Both maps are filled only here, so every lookup and every Load sees the table
            // exactly as it was read when the class was first used.
            ms_dictTextData = new Dictionary<string, CSPrefabCfg>();
            ms_dicScenePrefabData=new Dictionary<string,List<CSPrefabCfg>>();
            // The loop below starts at index 1, so entry 0 of the returned list is never turned
            // into a prefab record; each column is read by its header text.
            List<Dictionary<string, string>> lstData = CSCfgLoad.LoadTxtData("PrefabCfg");

            for (int i = 1; i < lstData.Count; i++)
            {
                CSPrefabCfg data = new CSPrefabCfg();

                data.m_sResPath = lstData[i]["resPath"];
                data.m_sName = lstData[i]["name"];
                data.m_Type = lstData[i]["type"];
                // The limit and preAlloc cells must hold integer text; int.Parse throws otherwise,
                // and an exception in a static constructor surfaces as a
                // TypeInitializationException on every later use of the class.
                data.m_iLimit = int.Parse(lstData[i]["limit"]);
                data.m_sChangeLimit = lstData[i]["changeLimit"];
                // Only the exact text "1" marks a prefab as multi-level; any other value,
                // including an empty cell, leaves it false.
                data.m_bMultiLevel = lstData[i]["multilevel"] == "1";
                data.m_uPreAlloc = int.Parse(lstData[i]["preAlloc"]);
                data.m_sPrefabSceneName= lstData[i]["所在场景"];
                // The map is keyed by name, so a later row with the same name replaces the earlier
                // one here, while both rows can still sit in the scene lists.
                ms_dictTextData[data.m_sName] = data;
                // A null result, from an empty scene cell, means the row belongs to no scene and
                // can only be reached through GetData.
                string[] sceneName = GetPrefabSceneName(data.m_sPrefabSceneName);
                if(sceneName != null)
                {
                    for (int j = 0; j < sceneName.Length; j++)
                    {
                        // Rows whose preAlloc is below -1 are kept out of every scene list, so
                        // Load never preloads them, yet GetData still returns them.
                        if (data.m_uPreAlloc >= -1)
                        {
                            if (!ms_dicScenePrefabData.ContainsKey(sceneName[j]))
                                ms_dicScenePrefabData[sceneName[j]] = new List<CSPrefabCfg>();
                            // A scene named twice in one cell receives the same record twice;
                            // Load's bookkeeping by name still issues only one request for it.
                            ms_dicScenePrefabData[sceneName[j]].Add(data);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取数据。
        /// </summary>
        /// <param name="sPrefabName">预设名称</param>
        public static CSPrefabCfg GetData(string sPrefabName)
        {
            // A missing name logs an error and yields null rather than throwing, so callers must
            // check the result.
            if (ms_dictTextData.ContainsKey(sPrefabName))
                return ms_dictTextData[sPrefabName];

            UnityEngine.Debug.LogError("预设表PrefabCfg中不存在名称为：" + sPrefabName + "的预设");
            return null;
        }

        /// <summary>
        /// 获取场景预设体信息
        /// </summary>
        public static Dictionary<string, List<CSPrefabCfg>> GetScenePrefabData
        {
            // Returns the live map itself, so any change a caller makes to it alters what Load
            // preloads.
            get { return ms_dicScenePrefabData; }
        }

        #region 属性方法

        public string f_sResPath
        {
            get { return m_sResPath; }
        }
        public string f_sPrefabSceneName
        {
            get { return m_sPrefabSceneName; }
        }
        public int f_iLimit
        {
            get { return m_iLimit; }
        }

        public string f_sChangeLimit
        {
            get { return m_sChangeLimit; }
        }

        /// <summary>
        /// 获取预留对象池大小
        /// </summary>
        public int f_uPreAlloc
        {
            // -1 still admits a row to the scene lists; only values below -1 exclude it from
            // preloading.
            get { return m_uPreAlloc; }
        }
        #endregion

        /// <summary>
        /// 获取预设所在场景，用，连接的
        /// </summary>
        /// <param name="sPrefabSceneNameStr"></param>
        static string[] GetPrefabSceneName(string sPrefabSceneNameStr)
        {
            // An empty cell yields null rather than an empty array. A non-empty value needs at
            // least two characters, because the first and last characters are dropped before
            // splitting.
            if (sPrefabSceneNameStr.Length > 0)
            {
                sPrefabSceneNameStr = sPrefabSceneNameStr.Substring(1, sPrefabSceneNameStr.Length - 2);
                // Example: "(a,,b)" becomes "a,,b" and then the two names a and b, because
                // RemoveEmptyEntries drops the empty piece; spaces around names are not trimmed.
                string[] arrPrefabSceneName = sPrefabSceneNameStr.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
                return arrPrefabSceneName;
            }
            return null;
        }

        /// <summary>
        /// 加载要是特效的名字和角色名字
        /// </summary>
        static List<string> AddLoadCharacterPrefabNameList(List<string> lstCharacterPrefabName, string sHeroName)
        {
            // When the soldier lookup returns null, the list comes back unchanged.
            CSSoldierCfg heroData = CSSoldierCfg.GetData(sHeroName);
            if (heroData == null)
            {
                return lstCharacterPrefabName;
            }
            // The main prefab and each extra prefab are appended only if absent, so overlapping
            // soldiers never duplicate a name; the same list instance is changed and returned.
            if (!lstCharacterPrefabName.Contains(heroData.prefabName))
            {
                lstCharacterPrefabName.Add(heroData.prefabName);
            }
            for (int i = 0; i < heroData.f_lstOtherPrefabName.Count; i++)
            {
                if (!lstCharacterPrefabName.Contains(heroData.f_lstOtherPrefabName[i]))
                {
                    lstCharacterPrefabName.Add(heroData.f_lstOtherPrefabName[i]);
                }
            }
            return lstCharacterPrefabName;
        }

        /// <summary>
        /// 获取这些场景需要加载的角色预设体名称列表
        /// </summary>
        static List<string> GetLoadCharacterPrefabList(List<CSPrefabCfg> lstScenePrefab)
        {
            // Collects the names of 角色 rows that Load may request; rows of other types are
            // filtered in Load itself.
            List<string> lstCharacterPrefabName = new List<string>();

            // fieldId is the battlefield's refresh-soldier type, not the field id. It keys the
            // match-MP list and the battle-start list below. This lookup runs before the null
            // check on f_sCurFieldId, so the current field must already have a battlefield scene
            // config.
            string fieldId = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_sRefreshSoldierType;            
            
            //计算角色的
            for (int i = 0; i < lstScenePrefab.Count; i++)
            {
                //预设名字和预设类型
                string type = lstScenePrefab[i].m_Type;
                string name = lstScenePrefab[i].m_sName;

                // The soldier gathering below repeats for every 角色 row in the scene list and is
                // skipped entirely when there is none. The row's own name is unused here, and
                // because names are deduplicated the repeats yield the same result.
                if (CSSceneMgr.f_sCurFieldId != null)
                {
                    if (type == "角色")
                    {
                        //加载反击部队兵种 
                        CSBattlefieldSoliderCfg _BattlefieldSoliderData = CSBattlefieldSoliderCfg.GetData(CSSceneMgr.f_sCurFieldId);
                        // soliderList merges three sources: the refresh AI list, the battlefield
                        // soldier array (each entry added only if absent) and the match-MP list
                        // (appended without a check, which is harmless once the names pass through
                        // AddLoadCharacterPrefabNameList).
                        List<string> soliderList = CSRefreshSoldierAICfg.GetSolidersList(CSSceneMgr.f_sCurFieldId);
                        if (soliderList == null)
                        {
                            soliderList = new List<string>();
                        }
                        if (_BattlefieldSoliderData != null)
                        {
                            string[] arrSolider = _BattlefieldSoliderData.f_arrSolider;
                            if (arrSolider == null)
                            {
                                arrSolider = new string[] { };
                            }
                            for (int j = 0; j < arrSolider.Length; j++)
                            {
                                if (!soliderList.Contains(arrSolider[j]))
                                {
                                    soliderList.Add(arrSolider[j]);
                                }
                            }
                        }

                        //加载对战反击部队兵种 
                        List<string> matchMpSoliderList = CSMatchMpRefreshSoliderCfg.GetSolidersList(fieldId);
                        if (matchMpSoliderList != null)
                        {
                            for (int j = 0; j < matchMpSoliderList.Count; j++)
                            {
                                soliderList.Add(matchMpSoliderList[j]);
                            }
                        }
                        //加载斗士连连连兵种
                        string sSoliderGroup = GameLogic.Scene.SoldierGroup.CSSoldierGroup.GetSoldierGroup(CSSceneMgr.f_sCurFieldId);

                        // The mining soldier is requested for every scene that has at least one 角色
                        // row.
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "采矿兵");

                        // The soldier group is a comma-separated string of soldier names; an empty
                        // string adds nothing.
                        if (sSoliderGroup.Length > 0)
                        {
                            string[] sArrSolider = sSoliderGroup.Split(',');
                            for (int j = 0; j < sArrSolider.Length; j++)
                            {
                                lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, sArrSolider[j]);
                            }
                        }                        

                        if (soliderList != null && soliderList.Count > 0)
                        {
                            for (int j = 0; j < soliderList.Count; j++)
                            {
                                lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, soliderList[j]);
                            }
                        }
                    }
                }
            }

            //添加战斗开始携带兵种
            List<CSBattleStartRefreshSoldierCfg> lstBattleStartRefreshSolider = CSBattleStartRefreshSoldierCfg.GetData(fieldId);
            // Battle-start soldiers are added for every scene, keyed by the refresh-soldier type;
            // a null list adds nothing.
            if (lstBattleStartRefreshSolider != null)
            {
                int lstBattleStartRefreshSoliderCount = lstBattleStartRefreshSolider.Count;
                for (int i = 0; i < lstBattleStartRefreshSoliderCount; i++)
                {
                    lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, lstBattleStartRefreshSolider[i].f_sSoldierName);
                }
            }            

            //预加载特定关卡角色           
            switch (CSSceneMgr.f_sCurFieldId)
            {                
                // These field ids need characters that come from the battle managers' current
                // state, so that state must be set before Load is called.
                case "battleShow":                    
                    List<string> lstBattleShowName = GameLogic.Scene.CSBattleShowMgr.f_lstBattleShowName;
                    // Each active battle show name contributes every soldier in its sequence.
                    for (int i = 0; i < lstBattleShowName.Count; i++)
                    {
                        List<CSBattleShowCfg> lstBattleShowData = CSBattleShowCfg.GetBattleShowData(lstBattleShowName[i]);
                        //序列创建的兵
                        for (int j = 0; j < lstBattleShowData.Count; j++)
                        {

                            lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, lstBattleShowData[j].f_sSoldierName);
                        }
                    }
                    break;
                case "OneVSSeven":
                    // ms_sEnemyHero is a comma-separated list; for example "A,B" requests the
                    // prefabs of both A and B.
                    string strBattlefieldenemyHeroName = GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_sEnemyHero;//对手对战				
                    string[] sBattlefieldenemyHeroName = strBattlefieldenemyHeroName.Split(new char[] { ',' });
                    for (int j = 0; j < sBattlefieldenemyHeroName.Length; j++)
                    {
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, sBattlefieldenemyHeroName[j]);
                    }
                    //单挑战斗 英雄和士兵预设加载						
                    for (int j = 0; j < GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_sSoldierName.Length; j++)
                    {
                        // Both the player's soldier array and the enemy's soldier array are added
                        // for this mode.
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_sSoldierName[j]);
                    }
                    for (int j = 0; j < GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_sEnemySoldierName.Length; j++)
                    {
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_sEnemySoldierName[j]);
                    }
                    break;
                case "pvp0":
                case "Snatch":
                    // pvp0 and Snatch add only the enemy heroes, split on commas as above.
                    string _Battlefieldenemy = GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_sEnemyHero;
                    string[] _BattlefieldenemyArr = _Battlefieldenemy.Split(new char[] { ',' });
                    for (int j = 0; j < _BattlefieldenemyArr.Length; j++)
                    {
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, _BattlefieldenemyArr[j]);
                    }
                    break;
                case "普通1_1":
                    // The soldiers of the "序幕兵" battle show sequence are preloaded for this level.
                    List<CSBattleShowCfg> lstBattleShowCfg = CSBattleShowCfg.GetBattleShowData("序幕兵");
                    //序列创建的兵
                    for (int j = 0; j < lstBattleShowCfg.Count; j++)
                    {
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, lstBattleShowCfg[j].f_sSoldierName);
                    }
                    break;
                default:
                    // Other field ids are matched by substring, and the first match wins: an id
                    // containing both "threeMinutes" and "Woodcutting" gets only the threeMinutes
                    // heroes.
                    if (CSSceneMgr.f_sCurFieldId.Contains("threeMinutes"))
                    {
                        List<string> lstHeroName = GameLogic.Scene.BattleScene.Activities.CSThreeMinutes._sHeroNames;
                        for (int j = 0; j < lstHeroName.Count; j++)
                        {
                            lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, lstHeroName[j]);
                        }
                    }
                    else if (CSSceneMgr.f_sCurFieldId.Contains("FightThreeHeadsDragon"))
                    {
                        for (int j = 0; j < CSFightThreeHeadsDragonSoldierCfg.OnBattleSoldiers.Count; j++)
                        {
                            lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, CSFightThreeHeadsDragonSoldierCfg.OnBattleSoldiers[j]);
                        }
                    }
                    else if (CSSceneMgr.f_sCurFieldId.Contains("NewGamingType"))
                    {
                        //岩浆龙龟
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "岩浆龙龟");
                    }
                    else if (CSSceneMgr.f_sCurFieldId.Contains("Woodcutting"))
                    {
                        // The Woodcutting mode needs a fixed roster, listed here by soldier name.
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "木头");

                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "恐龙");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "小狗");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "投石机");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "大头狗");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "飞机");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "人间大炮");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "小火龙");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "蛋壳");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "热气球");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "治疗");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "仙人掌");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "骷髅");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "雷神");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "骑士");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "尖叫鸡");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "蓝精灵");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "忍者");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "龙龟");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "木桶");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "小恶魔");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "冰龙");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "小钢炮");
                        lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "英雄");                                               
                    }
                    break;
            }
            //添加热加载英雄
            if (CSBattleAddSoldier.ms_BattleAddEventCfg != null)
            {
                // Soldiers that can be added during battle are preloaded only when an add-soldier
                // event config is present.
                for (int i = 0; i < CSBattleAddSoldier.ms_lstSoldierName.Count; i++)
                {
                    lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, CSBattleAddSoldier.ms_lstSoldierName[i]);
                }
            }
            //增加循环攻击模型蓝精灵预加载
            lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "蓝精灵");
            // Like the 蓝精灵 line above, these fixed names are added for every scene, after all the
            // names that depend on the mode.
            lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "英雄");
            //蜈蚣战车
            lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "铁弹"); 
            //多普通小怪
            lstCharacterPrefabName = AddLoadCharacterPrefabNameList(lstCharacterPrefabName, "羊羊羊");
            // Names without a matching 角色 row in the scene list have no effect, because Load only
            // requests rows from that list.
            return lstCharacterPrefabName;
        }

        /// <summary>
        /// 清除已经加载的特效数据
        /// </summary>
        public static void ClearLoadedEffectPrefabData()
        {
            // Works only on the "battleScene" list, and that key must exist in the scene map.
            string preLoadSceneName = "battleScene";
            for (int i = 0; i < ms_dicScenePrefabData[preLoadSceneName].Count; i++)
            {
                string sName = ms_dicScenePrefabData[preLoadSceneName][i].m_sName;
                string sType = ms_dicScenePrefabData[preLoadSceneName][i].m_Type;
                bool bMultiLevel = ms_dicScenePrefabData[preLoadSceneName][i].m_bMultiLevel;
                // Type is tested with Contains, so any type text that includes 特效 qualifies, but
                // only multi-level entries are dropped.
                if (sType.Contains("特效"))
                {
                    if (bMultiLevel)
                    {                        
                        if (m_dicAlreadlyLoadPrefabName.ContainsKey(sName))
                        {
                            // Removing the name from both tracking collections makes it count as
                            // not loaded. The pool returned by FindPrefabPool is used without a
                            // null check, so any name marked loaded must have a pool.
                            m_dicAlreadlyLoadPrefabName.Remove(sName);
                            m_lstAlreadlyLoadFile.Remove(sName);
                            CSPoolManager.f_instance.FindPrefabPool(sName).Poll();
                            CSPoolManager.f_instance.RemovePrefabPool(sName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 读取文件。
        /// </summary>
        /// <param name="fileName">文件名。</param>
        public static void Load(string fileName,string sPreLoadSceneName)
        {
            // Scene assets and pools are prepared first; after that, all per-load tracking is
            // cleared so nothing from an earlier Load counts as already loaded.
            CSAssetBundleData.PreLoadSceneAseet();

            CSPoolManager.f_instance.OnPreLoadLevel();

            m_lstAlreadlyLoadFile.Clear();
            CSPrefabMgr.f_instance.ClearDicPrefabs();
            m_dicAlreadlyLoadPrefabName.Clear();

            m_sPreLoadSceneName = sPreLoadSceneName;
            // m_bIsLoadPrefab records whether this call issues any request, and ms_bReadyInit
            // keeps AddEffectCallBack from loading the scene twice; ms_uAddEffectCount is not
            // reset here.
            m_bIsLoadPrefab = false;
            ms_bReadyInit = false;
            SCR_GameMain.SetPlatForm(sPreLoadSceneName);

            Dictionary<string, CSCharacterPrefab> dictCharacterPrefabs = new Dictionary<string, CSCharacterPrefab>();
            Dictionary<string, GameObject> dictEffectPrefabs = new Dictionary<string, GameObject>();
            Dictionary<string, GameObject> dictModelShowPrefabs = new Dictionary<string, GameObject>();
            // sPreLoadSceneName must be a key of the scene map. The character list depends on
            // CSSceneMgr.f_sCurFieldId and the battle managers' state at this moment.
            List<string> lstCharacterPrefabName = GetLoadCharacterPrefabList(ms_dicScenePrefabData[sPreLoadSceneName]);

            // uNewPrefabCount is the number of callbacks to wait for and uLoadedCount the number
            // received so far; every callback closure below captures and shares both.
            int uNewPrefabCount = 0;
            int uLoadedCount = 0;

            // The first pass counts distinct qualifying names and marks each false, meaning
            // counted but not yet requested. Example: an effect X listed twice plus a character C
            // missing from the character list gives a count of 1. The request test below uses the
            // same condition, so the number of requests matches this count.
            for (int i = 0; i < ms_dicScenePrefabData[sPreLoadSceneName].Count; i++)
            {
                string sName = ms_dicScenePrefabData[sPreLoadSceneName][i].m_sName;
                string sType = ms_dicScenePrefabData[sPreLoadSceneName][i].m_Type;
                bool bMultiLevel = ms_dicScenePrefabData[sPreLoadSceneName][i].m_bMultiLevel;
                if (sType != "角色" || lstCharacterPrefabName.Contains(sName))
                {
                    if (!m_dicAlreadlyLoadPrefabName.ContainsKey(sName))
                    {
                        m_dicAlreadlyLoadPrefabName[sName] = false;
                        uNewPrefabCount++;
                    }
                }
            }

            // The loading scene is requested before any resource request is issued.
            Application.LoadLevel("loadingScene");

            // The second pass issues the requests. Each iteration declares its own locals, so each
            // callback closure sees the path, name, type and limits of its own row.
            for (int i = 0; i < ms_dicScenePrefabData[sPreLoadSceneName].Count; i++)
            {
                string sResPath = ms_dicScenePrefabData[sPreLoadSceneName][i].m_sResPath;
                string sName = ms_dicScenePrefabData[sPreLoadSceneName][i].m_sName;
                string sType = ms_dicScenePrefabData[sPreLoadSceneName][i].m_Type;
                int iLimit = ms_dicScenePrefabData[sPreLoadSceneName][i].m_iLimit;
                string sChangeLimit = ms_dicScenePrefabData[sPreLoadSceneName][i].m_sChangeLimit;
                int uPreAlloc = ms_dicScenePrefabData[sPreLoadSceneName][i].m_uPreAlloc;
                bool bMultiLevel = ms_dicScenePrefabData[sPreLoadSceneName][i].m_bMultiLevel;
                // A multi-level effect picks a path variant by the current effect quality: low
                // appends "_Di", middle appends "_Zhong", and any other level keeps the base path.
                // Example: base "Fx/Hit" at middle quality becomes "Fx/Hit_Zhong".
                if (bMultiLevel)
                {                    
                    if (sType.Contains("特效"))
                    {
                        if (CSMultiLevelMatEffect.f_CurEffectComplexLevel == EEffectComplexLevel.eECL_Low)
                        {
                            sResPath = sResPath + "_Di";
                        }
                        else if (CSMultiLevelMatEffect.f_CurEffectComplexLevel == EEffectComplexLevel.eECL_Middle)
                        {
                            sResPath = sResPath + "_Zhong";
                        }
                    }
                }
                                                          
                // Runs once for each issued request. It registers the prefab by type, and the
                // callback that brings the count to the total starts the AddEffect phase.
                SCR_ResourcesLoad.ResourcesLoadCallback callback = delegate(UnityEngine.Object objPre)
                {
                    // The load counter is bumped before the null check, so a failed load still
                    // counts toward uNewPrefabCount. It skips registration but still reaches the
                    // final check, so it can be the one that finishes the preload.
                    uLoadedCount++;

                    if (objPre == null || objPre.name == null || objPre.name == "")
                    {                        
                        // ms_LoadPath holds the path of the most recently issued request, which
                        // may differ from this callback's path; the next message names this
                        // callback's own sResPath.
                        Debug.Log("如果报错可能是:" + ms_LoadPath + "预设不存在，或者预设本身是出了什么问题");                        
                    }
                    GameObject gameObjectPrefab = objPre as GameObject;

                    if (gameObjectPrefab == null)
                    {
                        Debug.Log("找不到预设资源：" + sResPath);
                    }
                    // A prefab is registered at most once per name in each load;
                    // m_lstAlreadlyLoadFile lists the names whose prefab actually arrived.
                    if (gameObjectPrefab != null && !m_lstAlreadlyLoadFile.Contains(sName))
                    {                        
                        m_lstAlreadlyLoadFile.Add(sName);
                        // Types are matched exactly here. Character prefabs are only collected at
                        // this point and registered in the AddEffect phase, while effects and
                        // audio are registered immediately.
                        switch (sType)
                        {
                            case "角色":
                                dictCharacterPrefabs[sName] = new CSCharacterPrefab(gameObjectPrefab, uPreAlloc);
                                break;
                            case "特效":
                                CSPrefabMgr.f_instance.AddEffectPrefab(gameObjectPrefab, sName, iLimit, uPreAlloc, sChangeLimit);
                                CSEffectData.AddEffectData(new CSEffectData(sName));
                                break;
                            case "音效":
                                CSPrefabMgr.f_instance.AddAudioPrefab(gameObjectPrefab, sName, iLimit, uPreAlloc);
                                break;
                            // Every other type goes to AddPrefab; 大头狗攻击替身, 选兵角色 and 基地 are also
                            // collected for the AddEffect phase.
                            default:
                                if (sType == "大头狗攻击替身")
                                {
                                    dictEffectPrefabs[sName] = gameObjectPrefab;
                                }
                                if (sType == "选兵角色")
                                {
                                    dictModelShowPrefabs[sName] = gameObjectPrefab;
                                }
                                if (sType == "基地")
                                {
                                    dictModelShowPrefabs[sName] = gameObjectPrefab;
                                }
                                CSPrefabMgr.f_instance.AddPrefab(gameObjectPrefab, sName, iLimit, uPreAlloc);
                                break;
                        }
                    }
                    // True only for the callback that raises the count to uNewPrefabCount,
                    // whichever request that is.
                    if (uLoadedCount == uNewPrefabCount)
                    {
                        // uSum counts the items handed to AddEffect across the three maps.
                        // ms_uAddEffectCount is raised before each AddEffect call and lowered in
                        // AddEffectCallBack. Example: 2 effect, 1 character and 0 model prefabs
                        // make a total of 3, and ms_bAllAdd turns true when uSum reaches 3, just
                        // before the third AddEffect.
                        int uSum = 0;
                        ms_uDebugNum = 0;
                        foreach (string key in dictEffectPrefabs.Keys)
                        {
                            uSum++;
                            ms_uDebugNum++;
                            ms_uAddEffectCount++;

                            if (uSum == dictEffectPrefabs.Count + dictCharacterPrefabs.Count + dictModelShowPrefabs.Count)
                            {
                                ms_bAllAdd = true;
                            }
                            CSPrefabMgr.f_instance.AddEffect(dictEffectPrefabs[key], key, AddEffectCallBack);
                        }

                        foreach (string key in dictCharacterPrefabs.Keys)
                        {
                            uSum++;
                            ms_uDebugNum++;
                            ms_uAddEffectCount++;

                            if (uSum == dictEffectPrefabs.Count + dictCharacterPrefabs.Count + dictModelShowPrefabs.Count)
                            {
                                ms_bAllAdd = true;
                            }
                            CSPrefabMgr.f_instance.AddEffect(dictCharacterPrefabs[key].f_gameObject, key, AddEffectCallBack);
                            // Each character prefab is passed to AddEffect and then registered
                            // with its own preAlloc size.
                            CSPrefabMgr.f_instance.AddCharacterPrefab(dictCharacterPrefabs[key].f_gameObject, key, dictCharacterPrefabs[key].f_uPreAlloc);
                        }
                        foreach (string key in dictModelShowPrefabs.Keys)
                        {
                            uSum++;
                            ms_uDebugNum++;
                            ms_uAddEffectCount++;

                            if (uSum == dictEffectPrefabs.Count + dictCharacterPrefabs.Count + dictModelShowPrefabs.Count)
                            {
                                ms_bAllAdd = true;
                            }
                            CSPrefabMgr.f_instance.AddEffect(dictModelShowPrefabs[key], key, AddEffectCallBack);
                        }

                        // When nothing was collected, no AddEffectCallBack will come, so the
                        // target scene is loaded directly from here.
                        if (uSum <= 0)
                        {
                            CSSceneMgr.LoadLevel(m_sPreLoadSceneName);
                        }
                    }
                };
                //初始化需要预设
                if ((sType != "角色" || lstCharacterPrefabName.Contains(sName)) && (!m_dicAlreadlyLoadPrefabName.ContainsKey(sName) || !m_dicAlreadlyLoadPrefabName[sName]))
                {
                    // Marking the name true at its first request means a later row with the same
                    // name in this list issues no second request.
                    m_bIsLoadPrefab = true;
                    m_dicAlreadlyLoadPrefabName[sName] = true;
                    ms_LoadPath = sResPath;
                    SCR_ResourcesLoad.ResourcesLoad(callback, sResPath, typeof(GameObject));
                }
            }
            // When no row qualified, no callback will ever run, so the target scene is loaded at
            // once.
            if (!m_bIsLoadPrefab)
            {
                CSSceneMgr.LoadLevel(m_sPreLoadSceneName);
            }
        }
        /// <summary>
        /// 加载预设回调。
        /// </summary>
        private static void AddEffectCallBack()
        {
            // Counts down one finished AddEffect. The scene loads only when the count is at or
            // below zero, ms_bAllAdd is set, the main game instance exists and the scene has not
            // yet been loaded.
            ms_uAddEffectCount--;

            if (ms_uAddEffectCount <= 0 && ms_bAllAdd && SCR_GameMain.f_instance != null && !ms_bReadyInit)
            {
                // Clearing ms_bAllAdd and setting ms_bReadyInit stop later callbacks from loading
                // the scene again until the next Load resets ms_bReadyInit.
                ms_bAllAdd = false;
                ms_bReadyInit = true;
                CSSceneMgr.LoadLevel(m_sPreLoadSceneName);
            }
        }

        public static string f_sPreLoadSceneName
        {
            // The target scene named by the most recent Load.
            get { return m_sPreLoadSceneName; }
            
        }

        public static void DebugLoadFaildMsg()
        {
            // Prints the values that gate the final scene load, for tracing a preload that stays
            // in the loading scene.
            UnityEngine.Debug.Log("ms_uAddEffectCount:" + ms_uAddEffectCount);
            UnityEngine.Debug.Log("ms_bAllAdd:" + ms_bAllAdd);
            UnityEngine.Debug.Log("m_bIsLoadPrefab:" + m_bIsLoadPrefab);
            UnityEngine.Debug.Log("ms_uDebugNum:" + ms_uDebugNum);
            UnityEngine.Debug.Log("SCR_GameMain.f_instance:" + SCR_GameMain.f_instance);
            UnityEngine.Debug.Log("ms_bReadyInit:" + ms_bReadyInit);
        }
    }
}
