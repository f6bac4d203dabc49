/*
 * Keeps the daily challenge state reported by the server in static properties: day, current
 * challenge, completion count and reward stage. Requests go out through CSGac2GasShellCall, and
 * the Ret methods apply the replies, update the state and then drive whichever challenge UI is
 * open. RetCompleteChallenge and RetCanReceiveAward read CSDayChallengeCfg for the current
 * challenge. So ms_uCurChallenge must already be set, by login or a data reply, before they run.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Rpc;

namespace GameLogic.DayTask
{
    class CSDayChallenge
    {
        public static int ms_uDay { get; set; }
        public static int ms_uCurStage { get; set; }
        public static int ms_uCurChallenge { get; set; }
        public static int ms_uCompleteCount { get; set; }
        public static bool ms_bShowPrompt { get; set; }

        private CSDayChallenge()
        {
            ms_bShowPrompt = false;
        }

        public static void LoginRetChallengeData(int uDay, int uCurChallenge, int uCompleteCount, int uCurStage)
        {
            ms_uDay = uDay;
            ms_uCurChallenge = uCurChallenge;
            ms_uCompleteCount = uCompleteCount;
            ms_uCurStage = uCurStage;
        }

        public static void GetDayChallengeData()
        {
            CSGac2GasShellCall.GetDayChallengeData();
        }

        /// <summary>
        /// Created once and reused. After Unity destroys the object it compares equal to null, so
        /// the next reply creates it again.
        /// </summary>
        static GameObject m_goChallenge = null;
        public static void RetChallengeData(int uDay1, int uDay2, int uDay3, int uCurChallenge, int uCompleteCount, int uCurStage)
        {
            // Only the first day value is kept here; all three go to the UI's Init.
            ms_uDay = uDay1;
            ms_uCurChallenge = uCurChallenge;
            ms_uCompleteCount = uCompleteCount;
            ms_uCurStage = uCurStage;
            if (m_goChallenge == null)
            {
                m_goChallenge = CSPrefabMgr.CreateGameObject("DayChallenge");
                m_goChallenge.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
                m_goChallenge.transform.localPosition = Vector3.zero;
                m_goChallenge.transform.localScale = Vector3.one;
            }
            SCR_DayChallengeMgr dayChallengeMgr = m_goChallenge.GetComponent<SCR_DayChallengeMgr>();
            dayChallengeMgr.Init(uDay1, uDay2, uDay3, uCurChallenge, uCompleteCount, uCurStage);

        }

        //领取奖励
        public static void GetChallengeAward()
        {
            CSGac2GasShellCall.GetChallengeAward();
        }

        public static void RetChallengeAward(bool bSuc, int uCurStage, string sMsg)
        {
            // On success the stage is stored before the prompt refresh and the UI update, because
            // both read it. The challenge manager window takes priority over the tip window.
            if (bSuc)
            {
                ms_uCurStage = uCurStage;
                RetCanReceiveAward();
                if (SCR_DayChallengeMgr.f_instance != null)
                {
                    SCR_DayChallengeMgr.f_instance.RetChallengeAward(ms_uDay, ms_uCurChallenge, ms_uCompleteCount, ms_uCurStage, true);
                }
                else if (SCR_DayChallengeTip.f_instance != null)
                {
                    SCR_DayChallengeTip.f_instance.RetChallengeAward(ms_uDay, ms_uCurChallenge, ms_uCompleteCount, ms_uCurStage, true);
                }
            }
            else
            {
                // On failure only the server message is shown, and the stored stage is left
                // unchanged.
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.one, false, 1f);
            }
        }


        public static void RetCompleteChallenge(int uCompleteCount)
        {
            ms_uCompleteCount = uCompleteCount;
            RetCanReceiveAward();
            CSDayChallengeCfg dayChallengeCfg = CSDayChallengeCfg.GetData(ms_uCurChallenge);
            // Prompts when the count is positive, no greater than the last goal, and a multiple of
            // the prompt step. With f_arrGoal[3] 10 and f_uPrompt 5, counts 5 and 10 prompt, while
            // 7 and 15 do not.
            ms_bShowPrompt = uCompleteCount > 0 && uCompleteCount <= dayChallengeCfg.f_arrGoal[3] &&
                 uCompleteCount % dayChallengeCfg.f_uPrompt == 0;
            if (ms_bShowPrompt)
            {
                // Outside these two scenes the flag stays set, so CompleteChallengeTip can show
                // the tip later.
                if (SCR_InitGame.LoadedLevelName == "mainlineScene" || SCR_InitGame.LoadedLevelName == "selectLevelScene")
                {
                    CompleteChallengeTip();
                }
            }
        }
        public static void CompleteChallengeTip()
        {
            if (ms_bShowPrompt)
            {
                // Cleared before the tip is built, so each prompt is shown at most once.
                ms_bShowPrompt = false;
                GameObject goTip = CSPrefabMgr.CreateGameObject("DayChallengeTip");
                Transform transParent = goTip.transform;
                transParent.parent = SCR_MainLineRoot.GetTransformParent();
                transParent.localPosition = Vector3.zero;
                transParent.localScale = Vector3.one;
                SCR_DayChallengeTip dayChallengeTip = goTip.GetComponent<SCR_DayChallengeTip>();
                dayChallengeTip.CreateChallengeMemo(ms_uDay, ms_uCurChallenge, ms_uCompleteCount, ms_uCurStage);

            }
        }

        //主界面的对于挑战进度的提示
        public static void RetCanReceiveAward()
        {
            CSDayChallengeCfg dayChallengeCfg = CSDayChallengeCfg.GetData(ms_uCurChallenge);
            // Stage is clamped to 3 for indexing, so f_arrGoal needs four entries. Stage 2 with
            // goal 6 and count 6 gives a prompt; any stage above 3 gives none.
            int uIndex = ms_uCurStage > 3 ? 3 : ms_uCurStage;
            int uGoal = dayChallengeCfg.f_arrGoal[uIndex];

            bool bGetPrompt = ms_uCurStage <= 3 && !(ms_uCompleteCount < uGoal);
            if (SCR_DayChallenge.f_instance)
                SCR_DayChallenge.f_instance.RetCanReceiveAward(bGetPrompt);
        }

    }
}
