/*
 * Drives the card draw window under the mainline root, along with the helpers its animation and
 * results use. OpenCardWnd sends a draw request and blocks further clicks until SetRandomCard
 * builds the draw window and clears the guard; ReconnectionReset also clears it. Static helpers
 * pick random animation projects and read stage times and speeds from CSDrawCardMoveCfg. The
 * remaining methods route server results for gifts, failures and ten-draw purchases to the card
 * window and the cage. The lazily created singleton keeps the window objects and flags.
 */
using System;
using System.Collections.Generic;
using GameLogic.Scene.selectLevelScene.card;
using GameLogic.Config;
using GameLogic.Scene;
using GameLogic.Framework;
using GameLogic.Rpc;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Guide;
using GameLogic.InitData;
using UnityEngine;

namespace GameLogic.Scene.selectLevelScene.card
{
    public class CSCardMgr
    {
        private CSCardMgr() {}
        public static CSCardMgr f_instance
        {
            get
            {
                if (ms_instance == null)
                    ms_instance = new CSCardMgr();
                return  ms_instance;
            }
        }

        public void OpenCardWnd()
        {
            // The guard refuses a second click while a draw is pending. The method also returns
            // when the "打捞" feature is not open.
            if (m_bIsClickBtn || CSActionOpen.IsOpenAction("打捞", true, null) == false)
                return;

            m_bIsClickBtn = true;
            CSAudioMgr.PlaySound("点击界面正确响应");

            string sInGuide = SCR_GuideMgr.m_sCurGuide;
            switch (sInGuide)
            {
                case "进入打捞":
                    SCR_GuideMgr.DestroyGuideMark();
                    break;
            }

            // Before the request, the day-task window is destroyed, the mainline root's sound is
            // switched off and the UI background sound stops. The draw window's own music starts
            // in SetRandomCard.
            if (SCR_DayTask.f_instance != null)
                SCR_DayTask.f_instance.DestroyDayTask(true);
            SCR_MainLineRoot.f_instance.f_bCanPlaySound = false;
			CSAudioMgr.StopUIBgSound();
            I_Unity2Dll.GetRandomCard();
        }

        private void SetRandomCard(string sNeedLoadItem, int uCount, int uGive)
        {
            // Clears the click guard set by OpenCardWnd. The draw window is created once, reused,
            // and hung under the mainline root with the mainline menu hidden. Its manager is found
            // by the child path CardWnd/CardWndMgr, so renaming those children breaks the lookup.
            m_bIsClickBtn = false;
            if (m_goCardWnd == null)
                m_goCardWnd = CSPrefabMgr.CreateGameObject("DrawCardWnd");

            m_goCardWnd.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            m_goCardWnd.transform.localPosition = Vector3.zero;
            m_goCardWnd.transform.localScale = Vector3.one;
            SCR_MainLineRoot.f_instance.ShowMainlineMenu(false);

            SCR_CardWndMgr cardMgr = m_goCardWnd.transform.FindChild("CardWnd").FindChild("CardWndMgr").GetComponent<SCR_CardWndMgr>();
            cardMgr.InitItem(sNeedLoadItem, uCount, uGive);

			I_Unity2Dll.PlayUIBgAudioSound("打捞界面背景音乐");
        }

