/*
 * Drives the loading screen that covers scene switches, and separately builds progress messages
 * from player, hero and soldier data. InitLoadingRoot creates the screen prefab once and keeps it
 * across scenes; InitLoading then picks a loader subclass by transition name, stores it in the
 * static instance, shows the screen and fills its info. DoLoading on that loader starts the work.
 * The loader switches scenes only after both FinishLoadLevel and FinishLoading have been called,
 * in either order, and then clears the static instance. The CS...LoadingType classes each compute
 * a title and a description line, and CSLoadingTypeFactory selects one by name.
 */
using System;
using System.Collections.Generic;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene.MainlineScene.Recharge;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Load;
using GameEngine.Tick;
using GameLogic.InitData;
using UnityEngine;
using GameLogic.Config.Recharge;
namespace GameLogic.Scene
{
    //loading界面管理
    class CSBaseLoading
    {
        /// <summary>
        /// Current loader. It is null before the first InitLoading and is cleared again when each
        /// scene switch completes.
        /// </summary>
        protected static CSBaseLoading ms_instance = null;                      //自身的单例
        protected static GameObject ms_goRoot = null;                           //整个loading界面
        protected static SCR_LoadingScene ms_scrLoadingScene = null;            //loading界面用来显示各种信息的UI管理器

        protected string m_sLevelName = null;                                   //要加载的场景名
        /// <summary>
        /// Handle of the tick that changes the UI camera mask, kept so HideNGUITick can unregister
        /// itself.
        /// </summary>
        private CSTick m_tickHideNGUI = null;                                   //继续显示NGUI的定时器
        /// <summary>
        /// These two flags form a handshake. FinishLoadLevel and FinishLoading each check the
        /// other's flag and either switch scenes now or set their own flag for the other call to
        /// see.
        /// </summary>
        private bool m_bFinishLoading = false;                                  //加载进程是否完成
        private bool m_bFinishShowLoading = false;                              //Loading界面的delay定时器是否完成

        public CSBaseLoading()
        {

        }

        //初始化各种信息
        public virtual void InitLoadingInfo()
        {
            // Only the background image comes from the config row; the title and description are
            // passed as empty strings.
            CSLoadingCfg loadingCfg = CSLoadingCfg.GetData("战斗场景跳转");
            string sTitleName = "";                                            
            string sTitleDes = "";

            ms_scrLoadingScene.InitLoadingMsg(loadingCfg.f_sBackGround, sTitleName, sTitleDes);
        }
        //初始化Loading
        public static void InitLoading(string sLevelName,string sType = "进入战斗场景",string sBattleType="主线普通")
        {
            // Maps a transition name to a loader subclass; login-finished and return-to-main-city
            // both use the main-line loader. An unmatched name leaves ms_instance as it was.
            switch (sType)
            {
                case "进入战斗场景":
                    ms_instance = new CSBaseLoading();
                    break;
                case "退出战斗场景":
                    ms_instance = new CSExitBattleLoading(sBattleType);
                    break;
                case "登陆结束":
                    ms_instance = new CSEnterMainLineLoading();
                    break;
                case "退回主城":
                    ms_instance = new CSEnterMainLineLoading();
                    break;
                default:
                    break;
            }

            ms_instance.m_sLevelName = sLevelName;
            // Needs InitLoadingRoot's callback to have run first, since ms_goRoot and
            // ms_scrLoadingScene are set there.
            ms_goRoot.SetActive(true);
            ms_scrLoadingScene.OnStart();
            ms_instance.InitLoadingInfo();
        }

        public virtual void  DoLoading()
        {
            // The base loader loads the battlefield scene named in InitLoading; subclasses replace
            // this with their own loading steps.
            CSSceneMgr.LoadBattlefieldScene(m_sLevelName);
        }

        //场景加载完成
        public void FinishLoadLevel()
        {
            //如果这个时候显示界面的定时器的时间已经过了，那么直接完成
            //否则的话，等待这个定时器时间结束，再完成loading进行场景切换
            if (m_bFinishShowLoading)
            {
                // If FinishLoading ran first, it already set m_bFinishShowLoading, so this call
                // switches at once. Otherwise the flag set below lets the later FinishLoading do
                // the switch.
                FinishLoadingChangeScene();
            }
            else
            {
                m_bFinishLoading = true;
            }                   
        }

