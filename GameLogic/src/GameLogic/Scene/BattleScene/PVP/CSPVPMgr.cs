using System.Collections.Generic;
using UnityEngine;
using GameLogic.Config;

namespace GameLogic.Scene.BattleScene.PVP
{
    /// <summary>
    /// State of the arena fight in progress and of the player's arena standing, filled from the
    /// server messages and read by the arena windows. Tiers count from 1 (青铜) to 4 (钻石).
    /// </summary>
    class CSPVPMgr
    {
        //敌方信息
        public static string ms_sEnemyHero = "";
        public static string ms_sEnemyHeroInfos = "";
        public static string ms_sEnemyName = "";
        public static string ms_sSelfName = "";
        public static int ms_uEnemyFortLevel = 1;
        public static int ms_uStartMp = 0;

        //战斗前的准备阶段
        public static bool ms_bPVPStartPre = false;
        public static bool ms_bIsFirstPVP = false;
        public static bool ms_bShowAddScore = false;
        public static bool _isWin = false;
        public static int _uPlayerPVPState = -1;
        public static int ms_PVPTime = 0;

        //段位、名次、积分
        public static int ms_uPVPExpLevel = 1;
        public static int ms_uPreLevel = 1;
        public static int ms_uPrePos = 0;
        public static int ms_uPreScore = 0;

        //耐力
        public static int ms_uPVPStamina = 0;
        public static int ms_uAllStamina = 0;
        public static int ms_uPVPStaminaCD = 0;

        //奖励
        public static bool ms_bCanAward = false;
        public static bool ms_bCanDayAward = false;
        public static List<string> ms_lstAward = new List<string>();
        public static string ms_sDayAward = "";

        /// <summary>
        /// Share of the experience bar that counts as full or empty when the bar is animated.
        /// </summary>
        public static float ms_fDelFillAmount = 0.01f;

        /// <summary>
        /// Arena level and bar fill for a score: each level takes its row's experience, e.g. rows
        /// of 100 and 200 put a score of 250 at level 2 with 150 of 200, a fill of 0.75. Past the
        /// last row the bar is full.
        /// </summary>
        public static void GetExpFillAmount(int uScore, ref int uLevel, ref float fFillAmount)
        {
            uLevel = 1;
            CSPVPExpCfg cfg = CSPVPExpCfg.GetData(uLevel);
            while (cfg != null && cfg.f_uLevelUpNeedExp > 0 && uScore >= cfg.f_uLevelUpNeedExp)
            {
                uScore -= cfg.f_uLevelUpNeedExp;
                uLevel++;
                cfg = CSPVPExpCfg.GetData(uLevel);
            }
            fFillAmount = (cfg == null || cfg.f_uLevelUpNeedExp <= 0) ? 1f : (float)uScore / cfg.f_uLevelUpNeedExp;
        }

        /// <summary>
        /// Award group name of a tier; empty for a tier that has none.
        /// </summary>
        public static string GetAwardLevel(int uLevel)
        {
            switch (uLevel)
            {
                case 1:
                    return "青铜";
                case 2:
                    return "白银";
                case 3:
                    return "黄金";
                case 4:
                    return "钻石";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The nearest better rank that has an award, searched from the rank above uPos in the
        /// player's tier and then from rank 200 in the tiers above, e.g. "白银第10名"; "无" when
        /// there is none.
        /// </summary>
        public static string GetPVPNextAward(int uLevel, int uPos)
        {
            for (int i = uLevel; i <= 4; i++)
            {
                string sGroup = GetAwardLevel(i);
                int uStart = i == uLevel ? uPos - 1 : 200;
                for (int j = uStart; j > 0; j--)
                {
                    if (CSPVPAwardCfg.GetLstData(sGroup, j) != null)
                    {
                        return sGroup + "第" + j + "名";
                    }
                }
            }
            return "无";
        }

        /// <summary>
        /// Beating an enemy from a higher tier earns that tier's award, claimed later through the
        /// arena window.
        /// </summary>
        public static void CheckPVPAward(int uOldEnemyLevel, int uOldPlayerLevel)
        {
            ms_lstAward.Clear();
            ms_bCanAward = _isWin && uOldEnemyLevel > uOldPlayerLevel && GetAwardLevel(uOldEnemyLevel) != string.Empty;
            if (ms_bCanAward)
            {
                ms_lstAward.Add(GetAwardLevel(uOldEnemyLevel));
            }
        }

        /// <summary>
        /// The daily award is the one of the tier the player held.
        /// </summary>
        public static void CheckPVPDayAward(int uOldPlayerLevel)
        {
            ms_sDayAward = GetAwardLevel(uOldPlayerLevel);
        }

        /// <summary>
        /// Shows the items the server sent for the arena award in the open reward window.
        /// </summary>
        public static void ShowPVPAward()
        {
            SCR_RewardMgr rewardMgr = Object.FindObjectOfType(typeof(SCR_RewardMgr)) as SCR_RewardMgr;
            if (rewardMgr != null)
            {
                rewardMgr.ShowReward(CSPVPAward.f_dicAward);
            }
        }

        /// <summary>
        /// Arena fights are fought automatically.
        /// </summary>
        public static void SetPVPAutoFish()
        {
            if (CSSceneMgr.f_bPVPRefreshStyle)
            {
                SCR_AutoFishFightBtn.f_bAutoFightState = true;
                Framework.I_Unity2Dll.ChangeAutoFightState(true);
            }
        }

        /// <summary>
        /// Arena forts take no damage, so a side whose last soldier has died loses: its fort
        /// falls, which ends the battle for the other side.
        /// </summary>
        public static void CheckPVPGameOver(bool bIsPlayer)
        {
            if (!CSSceneMgr.f_bPVPRefreshStyle || ms_bPVPStartPre || CSBattleMgr.f_instance.f_bGameOver)
            {
                return;
            }
            CSTeam team = bIsPlayer ? CSBattleMgr.f_instance.f_playerTeam : CSBattleMgr.f_instance.f_enemyTeam;
            if (team.f_uSoldierNum <= 0 && team.f_fort != null && !team.f_fort.f_bIsDie)
            {
                team.f_fort.Death(Vector3.zero, team.f_fort.f_position, true, true, false, null);
            }
        }
    }
}