        public static int GetProjectByType(string sType)
        {
            // Returns a random entry of project list A, B or C. Random.Range with int bounds
            // excludes the maximum, so for a list [3, 5, 9] the index is 0 to 2. An unknown type
            // or an empty list returns 0.
            int sProjectIndex = 0;
            int iNumMin = 0;
            int iNumMax = 0;
            int iNum = 0;
            int iCountA = CSDrawCardMoveCfg.f_listProjectA.Count;
            int iCountB = CSDrawCardMoveCfg.f_listProjectB.Count;
            int iCountC = CSDrawCardMoveCfg.f_listProjectC.Count;
            switch (sType)
            {
                case "A":
                    {
                        iNumMax = iCountA;
                        if (iNumMax > 0)
                        {
                            iNum = UnityEngine.Random.Range(iNumMin, iNumMax);
                            sProjectIndex = CSDrawCardMoveCfg.f_listProjectA[iNum];
                        }
                    }
                    break;
                case "B":
                    {
                        iNumMax = iCountB;
                        if (iNumMax > 0)
                        {
                            iNum = UnityEngine.Random.Range(iNumMin, iNumMax);
                            sProjectIndex = CSDrawCardMoveCfg.f_listProjectB[iNum];
                        }
                    }
                    break;
                case "C":
                    {
                        iNumMax = iCountC;
                        if (iNumMax > 0)
                        {
                            iNum = UnityEngine.Random.Range(iNumMin, iNumMax);
                            sProjectIndex = CSDrawCardMoveCfg.f_listProjectC[iNum];
                        }
                    }
                    break;
            }

            return sProjectIndex;
        }

        public static int GetProjectByTime(int uWinnerStage, int uWinnerPoject)
        {
            // Stages 7, 8 and 9 read the winner project's time from their own table, which must
            // contain that project as a key. Any other stage uses 0.
            float uTime = 0.0f;
            int index = 0;
            int num;
            List<int> list = new List<int>();
            switch (uWinnerStage)
            {
                case 7:
                    uTime = CSDrawCardMoveCfg.f_dictSeven[uWinnerPoject];
                    break;
                case 8:
                    uTime = CSDrawCardMoveCfg.f_dictEight[uWinnerPoject];
                    break;
                case 9:
                    uTime = CSDrawCardMoveCfg.f_dictNine[uWinnerPoject];
                    break;
                default:
                    uTime = 0.0f;
                    break;
            }
            index = 0;
            num = 0;
            list = new List<int>();


            // Candidates are projects 1 up to the stage-seven count whose stage-seven time is
            // strictly greater; this expects that table's keys to run from 1 with no gaps. For
            // example, times {1: 4.0, 2: 5.5, 3: 3.0} with winner 1 at stage 7 give uTime 4.0 and
            // the single candidate 2.
            for (int i = 1; i <= CSDrawCardMoveCfg.f_dictSeven.Count; i++)
            {
                if (CSDrawCardMoveCfg.f_dictSeven[i] > uTime)
                {
                    list.Add(i);
                }
            }
            // If no project has a longer time, the winner's project is used.
            if (list.Count == 0)
                return uWinnerPoject;
            num = UnityEngine.Random.Range(0, list.Count);
            index = list[num];
            return index;
        }

        /// <summary>
        /// Uses the same stage lookup as GetProjectByTime and returns the time itself; stages other
        /// than 7 to 9 give 0.
        /// </summary>
        public static float GetWinnerNeedTime(int uWinnerStage, int uWinnerPoject)
        {
            float uTime = 0.0f;
            switch (uWinnerStage)
            {
                case 7:
                    uTime = CSDrawCardMoveCfg.f_dictSeven[uWinnerPoject];
                    break;
                case 8:
                    uTime = CSDrawCardMoveCfg.f_dictEight[uWinnerPoject];
                    break;
                case 9:
                    uTime = CSDrawCardMoveCfg.f_dictNine[uWinnerPoject];
                    break;
                default:
                    uTime = 0.0f;
                    break;
            }
            return uTime;
        }

        public static float GetStageSpeed(int uProjectIndex, int uStage)
        {
            return CSDrawCardMoveCfg.GetStageSpeed(uProjectIndex, uStage);
        }

        public void SetRandomCard(string sNeedLoadItem, int uCount, int uGive, bool bIsFirst)
        {
            // Stores the first-draw flag read by f_bIsFirstDrawCard before building the window.
            m_bIsFirstDrawCard = bIsFirst;
            SetRandomCard(sNeedLoadItem, uCount, uGive);
        }

        public static void SetWinner(int uWinnerIndex, bool bIsHeroStone) 
        {
            CSDll2Unity.SetWinner(uWinnerIndex, bIsHeroStone);
        }