        //完成Loading
        public void FinishLoading(bool bDirectChangeScene = false)
        {
            //是否是直接进行加载切换场景
            if (bDirectChangeScene == true)
            {
                // Direct mode records the preload scene name and loads loadingScene, then still
                // goes through the same handshake below.
                SCR_InitGame.LoadedLevelName = CSPrefabCfg.f_sPreLoadSceneName;
                CSSceneMgr.LoadLevel("loadingScene");

                Debug.Log("CSPrefabCfg.f_sPreLoadSceneName:" + CSPrefabCfg.f_sPreLoadSceneName);

                CSPrefabCfg.DebugLoadFaildMsg();
            }

            //如果这个时候加载进程也已经结束，那么直接完成
            //否则的话，等待加载进程结束，再完成loading进行场景切换
            if (m_bFinishLoading)
            {
                FinishLoadingChangeScene();
            }
            else
            {
                m_bFinishShowLoading = true;
            }            
        }

        protected virtual void FinishLoadingChangeScene()
        {
            ms_goRoot.SetActive(false);
            //切换场景
            if (m_sLevelName == "battleShow")
            {
                // battleShow records loginScene as the loaded level; every other level name
                // records battleScene.
                SCR_InitGame.LoadedLevelName = "loginScene";
            }
            else
            {
                SCR_InitGame.LoadedLevelName = "battleScene";
            }
            ms_goRoot.SetActive(false);
            // Pre-load hooks run on the shared bridge and on the battle scene component before the
            // UI root and EasyTouch object are created and the scene manager is told the level
            // loaded.
            SCR_BattleScene battleScene = SCR_GameMain.f_instance.GetComponentInChildren<SCR_BattleScene>();
            CSDll2Unity.OnPreLoadLevel();
            battleScene.OnPreLoadLevel();
            CSLoadSceneUIRoot.LoadSceneUIRoot("");
            CSPrefabMgr.CreateGameObject("EasyTouch");

            CSSceneMgr.OnLevelWasLoaded();
            // Enabled on both paths; the battle-show path disables it again after LoginSceneInit
            // and hands control to the battle show manager.
            battleScene.enabled = true;
            if (m_sLevelName == "battleShow")
            {
                int uIsBattleShow = CSBattleValueCfg.GetData("是否开启战斗演示").f_uNum;
                battleScene.LoginSceneInit(uIsBattleShow);
                battleScene.enabled = false;
                CSBattleShowMgr.BattleShow();
            }
            else
            {
                battleScene.Init();
            }            

            if (SCR_ShiftBtn.f_instance != null)
            {
                SCR_ShiftBtn.f_instance.InitSelectLevelScene();
            }

            string sFieldId = CSSceneMgr.f_sCurFieldId;
            // Test, boss and battleShow field IDs skip the camera mask change; any other field
            // registers HideNGUITick with an interval of 10.
            if (sFieldId != "testNoCD" && sFieldId != "test" && sFieldId != "boss" && sFieldId != "battleShow")
            {
                m_tickHideNGUI = SCR_TickMgr.RegisterTick(HideNGUITick, 10);
            }
                     

            // Cleared last, so later f_instance reads log a message and return null until
            // InitLoading runs again.
            ms_instance = null;
        }
        private void HideNGUITick()
        {
            // Limits the UI camera to layer 23 only, then unregisters the tick so this runs once.
            CSLoadSceneUIRoot.f_objUICam.cullingMask = 1 << 23;
            SCR_TickMgr.UnRegisterTick(m_tickHideNGUI);
        }

        public static CSBaseLoading f_instance
        {
            get {
                // This getter never creates an instance; a null result is only logged.
                if (ms_instance == null)
                {
                    Debug.Log("Loading未初始化！！！！");
                }
                return CSBaseLoading.ms_instance;
            }
        }


        //初始化Loading界面
        public static void InitLoadingRoot()
        {
            //用Resources异步加载预设
            SCR_ResourcesLoad.ResourcesLoadCallback cb = obj =>
            {
                // Kept through scene loads by DontDestroyOnLoad, so it is created once and reused
                // by every later InitLoading.
                ms_goRoot = UnityEngine.Object.Instantiate(obj) as GameObject;
                UnityEngine.Object.DontDestroyOnLoad(ms_goRoot);                
                //获得SCR_LoadingScene组件
                ms_scrLoadingScene = SCR_LoadingScene.f_instance;
                // Starts hidden. The login scene load begins only after the prefab exists, so the
                // InitLoading that follows can find the root.
                ms_goRoot.SetActive(false);
                CSSceneMgr.LoadLoginScene();
            };            
            SCR_ResourcesLoad.ResourcesLoad(cb, "Prefabs/Gui/UIRoot/loadingScene", typeof(GameObject));
        }
    }


    //登陆完成
    class CSEnterMainLineLoading : CSBaseLoading
    {
        public CSEnterMainLineLoading()
            : base()
        {
        }

