/*
 * Creates the UI root for the scene that has just loaded, taking the prefab name from a per-scene
 * config keyed by level name. An empty argument falls back to the loaded level's name, and the
 * StressTest level skips everything. The main-city and level-select scenes share two persistent
 * parent objects, and ShowMainlineObj keeps only one of them active. Their UI roots are created
 * once and then found again by name, while the battle, login and other scenes create a new root on
 * every call. Entering battle also spawns a battle camera and caches the tagged GUI camera, which
 * f_objUICam returns.
 */
using UnityEngine;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.DayTask;
using GameLogic.Fight.MagicEffect;
using GameLogic.Guide;
using GameLogic.Item.Hero;
using GameLogic.Rpc;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.OneVSSeven;

namespace GameLogic.Scene
{
    class CSLoadSceneUIRoot
    {
        public static bool _isShowCounsellor = false;
        /// <summary>
        /// Set only when a battle scene loads, so it is null until the first battle load and keeps
        /// that camera reference afterwards.
        /// </summary>
        static Camera ms_camera = null;
        /// <summary>
        /// Both parents are found once and cached. GameObject.Find cannot locate inactive objects,
        /// so after one of the pair is hidden only this cached reference can show it again.
        /// </summary>
        static GameObject ms_goMainline = null;
        static GameObject ms_goSelectLevel = null;

        /// <summary>
        /// The prefab name from config is also the child name searched for, which is how an
        /// existing main-city or level-select root is detected and reused.
        /// </summary>
        public static void LoadSceneUIRoot(string sLevelName="")
        {
            sLevelName = (sLevelName == "") ? SCR_InitGame.LoadedLevelName : sLevelName;
            if (sLevelName == "StressTest")
            {
                return;
            }
            GameObject goUIRoot;

            // Looked up before the switch, so every branch, including the default, needs a config
            // entry for the level name.
            string sUIRootPrefab = CSSceneUIRootPrefabCfg.GetData(sLevelName).f_sUIRootPrefab;

            switch (sLevelName)
            {
                case "mainlineScene":

                    SCR_GuideMgr.m_sCurGuide = "";
                    // Must run before the FindChild call below, because it is what fills
                    // ms_goMainline.
                    ShowMainlineObj(true);
                    CSSceneMgr.ShowMainCity(true);
                    if (ms_goMainline.transform.FindChild(sUIRootPrefab) == null)
                    {
                        goUIRoot = CSPrefabMgr.CreateGameObject(sUIRootPrefab);
                        goUIRoot.transform.parent = ms_goMainline.transform;
                        goUIRoot.transform.localPosition = Vector3.zero;
                        if (goUIRoot == null)
                        {
                            Debug.Log("mainline null");
                        }
                        goUIRoot.name = sUIRootPrefab;
                        CSSceneMgr.LoadZhucheng();
                        
                    }
                    SCR_PVPBtn.OpenPVP();
                    CSOneVSSeven.OpenOneVSSeven();
                    CSGac2GasShellCall.RetSkillPointNum();

                    CSCartoon.GameBeginFirst();
                    CSHeroMain.RetCanEquip();
                    SCR_ActivityMgr.ShowActivityPanel();
                    SCR_HeroBtn.BattleExitShowHeroList();
                    SCR_HeroExpBtn.ShowHeroAddExp();
                    
                    CSDayChallenge.RetCanReceiveAward();//日常挑战
                    break;
                case "selectLevelScene":
                    CSAudioMgr.StopUIBgSound();
                    // Hides the main-city parent and shows the level-select parent, then reuses
                    // the level-select root by name in the same way as the main-city branch.
                    ShowMainlineObj(false);
                    CSSceneMgr.ShowMainCity(false);
                    if (ms_goSelectLevel.transform.FindChild(sUIRootPrefab) == null)
                    {
                        goUIRoot = CSPrefabMgr.CreateGameObject(sUIRootPrefab);
                        goUIRoot.transform.parent = ms_goSelectLevel.transform;
                        goUIRoot.transform.localPosition = Vector3.zero;
                        goUIRoot.name = sUIRootPrefab;
                    }
                    SCR_AboveChapterBtn.BattleExitShowHeroList();
                    SCR_HeroAddExpBtn.ShowHeroAddExp();
                    CSDayChallenge.CompleteChallengeTip();
                    break;
                case "battleScene":
                    CSAudioMgr.StopUIBgSound();
                    // Clears the player info list before each battle so entries from a previous
                    // battle do not carry over.
                    CSInitIntegral.f_lstPlayerInfo.Clear();

                    #region 创建战斗场景摄像机
                    GameObject camera=CSPrefabMgr.CreateGameObject("battleSceneCamera");
                    camera.name = "MainCamera";
                    #endregion

                    #region 创建战斗场景UI根对象
                    goUIRoot = CSPrefabMgr.CreateGameObject(sUIRootPrefab);
                    goUIRoot.name = sUIRootPrefab;
                    #endregion

                    // Whatever object carries the GUICamera tag at this point supplies the camera
                    // that f_objUICam returns for the rest of the session.
                    ms_camera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();
                    break;
                case "loginScene":
                    CSAudioMgr.StopUIBgSound();
                    CSBattleShowMgr.bCloseBattleShow = false;
                    goUIRoot = CSPrefabMgr.CreateGameObject(sUIRootPrefab);
                    goUIRoot.name = sUIRootPrefab;
                    break;
                // Creates a root with no existence check, so calling again for the same level adds
                // another root.
                default:
                    goUIRoot = CSPrefabMgr.CreateGameObject(sUIRootPrefab);
                    goUIRoot.name = sUIRootPrefab;
                    break;
            }
            return;
        }

        #region 主城和过场景的的状态

        /// <summary>
        /// 展示哪个场景
        /// </summary>
        /// <param name="bShowMainline">当前展示的是否是主城</param>
        public static void ShowMainlineObj(bool bShowMainline)
        {
            // Missing objects are tolerated: each toggle only runs on a reference that was found,
            // and when both exist exactly one is active.
            if (ms_goMainline == null)
            {
                ms_goMainline = GameObject.Find("mainline");
                
            }

            if (ms_goSelectLevel == null)
            {
                ms_goSelectLevel = GameObject.Find("selectLevel");
            }

            if (ms_goMainline != null)
            {
                ms_goMainline.SetActive(bShowMainline);
            }
            if (ms_goSelectLevel != null)
            {
                ms_goSelectLevel.SetActive(!bShowMainline);
            }
        }

        /// <summary>
        /// 原始的UI摄像机
        /// </summary>
        public static Camera f_objUICam
        {
            get { return ms_camera; }
        }

        #endregion
    }
}