        public static void ReturnGiveInfo(bool bIsSuccess, bool bIsHeroStone, string sHeroName, int uLevelStar)
        {
            // A failed gift is logged and the gift-hero save is requested through
            // CSGac2GasShellCall. A success goes to the cage, which must exist at that point.
            if (!bIsSuccess)
            {
                Debug.Log("ReturnGiveInfo");
                CSGac2GasShellCall.SaveGiveHero();
                return;
            }

            SCR_Cage.f_instance.ShowGiveCard(bIsSuccess, bIsHeroStone, sHeroName, uLevelStar);
        }

        public static void DrawCardFailBox(string sMsg)
        {
            // The not-enough-diamonds message goes to the card window's own handler, and nothing
            // is shown when that window is gone. Any other message appears as a floating label.
            switch (sMsg)
            {
                case "没有足够的钻石":
                    if (SCR_CardWndMgr.f_instance != null)
                        SCR_CardWndMgr.f_instance.NotHaveEnoughTicket();
                    break;
                default:
                    CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, false, 1.0f);
                    break;
            }
        }

        //购买十连抽返回,在确认购买后
        public void ShowTenTimesDrawWnd(bool bIsSuccess, string sMsg, string sTenTimesItemStr, int uCount, int uGive) 
        {
            // The ten-draw click flag is cleared before the result is checked, so a failure also
            // re-enables the button. The ten-draw view is built only while the card window exists.
            // The cage is initialised with that view only when the cage is present.
            if (SCR_CardWndMgr.f_instance != null)
            {
                SCR_CardWndMgr.f_instance.f_bIsClickTenTimes = false;
            }
            if (!bIsSuccess)
            {
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, false, 1.0f);
                return;
            }

            if (SCR_CardWndMgr.f_instance == null)
                return;

            GameObject goTenTimes = CSPrefabMgr.CreateGameObject("DrawCardTenTimes");
            goTenTimes.transform.parent = SCR_CardWndMgr.f_instance.gameObject.transform;
            goTenTimes.transform.localPosition = Vector3.zero;
            goTenTimes.transform.localScale = Vector3.one;
            SCR_DrawCardTenTimes script = goTenTimes.GetComponent<SCR_DrawCardTenTimes>();
            script.ShowItem(sTenTimesItemStr);
            if (SCR_Cage.f_instance != null)
            {
                SCR_Cage.f_instance.Init(uCount, uGive, script);
            }
        }

        public void SaveTenTimesDrawCard()
        {
            CSGac2GasShellCall.SaveTenTimesDrawCard();
        }

        public void CreateShowGetItem(string sName, int uCount, bool bIsStone)
        {
            // The win window is created once and reused until DestroyShowWnd nulls the field,
            // after which the next call creates a new one.
            if (m_goShowWinWnd == null)
                m_goShowWinWnd = CSPrefabMgr.CreateGameObject("ShowWinCard");

            Transform trans = m_goShowWinWnd.transform;
            trans.parent = SCR_MainLineRoot.GetTransformParent();
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            SCR_ShowWinCardWnd showWnd = m_goShowWinWnd.GetComponent<SCR_ShowWinCardWnd>();
            showWnd.InitWnd(sName, uCount, bIsStone);
        }

        public void DestroyShowWnd()
        {
            if (m_goShowWinWnd != null)
            {
                MonoBehaviour.Destroy(m_goShowWinWnd);
                m_goShowWinWnd = null;
            }
        }

        public void ReconnectionReset()
        {
            // Clears the click guard so OpenCardWnd accepts clicks again.
            m_bIsClickBtn = false;
        }
		
		/// <summary>
		/// Created by the first SetRandomCard call and reused after that.
		/// </summary>
		private GameObject m_goCardWnd = null;

        public bool f_bIsFirstDrawCard { get { return m_bIsFirstDrawCard; } }

        static CSCardMgr ms_instance;

        bool m_bIsFirstDrawCard = false;

        GameObject m_goShowWinWnd = null;

        bool m_bIsClickBtn = false;
    }
}