        public override void InitLoadingInfo()
        {
            CSLoadingCfg loadingCfg = CSLoadingCfg.GetData("战斗场景跳转");
            string sTitleName = "";
            string sTitleDes = "";
            ms_scrLoadingScene.InitLoadingMsg(loadingCfg.f_sBackGround, sTitleName, sTitleDes);
        }
        public override void DoLoading()
        {
            // Runs the same pre-load hooks as the base scene switch, then loads the prefab config
            // for mainlineScene instead of a battlefield scene.
            SCR_BattleScene battleScene = SCR_GameMain.f_instance.GetComponentInChildren<SCR_BattleScene>();
            CSDll2Unity.OnPreLoadLevel();
            battleScene.OnPreLoadLevel();

            CSPrefabCfg.Load("PrefabCfg", "mainlineScene");
        }
        protected override void FinishLoadingChangeScene()
        {
            ms_goRoot.SetActive(false);
            // Records mainlineScene and rebuilds only the UI root; none of the base version's
            // battle scene setup runs here.
            SCR_InitGame.LoadedLevelName = "mainlineScene";
            CSLoadSceneUIRoot.LoadSceneUIRoot("");

            ms_instance = null;
        }
    }


    //退出战斗
    class CSExitBattleLoading : CSBaseLoading
    {
        /// <summary>
        /// Passed to JoinSelectLevelScene when loading starts.
        /// </summary>
        private string m_sBattleType;
        public CSExitBattleLoading(string sBattleType)
            : base()
        {
            m_sBattleType = sBattleType;
        }

        public override void InitLoadingInfo()
        {
            CSLoadingCfg loadingCfg = CSLoadingCfg.GetData("战斗场景跳转");
            string sTitleName = "";
            string sTitleDes = "";
            ms_scrLoadingScene.InitLoadingMsg(loadingCfg.f_sBackGround, sTitleName, sTitleDes);
        }
        public override void DoLoading()
        {
            SCR_BattleScene battleScene = SCR_GameMain.f_instance.GetComponentInChildren<SCR_BattleScene>();
            CSDll2Unity.OnPreLoadLevel();
            battleScene.OnPreLoadLevel();
            CSSceneMgr.JoinSelectLevelScene(m_sBattleType);
        }
        protected override void FinishLoadingChangeScene()
        {
            // Clears the instance first, unlike the other loaders. It then records
            // selectLevelScene and refreshes the shift button if one exists.
            ms_instance = null;
            ms_goRoot.SetActive(false);
            SCR_InitGame.LoadedLevelName = "selectLevelScene";
            CSLoadSceneUIRoot.LoadSceneUIRoot("");
            CSSceneMgr.OnLevelWasLoaded();
                    

            if (SCR_ShiftBtn.f_instance != null)
            {
                SCR_ShiftBtn.f_instance.InitSelectLevelScene();
            }
        }
    }



        /// <summary>
        /// Builds the player-level message; subclasses override GetMsg for other progress kinds,
        /// and CSLoadingTypeFactory picks one by name.
        /// </summary>
        class CSBaseLoadingType
        {
            public CSBaseLoadingType()
            {
            }

            //获得主角升级需要的数据
            public virtual void GetMsg(string strTitle, string strDes, out string sTitle, out string sDes)
            {
                int uCurLevel = CSUserData.f_uLevel;
                int uCurExp = CSUserData.f_uLevelExp;
                int uNextLevel = uCurLevel +1;
                int uNeedExp = CSUserLevelExpCfg.GetData(uCurLevel).f_uNeedExp;
                // The max-level text is used only when the next level is above 100 and the needed
                // exp is already reached. Example: level 20 with 30 of 100 exp gives 当前等级20 and a
                // line saying 70 exp remain.
                if (uNextLevel > 100 && uNeedExp <= uCurExp)
                {
                    sTitle = "已经满级";
                    sDes = "";
                }
                else
                {
                    sTitle = "当前等级" + uCurLevel;
                    sDes = "玩家升级还需要" + (uNeedExp - uCurExp) + "经验";
                }
                
                return;
            }
        }
        class CSHeroStarLoadingType : CSBaseLoadingType
        {
            public CSHeroStarLoadingType()
            {
            }

