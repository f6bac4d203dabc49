/*
 * Plays tutorial dialogue through a lazily created singleton. PlayTalk ignores calls while a talk
 * is playing; DoPlay reads the CSCommunicationCfg row, copies its fields, creates the "Talk"
 * prefab and hands the values to CSDll2Unity.SetCommunication. When the dialog closes,
 * ClickTalkDialogCallBack(false) ends the guide for indexes in the end list. Otherwise it runs a
 * hard-coded step in TemporaryFunc, or the row's action: a wire frame (immediate, or delayed
 * through CheckTime), saving the guide, showing heroes, or chaining to the next talk. The statics
 * are shared across all of these.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Framework;
using GameLogic.UI.Demo2Scene;
using GameLogic.UI.Demo2Scene.Guide;
using GameLogic.Common;
using GameLogic.Scene.BattleScene.BattleAddSoldier;
using GameEngine.UploadingLog;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.MagicEffect;
using GameLogic.Item.Hero;
using GameLogic.Map;
using GameEngine.SaveData;
namespace GameLogic.Guide {
    /// <summary>
    /// 指引
    /// </summary>
    class CSCommunication {
        /// <summary>
        /// 任务输出指引
        /// </summary>
        public static GameObject taskGoad = null;

        public static List<CSCharacter> _enemyListOfGuideHero = new List<CSCharacter>();
        public static int _deadSoldierNum = 3;

        /// <summary>
        /// Created by PlayTalk; the constructor is private and ignores its argument.
        /// </summary>
        public static CSCommunication ms_instance;
        private CSWireFrame.TipPos m_tipPos;
        private GameObject m_goDialog;
        private int m_uPicPos;
        private float m_fShowTime;
        private float m_fWireFrameInvokeTime;
        private bool m_bShowSkipBtn;
        private bool m_bPlaying;
        private bool m_bShowCard;
        private bool m_bBirthSerial;
        private bool m_bDieSerial;
        private bool m_bStartBattle;
        private bool m_bShowWireFrame;
        private bool m_bPlayDieAni;
        private bool m_bShowMask;
        private bool m_bCheckSelectLevel;
        private string m_sTalkIndex;
        private string m_sNextDialog;
        private string m_sPeopleImgID;
        private string m_sPeopleImgStyle;
        private string m_sDialogStyle;
        private string m_sTalkDes;
        private string m_sPeopleName;
        private string m_sTargetName;
        private string m_sTipData;

        private static GameObject m_goMoveArmsBtn;
        public static string m_sArmsBtnName;
        public static bool isShowDialogFrame = false;

        public static bool _isAutoGuide = false;//是否该次引导只是自动弹出
        private CSCommunication(string sTalkIndex) {
            this.m_bPlaying = false;
        }

        /// <summary>
        /// With no config row, nothing changes and m_bPlaying stays false.
        /// </summary>
        private void DoPlay(string sTalkIndex,bool bIsDestroy = false) {
            SCR_GuideMgr.DestroyGuideMark();
            CSCommunicationCfg dataInfo = CSCommunicationCfg.GetData(sTalkIndex);
            if (null == dataInfo) {
                return;
            }
            //如果反复触发“指引结束后”，不会再创建界面，会造成停住的情况。
            this.m_fWireFrameInvokeTime = 0;
            isShowDialogFrame = true;
            m_sTalkIndex = dataInfo.f_sTalkIndex;
            m_sNextDialog = dataInfo.f_sNextGuide;
            m_bPlayDieAni = GetPlayDieAni(m_sNextDialog);
            this.m_sPeopleImgID = dataInfo.f_sPeopleImgID;
            this.m_sPeopleImgStyle = "People";
            this.m_sDialogStyle = "Dialog";
            this.m_sTalkDes = dataInfo.f_sTalkDes;
            this.m_sPeopleName = dataInfo.f_sPeopleName;
            this.m_fShowTime = dataInfo.f_fShowTime;
            this.m_uPicPos = dataInfo.f_uPicPos;
            this.m_bShowSkipBtn = dataInfo.f_bShowSkipBtn;
            this.m_bShowCard = dataInfo.f_bShowCard;
            this.m_bBirthSerial = dataInfo.f_bBirtnSerial;
            this.m_bDieSerial = dataInfo.f_bDieSerial;
            this.m_bStartBattle = dataInfo.f_bStartBattle;
            this.m_bShowWireFrame = dataInfo.f_bShowWireFrame;
            this.m_bShowMask = dataInfo.f_bShowMask;
            // Set only for that exact tip text; TemporaryFunc then routes to the level-exit wire
            // frames once the battle is over.
            this.m_bCheckSelectLevel = dataInfo.f_sCommunicationTip == "退回主界面对话";
            m_bPlaying = true;
            if (sTalkIndex == "1_1召兵")
            {
                    SCR_GuideMgr.DestroyGuideMark();
            }
            // "NULL" means no visible dialog: the talk is treated as dismissed at once, and its
            // DoStop resets m_bPlaying.
            if(m_sTalkDes=="NULL")
            {
                ClickTalkDialogCallBack(false);
                return;
            }

            this.m_goDialog = CSPrefabMgr.CreateGameObject("Talk");
            SetDialog();
        }

        /// <summary>
        /// True only for exactly "ENDCLOSE".
        /// </summary>
        private bool GetPlayDieAni(string sNextDialog) {
            if (sNextDialog == "ENDCLOSE") {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Counts the delay down by frame time. Once it reaches zero or less, it creates the wire
        /// frame and disables the checker, so it fires a single time. A delay of 0 fires on the
        /// first call.
        /// </summary>
        public void CheckTime() {
            if (m_fWireFrameInvokeTime > 0) {
                m_fWireFrameInvokeTime -= UnityEngine.Time.deltaTime;
            }
            if (m_fWireFrameInvokeTime <= 0) {
                OnTickCreateWireFrame();
                SCR_CommunicationCheckTime.ms_Instance.enabled = false;
            }
        }

        private void SetDialog() {
            CSDll2Unity.SetCommunication(m_sTalkIndex, m_sPeopleImgStyle, m_sPeopleImgID, m_sDialogStyle, m_sTalkDes, m_sPeopleName, m_fShowTime, m_uPicPos, m_bShowSkipBtn, m_bShowCard, m_bBirthSerial, m_bDieSerial, m_bShowWireFrame, m_bPlayDieAni);
        }

        /// <summary>
        /// Clearing m_bPlaying lets the next PlayTalk run.
        /// </summary>
        public void DoStop() {
            isShowDialogFrame = false;
            UnityEngine.Object.DestroyImmediate(m_goDialog);
            this.m_bPlaying = false;
        }
        /// <summary>
        /// GetComponentsInChildren includes the root itself and skips inactive objects; returns the
        /// first name match, or null.
        /// </summary>
        Transform GetChild(GameObject go, string sName) {
            foreach (Transform key in go.GetComponentsInChildren<Transform>()) {
                if (key.name == sName) {
                    return key;
                }
            }
            return null;
        }

        /// <summary>
        /// Leaves bCanReturn true when a step is fully handled here, and sets it false where the
        /// caller should also run the row's action. The level-exit check comes first: on the first
        /// game-over pass it creates the chapter exit wire frame and sets the flag; later passes
        /// create the return-to-main-line wire frame.
        /// </summary>
        private static void TemporaryFunc(ref bool bCanReturn,string sName) {
            if (ms_instance.m_bCheckSelectLevel && CSBattleMgr.f_instance.f_bGameOver) {
                if (CSGuideCfg._bIsBackToSelectLevelPanel) {
                    SCR_TournamentChapMgr.f_instance.CreateReturnMainLineWireFrame();
                    return;
                }
                SCR_TournamentChapMgr.f_instance.CreateGoChapterExitWireFrame();
                CSGuideCfg._bIsBackToSelectLevelPanel = true;
                return;
            }

            if (CheckBattleAddSoldierGuide(sName)) {
                return;
            }
            switch (sName) {
                case "碎卡1":
                    SCR_GuideMgr.ResetCutGuide();
                    SCR_GuideMgr.FinishedGuide("碎卡");
                    SCR_GameMain.SetTimeScale(1);
                    break;
                case "电池2":
                    GameObject goBatteryTip = CSPrefabMgr.CreateGameObject("BatteryTip");
                    goBatteryTip.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
                    goBatteryTip.transform.localPosition = Vector3.zero;
                    goBatteryTip.transform.localScale = Vector3.one;

                    CSBattleMgr.f_instance.f_playerTeam.SetBatteryTip(goBatteryTip);

                    break;
                case "电池4":
                    SCR_GuideMgr.FinishedGuide(SCR_GuideMgr.m_sCurGuide);
                    SCR_GuideMgr.ResetCutGuide();
                    SCR_GameMain.SetTimeScale(1);
                    return;
                case "掠夺2":
                    SCR_GuideMgr.FinishedGuide("掠夺剧情");
                    SCR_GameMain.SetTimeScale(1);
                    break;
                // Sets false so the configured action also runs after this setup.
                case "基地升级1":
                    SCR_FortLevelTechMgr.ms_instance.m_bIsGuide = true;
                    bCanReturn = false;
                    break;
                case "加成就a":
					if (SCR_AchievementMgr.f_instance!=null) {
						SCR_AchievementMgr.f_instance._grid.transform.parent.GetComponent<UIScrollView>().enabled = false;
					}
					bCanReturn = false;
					break;
                case "进入BOSS战":
                    // Each key must be present in ms_dictBulidingWireFrames, or the dictionary
                    // throws KeyNotFoundException.
                    SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesOne"].CreateTowerWireFrame("进入卷轴训练", true);
                    break;
                case "进入限时杀敌":
                    SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesTwo"].CreateTowerWireFrame("进入食物研究", true);
                    break;
                case "进入打金山":
                    SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesThree"].CreateTowerWireFrame("进入金币训练", true);
                    break;
                case "指引1v7":
                    SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesFour"].CreateTowerWireFrame("进入1v7", true);
                    break;
                case "进入打捞1":
                    SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesFive"].CreateTowerWireFrame("进入打捞", true);
                    break;
                case "指引掠夺":
                    SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesSix"].CreateTowerWireFrame("进入掠夺", false);
                    break;
				// These cases do nothing but keep bCanReturn true, so the caller stops without
				// running the row's action.
				case "指引英雄移动":                
                    break;
				case "结束英雄指引":                
                     break;
                default:
                    bCanReturn = false;
                    break;
            }
        }
        /// <summary>
        /// Builds the wire frame from the values stored by ClickTalkDialogCallBack, then runs
        /// TemporaryFunc again for the current index; its bCanReturn result is not used here.
        /// </summary>
        private void OnTickCreateWireFrame() {
            CSWireFrame.CreateWireFrameByName(ms_instance.m_sTargetName,ms_instance.m_tipPos, ms_instance.m_sTipData);
            bool bCanReturn = true;
            TemporaryFunc(ref bCanReturn,m_sTalkIndex);
        }


        /// <summary>
        /// Uses the config's hero list when no names are given, so communicationCfg is required in
        /// that case. Each name becomes its own one-entry map: ["A","B"] gives
        /// [{A:"Hero"},{B:"Hero"}].
        /// </summary>
        private static void ShowHero(CSCommunicationCfg communicationCfg=null,List<string>lstHeroName=null,Vector3 vecPos =new Vector3())
        {
           List<string> lstShowHero;
            if(lstHeroName==null)
            {
                lstShowHero = communicationCfg.f_lstShowHero;
            }else{
                lstShowHero = lstHeroName;
            }
            List<Dictionary<string,string>> lstShow = new List<Dictionary<string,string>>();
			for (int i = 0;i<lstShowHero.Count;i++) {
				Dictionary<string,string> dicShowHero= new Dictionary<string,string>();
                dicShowHero[lstShowHero[i]] = "Hero";
				lstShow.Add(dicShowHero);
			}
            CSShowHero.f_instance.ShowHero(lstShow, 1, false,true,1,vecPos,false);
        }

        /// <summary>
        /// Calls CanFinishGuide before FinishedGuide.
        /// </summary>
        private static void FinishGuide()
         {
            SCR_GuideMgr.CanFinishGuide();
            SCR_GuideMgr.FinishedGuide();
        }

        /// <summary>
        /// Only a release (isPress false) does anything. The index is read before DoStop, and
        /// end-list talks stop here. The last guide of a normal chapter plays the unlock animation;
        /// every other end-list talk hands control back through GuideFromBattle.
        /// </summary>
        public static void ClickTalkDialogCallBack(bool isPress) {
            if (ms_instance == null) {
                return;
            }
            if (!isPress) {
                string tmpTalkIndex = ms_instance.m_sTalkIndex;
                if (CSDialogTriggerCfg.f_lstEndCommunication.Contains(tmpTalkIndex)) {
                    ms_instance.DoStop();
                    if (CSMapInfo.ms_bNormalChapLastField)
                    {//正关最后一个引导
                        SCR_TournamentChapMgr.f_instance.PlayUnlockChapAni();
                        return;
                    }
                    //指引结束之后，还需要做什么的时候调用此方法
                    SCR_GuideMgr.GuideFromBattle();
                    return;
                }
                ms_instance.DoStop();

                bool bCanReturn = true;
                TemporaryFunc(ref bCanReturn,tmpTalkIndex);
                // TemporaryFunc handled the step, so the row's action is skipped.
                if(bCanReturn == true){
                    return;
                }

                // The row is assumed to exist, since DoPlay found it for this index.
                CSCommunicationCfg curTalkCfg = CSCommunicationCfg.GetData(tmpTalkIndex);
                string sTmpTipAction = curTalkCfg.f_sAction;
                switch (sTmpTipAction) {
                    case "创建线框":
                        ms_instance.m_fWireFrameInvokeTime = curTalkCfg.f_fWireFrameInvokeTime;
                        ms_instance.m_sTargetName = curTalkCfg.f_sWireFrameTargetName;
                        ms_instance.m_tipPos = curTalkCfg.f_sWireFrameTipPos;
                        ms_instance.m_sTipData = curTalkCfg.f_sWireFrameTipData;
                        // A positive delay enables the checker so CheckTime creates the wire frame
                        // later; otherwise it is created now.
                        if (ms_instance.m_fWireFrameInvokeTime > 0) {
                            SCR_CommunicationCheckTime.ms_Instance.enabled = true;
                        }
                        else {
                            ms_instance.OnTickCreateWireFrame();
                        }
                        break;
                    case "保存指引并触发主界面指引":
                        FinishGuide();
                        SCR_GuideMgr.TriggerEvent("主界面");
                        break;
				   case "展示英雄":
					    ShowHero(curTalkCfg);
					   break;
                   case "保存指引并恢复游戏":
                     SCR_GameMain.SetTimeScale(1f);
					FinishGuide();
					break;
				   case "保存指引并展示英雄":
                    ShowHero(curTalkCfg);
					FinishGuide();
					break;
				   case "保存指引":
					FinishGuide();
					break;
                   // Any action not listed falls through to the next talk in the chain.
                   default:
                        DoNextTalk();
                        break;

                }
            }
        }
        /// <summary>
        /// The completed list is a comma-separated string matched by whole entry. Example: stored
        /// "a,b" with "c" saves "a,b,c" and returns false; with "b" it returns true and saves
        /// nothing. Without bNeedSaveGuide it returns false at once.
        /// </summary>
        public bool RetGuideTriggerState(string sGuideName, bool bNeedSaveGuide = false) {
            if (bNeedSaveGuide == false) {
                return false;
            }
            bool isInCompete = false;
            string sCompeteTalk = I_Unity2Dll.RetClientDataInfo("已完成指引");
            if (sCompeteTalk.Length > 0) {
                string[] lodLstitem = sCompeteTalk.Split(',');
                for (int i = 0; i < lodLstitem.Length; i++) {
                    if (lodLstitem[i] == sGuideName) {
                        isInCompete = true;
                        break;
                    }
                }
            }

            if (false == isInCompete) {
                if (sCompeteTalk.Length == 0) {
                    sCompeteTalk = sGuideName;
                }
                else {
                    sCompeteTalk = sCompeteTalk + "," + sGuideName;
                }
                CSSaveData.saveData("已完成指引", sCompeteTalk, "逻辑数据");
            }
            return isInCompete;
        }
        public static void PlayTalk(string sTalkIndex) {

            if (ms_instance == null) {
                ms_instance = new CSCommunication(sTalkIndex);
            }
            if (ms_instance.m_bPlaying) {
                return;
            }
            // Called without the save flag, so this is false and the talk always plays.
            bool bIsInCompete = ms_instance.RetGuideTriggerState(sTalkIndex);
                if (false == bIsInCompete) {
                    ms_instance.DoPlay(sTalkIndex);
                }
        }
        public static void StopTalk() {
            if (ms_instance == null || !ms_instance.m_bPlaying) {
                return;
            }
            ms_instance.DoStop();
        }
        /// <summary>
        /// Any next index containing "END", such as "ENDCLOSE", ends the chain, and the
        /// battle-start tips show if the row asked for it. Requires ms_instance to exist; it runs
        /// after DoStop, so PlayTalk is not blocked.
        /// </summary>
        public static void DoNextTalk() {
            //这次对话的结尾如果是连续对话则继续播放
            if (!ms_instance.m_sNextDialog.Contains("END")) {
                CSCommunication.PlayTalk(ms_instance.m_sNextDialog);
            }
            else {
                if (ms_instance.m_bStartBattle) {
                    SCR_BattleScene.m_scrBattleStartEffect.f_uiBattleStartTips.Show();
                }
            }
        }
        /// <summary>
        /// Write-only; lets other code reset the playing state.
        /// </summary>
        public bool f_bPlaying {
            set { m_bPlaying = value; }
        }

        /// <summary>
        /// Runs only when the talk name matches the configured battle add-soldier talk, and then
        /// returns true so TemporaryFunc stops there. It disables every arms button's collider.
        /// Each button whose soldier is listed slides up from 200 units below, is activated, and
        /// restores 200 MP to the fort. The last match is the one kept in the statics.
        /// </summary>
        private static bool CheckBattleAddSoldierGuide(string sCommunicationName) {
            if (CSBattleAddSoldier.ms_BattleAddEventCfg == null) {
                return false;
            }
            if (sCommunicationName == CSBattleAddSoldier.ms_BattleAddEventCfg.f_sCommunication) {
                List<SCR_ArmsBtn> instancePlayer = SCR_ArmsBtnMgr.InstancePlayer.f_lstArmsBtn;
                for (int i = 0; i < instancePlayer.Count; i++) {
                    instancePlayer[i]._goSelfChild.GetComponent<BoxCollider>().enabled = false;
                    if (CSBattleAddSoldier.ms_lstSoldierName.Contains(instancePlayer[i].f_sSoldierName)) {
                        m_goMoveArmsBtn = instancePlayer[i].gameObject;
                        m_sArmsBtnName = instancePlayer[i].f_sSoldierName;
                        TweenPosition tweenPos = m_goMoveArmsBtn.GetComponent<TweenPosition>();
                        tweenPos.from = m_goMoveArmsBtn.transform.localPosition + Vector3.down * 200;
                        tweenPos.to = m_goMoveArmsBtn.transform.localPosition;
                        tweenPos.PlayForward();
                        tweenPos.SetOnFinished(ArmsBtnTweenFinished);
                        m_goMoveArmsBtn.SetActive(true);
                        CSBattleMgr.f_instance.f_playerTeam.f_fort.RecoverMP(200);
                    }

                }

                return true;
            }

            return false;
        }


        /// <summary>
        /// Clears onFinished so the handler runs once, then shows the hero at the button's position
        /// relative to UIRoot.
        /// </summary>
        private static void ArmsBtnTweenFinished() {
            TweenPosition tweenPos = m_goMoveArmsBtn.GetComponent<TweenPosition>();
            tweenPos.onFinished = null;
            Transform targetTrans = GameObject.FindGameObjectWithTag("UIRoot").transform;
            Vector3 objLocalPos = targetTrans.InverseTransformPoint(m_goMoveArmsBtn.transform.position);

            List<string> lstShowHero = new List<string>();
            lstShowHero.Add(m_sArmsBtnName);
            ShowHero(null,lstShowHero,objLocalPos);
        }

        /// <summary>
        /// Re-enables every arms button's collider, which CheckBattleAddSoldierGuide turned off,
        /// then clears the statics. Requires m_goMoveArmsBtn to be set.
        /// </summary>
        public static void InvokeShowSoldier() {
            SCR_ArmsBtn scrMoveBtn = m_goMoveArmsBtn.GetComponent<SCR_ArmsBtn>();
            List<SCR_ArmsBtn> instancePlayer = SCR_ArmsBtnMgr.InstancePlayer.f_lstArmsBtn;
            for (int i = 0; i < instancePlayer.Count; i++) {
                instancePlayer[i]._goSelfChild.GetComponent<BoxCollider>().enabled = true;
            }
            CSSoldierClickGuide.ArmsBtnCreateWireFrameByName(CSBattleAddSoldier.ms_BattleAddEventCfg.f_sGuideHero, true, true);
            m_goMoveArmsBtn = null;
            m_sArmsBtnName = "";
        }

    }
}
