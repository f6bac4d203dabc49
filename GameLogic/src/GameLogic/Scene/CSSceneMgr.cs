/*
 * Static scene switcher: it chooses and loads battle or main-city scene resources, tracks the
 * current field and level flag, and clears player data before going back to the login scene.
 * LoadBattlefieldScene records the field and calls PrepareLoadLevel. PrepareLoadLevel picks a
 * scene model and starts loads of the pathfinding text, light probes and far lightmaps. It loads
 * the level's prefab configuration from the callback of the last lightmap. Pathfinding text assets
 * are cached by path through SetAStar and reused instead of reloaded. Init must run first, because
 * LoadLevel calls the stored ISceneMgr.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Map;
using GameLogic.Common;
using GameLogic.Load;
using GameLogic.AI.CheckTarget;
using GameLogic.InitData;
using GameLogic.Common.Audio;
using GameLogic.Framework;
using GameLogic.DayTask;
using GameLogic.Scene.MainlineScene.Achievement;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.BattleAddSoldier;
using GameLogic.Scene.BattleScene.TaskGoal;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameEngine.Utilities;
using GameLogic.Scene.BattleScene.PVP;

namespace GameLogic.Scene
{
    ///<summary>
    ///场景管理器
    ///</summary>
    public class CSSceneMgr
    {
        /// <summary>
        /// Enables the error-level log of the chosen scene model in PrepareLoadLevel.
        /// </summary>
        public static bool ms_bDebug = false;
        static ISceneMgr ms_sceneMgr;   //场景管理器
        /// <summary>
        /// Read by PrepareLoadLevel to look up the field's scene models; null until a field is set,
        /// which f_bPVPRefreshStyle needs.
        /// </summary>
        static string ms_sCurFieldId;    //当前所在战场Id
        static bool ms_bBattleScene;    //是否主线战斗场景
        static float ms_fCameraDist;    //主界面摄像机距离
        /// <summary>
        /// Drives the switches in OnLevelWasLoaded and LoadSelectLevelScene.
        /// </summary>
        static string ms_sLevelFlag;    //场景标志
        /// <summary>
        /// Pathfinding text assets keyed by scene path name; filled by SetAStar and checked before
        /// loading from AStarPath/.
        /// </summary>
        static Dictionary<string, TextAsset> m_dicTextScene = new Dictionary<string, TextAsset>();
        static bool ms_bSceneBlur = false;
        /// <summary>
        /// Set by LoadZhucheng once its last lightmap has loaded; ShowMainCity toggles it.
        /// </summary>
        private static GameObject m_MainCity;

        #region 模糊界面
        /// <summary>
        /// 准备加载
        /// </summary>
        /// <param name="name"></param>
        static void PrepareLoadLevel(string name, bool bIsLoginScene = false)
        {
            //根据当前情形随机选择使用的场景
            string[] models = CSBattlefieldSceneCfg.GetData(ms_sCurFieldId).f_arrSceneModel;
            // Each model owns an equal slice of [0, 1]: with 3 models and a draw of 0.5, slices
            // end at 0.333, 0.667 and 1, so i = 1 is picked.
            int uModelCount = models.Length;
            float fRandNum = Random.Range(0f, 1f);
            float fInterval = 1.0f / uModelCount;
            string sScenePathName = "";
            string sLightProbes = "";
            int uLightmapFarCallbackNum = 0;
            List<string> lightmapFar = new List<string>();
            string sRealModelName = "";
            for (int i = 0; i < uModelCount; ++i)
            {
                // For the field pvp0 the model comes from CSPVPMgr.ms_uPreLevel, counted from 1,
                // instead of the loop index; the draw then only decides when the loop stops, not
                // which model is used.
                if(ms_sCurFieldId == "pvp0")
                {
                    sRealModelName = models[CSPVPMgr.ms_uPreLevel - 1];
                }
                else
                {
                    sRealModelName = models[i];
                }

                if (fRandNum < (i + 1) * fInterval)
                {
                    CSSceneCfg sceneCfg = CSSceneCfg.GetData(sRealModelName);
                    sScenePathName = sceneCfg.f_sScenePathName;
                    sLightProbes = sceneCfg.f_sLightProbes;
                    lightmapFar = sceneCfg.f_lstLightmapFar;
                    CSBattleMgr.f_instance.f_sSceneModelName = sceneCfg.f_sSceneModelName;
                    CSBattleMgr.f_instance.f_sGroundModelName = sceneCfg.f_sGroundModel;
                    CSBattleMgr.f_instance.f_sSkyModels = sceneCfg.f_sSkyModel;
                    // Passes the chosen config's ground width pair to CSTopRefreshSoldiers.
                    SetGroundWidth(sceneCfg.f_lstGroudWidth);
                    if (ms_bDebug) UnityEngine.Debug.LogError("SceneMgr PrepareLoadLevel 1：" + sceneCfg.f_sSceneModelName);
                    break;
                }
            }
            // Sized for every far lightmap; the callbacks fill it in the order they run, using the
            // shared counter, not the request index.
            Texture2D[] Texture2DData = new Texture2D[lightmapFar.Count];
            SCR_ResourcesLoad.ResourcesLoadCallback LoadTextScene = delegate(Object obj)
            {
                TextAsset textscene = (TextAsset)obj;
                CSBattleMgr.f_instance.f_textScene = textscene;
            };
            SCR_ResourcesLoad.ResourcesLoadCallback LoadLightProbes = delegate(Object obj)
            {
                LightProbes lightPro = (LightProbes)obj;
                CSBattleMgr.f_instance.f_lightProe = lightPro;
            };
            SCR_ResourcesLoad.ResourcesLoadCallback LoadLightMap = delegate(Object obj)
            {
                Texture2D textObj = (Texture2D)obj;
                Texture2DData[uLightmapFarCallbackNum] = textObj;
                uLightmapFarCallbackNum++;
            };
            // Writes the final slot, publishes the whole array to CSBattleMgr and starts the
            // prefab configuration load for name, so the level build begins from here. With an
            // empty lightmap list this callback is never requested and nothing here loads the
            // prefab configuration.
            SCR_ResourcesLoad.ResourcesLoadCallback LoadLastLightMap = delegate(Object obj)
            {
                Texture2D textObj = (Texture2D)obj;
                Texture2DData[uLightmapFarCallbackNum] = textObj;
                CSBattleMgr.f_instance.f_lightmapsTexture2D = Texture2DData;
                CSPrefabCfg.Load("PrefabCfg", name);
            };
            // A cached pathfinding asset is used directly; otherwise it is loaded from AStarPath/
            // without being added to the cache.
            if(m_dicTextScene.ContainsKey(sScenePathName))
            {
                CSBattleMgr.f_instance.f_textScene = m_dicTextScene[sScenePathName];
            }
            else
            {
                SCR_ResourcesLoad.ResourcesLoad(LoadTextScene,"AStarPath/" + sScenePathName , typeof(TextAsset));
            }
            SCR_ResourcesLoad.ResourcesLoad(LoadLightProbes, "LightProbes/" + sLightProbes, typeof(LightProbes));
            // Every entry but the last uses LoadLightMap; the last uses LoadLastLightMap.
            for(int i = 0; i < lightmapFar.Count; i++)
            {
                if(i != lightmapFar.Count - 1)
                {
                    SCR_ResourcesLoad.ResourcesLoad(LoadLightMap, "Textures/LightmapFar/" + lightmapFar[i], typeof(Texture2D));
                }
                else
                {
                    SCR_ResourcesLoad.ResourcesLoad(LoadLastLightMap, "Textures/LightmapFar/" + lightmapFar[i], typeof(Texture2D));
                }
            }
        }

        public static void LoadZhucheng()
        {
            // The main city always uses the fixed config Land2newZ01, with no random pick.
            CSSceneCfg sceneCfg = CSSceneCfg.GetData("Land2newZ01");
            List<string> lightmapFar = new List<string>();
            string sLightProbes = sceneCfg.f_sLightProbes;
            lightmapFar = sceneCfg.f_lstLightmapFar;
            CSBattleMgr.f_instance.f_sSceneModelName = sceneCfg.f_sSceneModelName;
            CSBattleMgr.f_instance.f_sGroundModelName = sceneCfg.f_sGroundModel;
            string sScenePathName = sceneCfg.f_sScenePathName;
            int uLightmapFarCallbackNum = 0;
            LightProbes lightPro = null;
            Texture2D[] Texture2DData = new Texture2D[lightmapFar.Count];
            SCR_ResourcesLoad.ResourcesLoadCallback LoadLightProbes = delegate(Object obj)
            {
                lightPro = (LightProbes)obj;
                // Applied straight to LightmapSettings, while the battle path hands the probes to
                // CSBattleMgr instead.
                LightmapSettings.lightProbes = lightPro;
            };
            SCR_ResourcesLoad.ResourcesLoadCallback LoadLightMap = delegate(Object obj)
            {
                Texture2D textObj = (Texture2D)obj;
                Texture2DData[uLightmapFarCallbackNum] = textObj;
                uLightmapFarCallbackNum++;
            };
            SCR_ResourcesLoad.ResourcesLoadCallback LoadLastLightMap = delegate(Object obj)
            {
                Texture2D textObj = (Texture2D)obj;
                Texture2DData[uLightmapFarCallbackNum] = textObj;
                // The main city and touch input objects are created only when the last far
                // lightmap has arrived.
                m_MainCity = CSPrefabMgr.CreateGameObject("mainCity");
                GameObject easy = CSPrefabMgr.CreateGameObject("EasyTouch"); ;
                //设置远景贴图
                LightmapData[] lightmapdata = new LightmapData[LightmapSettings.lightmaps.Length];
                // Far textures are matched to scene lightmaps by index, so the scene needs at
                // least as many lightmaps as textures loaded; assigning the array back to
                // LightmapSettings.lightmaps applies them.
                lightmapdata = LightmapSettings.lightmaps;
                for (int i = 0; i < Texture2DData.Length; i++)
                    lightmapdata[i].lightmapFar = Texture2DData[i];
                LightmapSettings.lightmaps = lightmapdata;
            };
            // Only a cached pathfinding asset is set; unlike PrepareLoadLevel nothing is loaded
            // when the cache lacks it.
            if (m_dicTextScene.ContainsKey(sScenePathName))
            {
                CSBattleMgr.f_instance.f_textScene = m_dicTextScene[sScenePathName];
            }
            SCR_ResourcesLoad.ResourcesLoad(LoadLightProbes,"LightProbes/" + sLightProbes, typeof(LightProbes));
            //设置远景贴图
            for (int i = 0; i < lightmapFar.Count; i++)
            {
                if (i != lightmapFar.Count - 1)
                {
                    SCR_ResourcesLoad.ResourcesLoad(LoadLightMap, "Textures/LightmapFar/" + lightmapFar[i], typeof(Texture2D));
                }
                else
                {
                    SCR_ResourcesLoad.ResourcesLoad(LoadLastLightMap, "Textures/LightmapFar/" + lightmapFar[i], typeof(Texture2D));
                }
            }
        }

        public static void SetSceneBlur(bool blur)
        {
            ms_bSceneBlur = blur;
        }

        public static bool GetSceneBlur( ) 
        {
            return ms_bSceneBlur;
        }

        static void SetGroundWidth(List<float> lstGroundWidth)
        {
            // A wrong count is only logged: fewer than two entries still throw on the index reads
            // below, and entries past the second are ignored.
            if (lstGroundWidth.Count != 2)
            {
                Debug.Log("SceneCfg地形宽填写有错");
            }
            CSTopRefreshSoldiers._GroundWidthMin = lstGroundWidth[0];
            CSTopRefreshSoldiers._GroundWidthMax = lstGroundWidth[1];
        }
        #endregion
        #region public方法
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sceneMgr"></param>
        public static void Init(ISceneMgr sceneMgr)
        {
            // Must run before LoadLevel, which calls the stored ISceneMgr.
            ms_sceneMgr = sceneMgr;
            CSBaseLoading.InitLoadingRoot();
        }

        /// <summary>
        /// 加入战场
        /// </summary>
        /// <param name="sFieldId">战场Id</param>
        public static void JoinBattleFieldScene(string sFieldId)
        {
            // Only hands the field id and labels to CSBaseLoading; no state in this class changes.
            CSBaseLoading.InitLoading(sFieldId, "进入战斗场景", "主线普通");
        }
        /// <summary>
        /// 加载场景
        /// </summary>
        /// <param name="sFieldId"></param>
        public static void LoadBattlefieldScene(string sFieldId)
        {
            // battleShow loads the prefab configuration loginScene and leaves the battle flag,
            // blur flag and add-hero guide check untouched.
            if (sFieldId == "battleShow")
            {
                ms_sCurFieldId = "battleShow";
                CSBattlefieldSceneCfg cfg = CSBattlefieldSceneCfg.GetData("battleShow");
                PrepareLoadLevel("loginScene", true);
            }
            else
            {
                CSDll2Unity.ResetAutoArmsBtns();
                ms_sCurFieldId = sFieldId;
                CSBattleAddSoldier.CheckBattleAddHeroGuide(ms_sCurFieldId);
                ms_bBattleScene = true;
                CSBattlefieldSceneCfg data = CSBattlefieldSceneCfg.GetData(sFieldId);
                PrepareLoadLevel(data.f_sSceneName, false);
                ms_bSceneBlur = false;
            }
            CSHeroSkillProperty.ClearEnemySkillProperty();
            CSHeroSkillData.ResetEnemySkill();
            // Fort checking is off for woodcutting fields and for PVP-style fields, judged from
            // the new field id and the hero selection type; it is on otherwise.
            if (!f_sCurFieldId.Contains("Woodcutting") && !f_bPVPRefreshStyle)
            {
                CSCheckTarget.ms_bCheckFort = true;
            }
            else
            {
                CSCheckTarget.ms_bCheckFort = false;
            }
        }

        /// <summary>
        /// 恢复当前场景
        /// </summary>
        public static void RecoveryScene()
        {
            // Re-enters whatever field id was recorded last, by LoadBattlefieldScene or the
            // f_sCurFieldId setter.
            JoinBattleFieldScene(ms_sCurFieldId);
        }
        /// <summary>
        /// 强制下线切换到登录场景
        /// </summary>
        public static void LoadLoginSceneOnForcedLogout()
        {
            // Bag, hero, equipment, guide, achievement and task data are all cleared before the
            // login scene, so the next login starts from empty caches.
            CSAudioMgr.StopUIBgSound();
            CSUpdateMgr.Reset();
            CSBagItemData.ClearData();
            CSEquipEnchantData.ClearData();
            CSHeroData.ClearData();
            CSHeroProperyData.ClearData();
            CSHeroRuneData.ClearData();
            CSHeroSkillData.ClearData();
            CSHeroSkillProperty.ClearData();
            CSInitEquipMsgGuide.ClearData();
            CSInitFbItemAward.ClearData();
            CSInitHeroData.ClearData();
            CSInitIntegral.ClearData();
            CSRefreshGrid.ClearData();
            SCR_GuideMgr.ClearGuideInfo();
            SCR_AccountDataMgr.ClearData();
            CSAchievementMgr.f_instance.ClearData();
            CSGuide.Clear();
            CSGuideCfg.Clear();
            CSDayTaskMemo.ClearTick();
            CSTaskGoalStar.f_instance = null;
            CSBattleMgr.f_bCanAddSystemHero = false;
            LoadLoginScene();
        }
        /// <summary>
        /// 加载登录场景
        /// </summary>
        public static void LoadLoginScene()
        {
            // The stress-test config jumps straight to the StressTest level; otherwise the login
            // scene is the battleShow field entered through the loading screen.
            if(CSGacConfig.f_Inst.f_bStressTest)
            {
                Application.LoadLevel("StressTest");
            }
            else
            {
                JoinBattleFieldScene("battleShow");
            }
        }
        /// <summary>
        /// 加载主线场景
        /// </summary>
        public static void LoadMainLineScene()
        {
            CSPrefabCfg.Load("PrefabCfg", "mainlineScene");
        }

        public static void LoadShowCounsellorScene()
        {
            // Shares the mainline prefab load and leaves the level and battle flags as they are.
            LoadMainLineScene();
        }
        /// <summary>
        /// 加入选关场景
        /// </summary>
        public static void JoinSelectLevelScene(string sFlag)
        {
            // Unlike LoadSelectLevelScene this only records the flag and loads the mainline
            // prefab; OnLevelWasLoaded reads the flag.
            ms_sLevelFlag = sFlag;
            ms_bBattleScene = false;
            CSPrefabCfg.Load("PrefabCfg", "mainlineScene");
        }
        /// <summary>
        /// 场景跳转完成
        /// </summary>
        public static void OnLevelWasLoaded()
        {
            // Normal mainline maps to scene type 2 and the elite flags to 3; other flags skip this
            // step.
            switch (ms_sLevelFlag)
            {
                case "主线普通":
                    CSMapInfo.RetLevelSceneType(ms_sLevelFlag, 2);
                    break;
                case "主线精英":
                case "精英":
                    CSMapInfo.RetLevelSceneType(ms_sLevelFlag, 3);
                    break;
            }

            // Without a main camera the previous distance is kept.
            if (Camera.main == null)
            {
                return;
            }

            // An orthographic camera stores its size, a perspective one its world y position.
            if (Camera.main.orthographic)
            {
                ms_fCameraDist = Camera.main.orthographicSize;
            }
            else
            {
                ms_fCameraDist = Camera.main.transform.position.y;
            }
        }
        /// <summary>
        /// 加载选关场景
        /// </summary>
        public static void LoadSelectLevelScene(string sFlag, bool bFromHeroMain = true, string sHeroName = "", string sEquipName = "", int uNeedItemCount = 0)
        {
            ms_sLevelFlag = sFlag;
            ms_bBattleScene = false;
            SCR_InitGame.LoadedLevelName = "selectLevelScene";
            CSLoadSceneUIRoot.LoadSceneUIRoot("selectLevelScene");
            // 20160706, 修复点击选关界面"强化材料专区"入口，会跳转至碎片副本
            if (SCR_ShiftBtn.f_instance != null)
            {
                SCR_ShiftBtn.f_instance.InitSelectLevelScene();
            }

            switch (ms_sLevelFlag)
            {
                case "主线普通":
                case "精英":
                    {
                        int uSceneType = 1;
                        // A pending enter-level guide switches the type from 1 to 3 and clears the
                        // flag, so it applies to one visit only.
                        if (SCR_GuideMgr.ms_bEnterLevel)
                        {
                            uSceneType = 3;
                            SCR_GuideMgr.ms_bEnterLevel = false;
                        }
                        CSMapInfo.RetLevelSceneType(ms_sLevelFlag, uSceneType);
                    }
                    break;
                // Only ComplexSkip uses bFromHeroMain, sHeroName, sEquipName and uNeedItemCount.
                case "ComplexSkip":
                    CSMapInfo.RetComplexChapInfo(bFromHeroMain, sHeroName, sEquipName, uNeedItemCount);
                    break;
            }
        }
        /// <summary>
        /// 扫荡动画结束
        /// </summary>
        public static void SweepAnimationEnd(Dictionary<string, int> dicAwardItem)
        {
            CSMapInfo.SweepAnimationEnd(dicAwardItem);
        }
        /// <summary>
        /// 加载场景
        /// </summary>
        /// <param name="name"></param>
        public static void LoadLevel(string name)
        {
            // The previous scene's bundle is released before the ISceneMgr is told a load is
            // coming; the name is only recorded here.
            CSAssetBundleData.DelLastSceneBundle();
            ms_sceneMgr.OnPreLoadLevel();
            SCR_InitGame.LoadedLevelName = name;
        }
        /// <summary>
        /// 主城显示
        /// </summary>
        /// <param name="bFlag"></param>
        public static void ShowMainCity(bool bFlag)
        {
            // Either object may be absent: mainCity exists only after LoadZhucheng finishes, and
            // the fort manager only while its instance lives.
            if (m_MainCity != null)
            {
                m_MainCity.SetActive(bFlag);
            }
            if (SCR_SceneFortMgr.f_instance != null && SCR_SceneFortMgr.f_instance.gameObject != null)
            {
                SCR_SceneFortMgr.f_instance.gameObject.SetActive(bFlag);
            }
        }

        /// <summary>
        /// 加载寻路
        /// </summary>
        public static void SetAStar(string sAStarName, TextAsset textAsset)
        {
            // The first asset stored under a name wins; later calls with the same name are
            // ignored.
            if (!m_dicTextScene.ContainsKey(sAStarName))
            {
                m_dicTextScene[sAStarName] = textAsset;
            }
        }
        #endregion

        #region accessor
        /// <summary>
        /// 当前所在战场Id
        /// </summary>
        public static string f_sCurFieldId
        {
            get { return ms_sCurFieldId; }
            set { ms_sCurFieldId = value; }
        }
        /// <summary>
        /// 是否主线战斗场景
        /// </summary>
        public static bool f_bBattleScene
        {
            get { return ms_bBattleScene; }
        }
        /// <summary>
        /// 主界面摄像机距离
        /// </summary>
        public static float f_fCameraDist
        {
            get { return ms_fCameraDist; }
        }
        /// <summary>
        /// 场景标志
        /// </summary>
        public static string f_sLevelFlag
        {
            set { ms_sLevelFlag = value; }
        }
        /// <summary>
        /// 主城
        /// </summary>
        public static GameObject f_MainCity { get { return m_MainCity; } }
        /// <summary>
        /// Replaces the whole pathfinding cache with the given dictionary.
        /// </summary>
        public static Dictionary<string, TextAsset> f_dicTextScene { set { m_dicTextScene = value; } }

        public static bool f_bPVPRefreshStyle
        {
            get
            {
                // True if either the current field id or the hero selection type contains pvp,
                // Snatch or OneVSSeven as a case-sensitive substring; with no selection manager
                // only the field id can match.
                bool isCurFieldPVP = IsPVPRefreshStyle(f_sCurFieldId);

                string sType = SCR_SelectHeroMgr.f_instance != null ? SCR_SelectHeroMgr.f_instance.m_sSelectType : "";
                bool isSelectPVP = IsPVPRefreshStyle(sType);

                return isCurFieldPVP || isSelectPVP;
            }
        }
        /// <summary>
        /// Contains is called on the id directly, so it must not be null.
        /// </summary>
        private static bool IsPVPRefreshStyle(string sFieldID)
        {
            return sFieldID.Contains("pvp") || sFieldID.Contains("Snatch") || sFieldID.Contains("OneVSSeven");
        }
        #endregion
    }
}