            //获得英雄升星需要的数据
            public override void GetMsg(string strTitle, string strDes, out string sTitle, out string sDes)
            {
                Dictionary<string, CSHeroData> dictHeros = CSHeroData.f_AllHeroData;
                CSHeroData data = null;
                string sMinName = "";
                int uMinNum = int.MaxValue;
                int uOwnNum = 0;
                int uNeedNum = 0;
                bool bIsFinish = false;
                // Scans heroes below star 5 for the smallest remaining soul stone count (needed
                // minus owned). Example: A needs 30 and owns 10, leaving 20; B needs 20 and owns
                // 25, leaving -5. B is taken, and because its remainder is at or below zero the
                // scan stops and B is reported as ready.
                foreach (KeyValuePair<string, CSHeroData> kvp in dictHeros)
                {
                    string sName = kvp.Key;
                    CSHeroData dataTemp = kvp.Value;
                    CSHeroSoulStoneCfg soulStone = CSHeroSoulStoneCfg.GetData(sName, dataTemp.f_uStarLevel);
                    // A hero with no soul stone row for its star level counts 0 needed and 0
                    // owned. Its remainder is then 0, so it is treated as ready.
                    int uOwnNumTemp = soulStone != null ? CSBagItemData.GetItemCount(soulStone.f_sRisingStarNeedStoneName) : 0;
                    int uNeedNumTemp = soulStone != null ? soulStone.f_sRisingStarNeedStoneNum : 0;
                    int  uLeftNeedNum = uNeedNumTemp - uOwnNumTemp;
                    if (uMinNum > uLeftNeedNum && dataTemp.f_uStarLevel<5)
                    {
                        sMinName = sName;
                        uMinNum = uLeftNeedNum;
                        data = dataTemp;
                        uOwnNum = uOwnNumTemp;
                        uNeedNum = uNeedNumTemp;
                       
                        if (uLeftNeedNum <= 0)
                        {
                            bIsFinish = true;
                            break;
                        }
                    }
                }

                // No hero below star 5 was found, so both lines are empty.
                if (data == null)
                {
                    sTitle = "";
                    sDes = "";
                    return;
                }

                sTitle = bIsFinish ? sMinName + "可以升星" : "最接近升星的英雄是" + sMinName;
                sDes = bIsFinish ? "当前星级" + data.f_uStarLevel : "当前进度" + uOwnNum + "/" + uNeedNum;
                return;
            }
        }
        class CSHeroStageLoadingType : CSBaseLoadingType
        {
            public CSHeroStageLoadingType()
            {
            }

            //获得英雄主阶需要数据
            public override void GetMsg(string strTitle, string strDes, out string sTitle, out string sDes)
            {
                Dictionary<string, CSHeroData> dictHeros = CSHeroData.f_AllHeroData;
                // Number of equipment slots, numbered 1 to this value, that a hero needs inlaid to
                // be ready.
                int uTotalNeedNumber = CSMainLineValueCfg.GetData("装备个数").num;
                string sMinName = "";
                int uMaxNum = 0;
                bool bIsFinish = false;
                foreach (KeyValuePair<string, CSHeroData> kvp in dictHeros)
                {
                    string sName = kvp.Key;
                    int uStage = CSHeroData.GetHeroData(sName).f_uHeroStage;
                    int uHaveNumber = 0;
                    // Heroes at stage 0 count as having no inlaid slots.
                    if (uStage != 0)
                    {
                        Dictionary<int, string> dictInlay = CSInitHeroData.GetHeroEquipInlayMsg(sName);
                        if (dictInlay != null)
                        {
                            for (int i = 1; i <= uTotalNeedNumber; i++)
                            {
                                if (dictInlay.ContainsKey(i))
                                {
                                    ++uHaveNumber;
                                }
                            }
                        }
                    }
                    // The strict comparison keeps the first hero found at a given count, and a
                    // hero with every slot filled ends the scan. Example: with 6 slots, inlays in
                    // slots 1, 2 and 4 count as 3. If no hero has any inlays, the name stays empty
                    // and the progress shows 0.
                    if (uHaveNumber > uMaxNum)
                    {
                        uMaxNum = uHaveNumber;
                        sMinName = sName;
                        if (uHaveNumber == uTotalNeedNumber)
                        {
                            bIsFinish = true;
                            break;
                        }
                    }
                }

                sTitle = bIsFinish ? sMinName + "可以进阶" : "最接近进阶的英雄是" + sMinName;
                sDes = bIsFinish ? "" : "当前进度" + uMaxNum;
                return;
            }
        }
        //技能点需求，取技能点数量为100
        class CSSkillPointsLoadingType : CSBaseLoadingType
        {
            public CSSkillPointsLoadingType()
            {
            }

            public override void GetMsg(string strTitle, string strDes, out string sTitle, out string sDes)
            {
                // Fixed text; no player data is read.
                sTitle = "当前拥有100技能点";
                sDes = "";
            }
        }
        //兵种经验需求，取离升级所需经验最少的兵种
        class CSHeroExpLoadingType : CSBaseLoadingType
        {
            public CSHeroExpLoadingType()
            {
            }

            public override void GetMsg(string strTitle, string strDes, out string sTitle, out string sDes)
            {
                Dictionary<string, CSHeroData> dictHeros = CSHeroData.f_AllHeroData;
                string sMinName = "";
                int uMinNum = int.MaxValue;
                foreach (KeyValuePair<string, CSHeroData> kvp in dictHeros)
                {
                    string sName = kvp.Key;
                    CSHeroData dataTemp = kvp.Value;
                    // Remaining exp is max minus current, and the smallest value wins, with
                    // earlier entries kept on ties. With no heroes, the name is empty and the
                    // number is int.MaxValue.
                    int uLeftMaxExp = dataTemp.f_uMaxHeroLevelExp - dataTemp.f_uCurHeroLevelExp;
                    if (uMinNum > uLeftMaxExp)
                    {
                        sMinName = sName;
                        uMinNum = uLeftMaxExp;
                    }
                }

                sTitle = sMinName + "还需要" + uMinNum + "经验升级";
                sDes = "";
                return;
            }
        }
        //解锁兵种需求
        class CSSummonHeroLoadingType : CSBaseLoadingType
        {
            public CSSummonHeroLoadingType()
            {
            }

            public override void GetMsg(string strTitle, string strDes, out string sTitle, out string sDes)
            {
                string sSoldierNames = CSSoldierCfg.GetAllSoldiersName();
                // Soldier names arrive as one comma-separated string.
                string[] sSoldiers = sSoldierNames.Split(',');
                int uCurNum = 0;
                int uMaxNum = 0;
                int uMinNum = int.MaxValue;
                string sMinName = "";
                bool bIsFinish = false;
                // Stays true only when every listed soldier already has hero data; the first
                // soldier without data clears it.
                bool bIsHaveLock = true;
                for (int i = 0; i < sSoldiers.Length; i++)
                {
                    CSHeroData data = CSHeroData.GetHeroData(sSoldiers[i]);
                    if (data == null)
                    {
                        bIsHaveLock = false;
                        // A soldier without hero data is checked against its star-1 soul stone
                        // requirement, and the smallest needed-minus-owned value wins. There is no
                        // break, so a later soldier with fewer remaining still replaces an earlier
                        // ready one. bIsFinish stays true in that case, because the later
                        // remainder is even lower.
                        CSHeroSoulStoneCfg soulStone = CSHeroSoulStoneCfg.GetData(sSoldiers[i], 1);
                        int uOwnNumTemp = soulStone != null ? CSBagItemData.GetItemCount(soulStone.f_sRisingStarNeedStoneName) : 0;
                        int uNeedNumTemp = soulStone != null ? soulStone.f_sRisingStarNeedStoneNum : 0;
                        int uLeftNeedNum = uNeedNumTemp - uOwnNumTemp;
                        if (uMinNum > uLeftNeedNum)
                        {
                            uCurNum = uOwnNumTemp;
                            uMaxNum = uNeedNumTemp;
                            uMinNum = uLeftNeedNum;
                            sMinName = sSoldiers[i];
                            if (uLeftNeedNum <= 0)
                            {
                                bIsFinish = true;
                            }
                        }
                    }
                }

                if (!bIsHaveLock)
                {
                    sTitle = bIsFinish ? sMinName + "可召唤英雄" : "最接近可召唤英雄是" + sMinName;
                    sDes = bIsFinish ? "" : "收集进度" + uCurNum + "/" + uMaxNum;
                    return;
                }
                else
                {
                    sTitle = "已经解锁全部英雄";
                    sDes = "";
                    return;
                }
            }

        }

    class CSLoadingTypeFactory
    {
        /// <summary>
        /// Returns null for any name not in the switch.
        /// </summary>
        public static CSBaseLoadingType CreateLoadingType(string sType)
        {
            CSBaseLoadingType  type =null;

            switch (sType)
            {
                case "主角经验":
                     type =new CSBaseLoadingType();
                    break;
                case "英雄升星":
                     type = new CSHeroStarLoadingType();
                    break;
                case "英雄进阶":
                     type = new CSHeroStageLoadingType();
                    break;
                case "兵种升级":
                     type = new CSHeroExpLoadingType();
                    break;
                case "技能点数":
                     type = new CSSkillPointsLoadingType();
                    break;
                case "召唤英雄":
                     type = new CSSummonHeroLoadingType();
                    break;
                default:
                    break;
            }

            return type ;
        }
    }



}
