/*
 * Holds all state for the 1v7 mode in statics and connects the battle to the server. Server
 * replies fill lists through Begin/add/End call groups: Begin clears a list, each add skips a name
 * already present, and ReturnOneVSSevenEnemyEnd sorts the challengers by score. At the end of a
 * battle, SetOneVSSevenData gathers both teams' units, fort damage, MP, hero card durability and
 * hero feat marks into comma-joined strings. It sends them together with the battery statics that
 * CSBatteryII keeps here. Award claims go out through GetOneVsSevenAward and come back through
 * RetOneVsSevenAward.
 */
using GameLogic.Common;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Fight.Sufferer;
using GameLogic.InitData;
using GameLogic.Rpc;
using GameLogic.Scene.BattleScene.Statistics;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic.Scene.BattleScene.OneVSSeven
{
    class CSOneVSSeven
    {
        public static GameObject ms_OneVsSevenPanel;
        /// <summary>
        /// 是否开启1V7的活动
        /// </summary>
        public static bool ms_OpenOneVSSeven { get; set; }
        /// <summary>
        /// 打输要倒掉的基地
        /// </summary>
        private static CSFort m_LoseFort;
        /// <summary>
        /// 玩家使用的兵种名
        /// </summary>
        public static string[] ms_sSoldierName { get; set; }
        /// <summary>
        /// 玩家使用的兵种个数
        /// </summary>
        public static string[] ms_sSoldierNum { get; set; }
        /// <summary>
        /// 敌方使用的兵种名
        /// </summary>
        public static string[] ms_sEnemySoldierName { get; set; }
        /// <summary>
        /// 敌方使用的兵种个数
        /// </summary>
        public static string[] ms_sEnemySoldierNum { get; set; }
        /// <summary>
        /// 敌方打败的玩家姓名
        /// </summary>
        public static List<string> ms_sEnemyName { get; set; }
        /// <summary>
        /// 对潮汐方打败玩家所加积分
        /// </summary>
        public static List<int> ms_uEnemyScore { get; set; }
        /// <summary>
        /// 记录玩家使用英雄
        /// </summary>
        public static List<string> ms_sUsedHero { get; set; }
        /// <summary>
        /// 记录玩家使用英雄耐久
        /// </summary>
        public static List<int> ms_uUsedHeroBlood { get; set; }
        /// <summary>
        /// 所有玩家英雄名
        /// </summary>
        public static List<string> ms_sHero { get; set; }
        /// <summary>
        /// 所有玩家英雄功勋
        /// </summary>
        public static List<int> ms_uHeroFeat { get; set; }
        /// <summary>
        /// 玩家法力值
        /// </summary>
        public static int ms_uMp { get; set; }
        /// <summary>
        /// 玩家初始法力值
        /// </summary>
        public static int ms_uInitialMp { get; set; }
        /// <summary>
        /// 玩家主基损失的血量
        /// </summary>
        public static int ms_uFortHp { get; set; }
        /// <summary>
        /// 玩家水晶损失的血量
        /// </summary>
        public static int ms_uWallHp { get; set; }
        /// <summary>
        /// 玩家胜利次数
        /// </summary>
        public static int ms_uWinNum { get; set; }
        /// <summary>
        /// 是否已完成1vs7挑战
        /// </summary>
        public static int ms_uFinish { get; set; }
        /// <summary>
        /// 敌方基地损失的血量
        /// </summary>
        public static int ms_uEnemyFortHp { get; set; }
        /// <summary>
        /// 敌方法力值
        /// </summary>
        public static int ms_uEnemyMp { get; set; }
        /// <summary>
        /// 1vs7的奖励类型
        /// </summary>
        public static int ms_uAwardType { get; set; }
        /// <summary>
        /// 玩家电池个数
        /// </summary>
        public static int ms_uBatteryNum { get; set; }
        /// <summary>
        /// 玩家电池输出比
        /// </summary>
        public static int ms_uBatteryPercent { get; set; }
        /// <summary>
        /// 上次打的场数
        /// </summary>
        public static int ms_uLastFightNum { get; set; }
        /// <summary>
        /// 每个英雄的功勋
        /// </summary>
        public static Dictionary<string, int[]> ms_HeroFeatData { get; set; }

        public static string ms_sEnemyHeros { get; set; }

        public static string ms_sPlayerName { get; set; }

        /// <summary>
        /// The lists and the player's soldier arrays start empty instead of null. The player name
        /// is copied once, when the class is first used.
        /// </summary>
        static CSOneVSSeven()
        {
            ms_OpenOneVSSeven = false;
            ms_sEnemyName = new List<string>();
            ms_uEnemyScore = new List<int>();
            ms_sUsedHero = new List<string>();
            ms_uUsedHeroBlood = new List<int>();
            ms_sHero = new List<string>();
            ms_uHeroFeat = new List<int>();
            ms_sSoldierName = new string[0];
            ms_sSoldierNum = new string[0];
            ms_HeroFeatData = new Dictionary<string, int[]>();

            ms_sPlayerName = CSUserData.f_sPlayerName;
        }

        public static void SetLoseFort(CSFort fort)
        {
            m_LoseFort = fort;
        }

        public static void LoseFortShowAward()
        {
            // SetLoseFort must have been called first; the last fort that was set is the one used.
            m_LoseFort.SetCanShowAward(true);
        }

        public static void CreateOneVSSevenPanel()
        {
            // When the current guide is the 1v7 guide, it is cleared and finished before the panel
            // opens.
            if (SCR_GuideMgr.m_sCurGuide == "指引1v7")
            {
                SCR_GuideMgr.DestroyGuideMark();
                SCR_GuideMgr.CanFinishGuide();
                SCR_GuideMgr.FinishedGuide();
            }
            if (SCR_ActivityPanel.f_instance != null)
            {
                SCR_ActivityPanel.f_instance.DestoryPanel();
            }
            // The panel is created only when none exists, under the object tagged "UIRoot".
            // InitOneVSSevenPanel then runs through SCR_OneVSSeven.f_instance on every call,
            // whether the panel is new or already existed.
            if (SCR_OneVSSeven.f_instance == null)
            {
                GameObject oneVsSevenPanel = CSPrefabMgr.CreateGameObject("OneVSSevenPanel");
                oneVsSevenPanel.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
                oneVsSevenPanel.transform.localScale = Vector3.one;
                oneVsSevenPanel.transform.localPosition = Vector3.zero;
                ms_OneVsSevenPanel = oneVsSevenPanel;
            }
            SCR_OneVSSeven.f_instance.InitOneVSSevenPanel();
        }

        public static void StartOneVSSeven()
        {
            string sSceneName = CSSceneMgr.f_sCurFieldId;
            // Only a field whose id contains "OneVSSeven" starts the mode. Starting turns on auto
            // fight and starts the 1v7 soldier refresh.
            if (!sSceneName.Contains("OneVSSeven"))
            {
                return;
            }
            Framework.I_Unity2Dll.ChangeAutoFightState(true);
            GameLogic.Scene.BattleScene.RefreshSoldiers.CSRefreshSoldiersMgr.instance.OneVSSevenStart();
        }

        /// <summary>
        /// 获得玩家卡牌该类型的英雄已有的卡牌耐久度
        /// </summary>
        public static int SoldierCardBlood(string sSoldierName)
        {
            // Returns the durability the server sent for this hero card. A card that is not in the
            // list gets the full value, 8.
            for (int i = 0; i < ms_sUsedHero.Count; i++)
            {
                if (ms_sUsedHero[i] == sSoldierName)
                {
                    return ms_uUsedHeroBlood[i];
                }
            }
            return 8;//卡牌耐久度满值
        }

        /// <summary>
        /// 获取兵种数据
        /// </summary>
        private static void GetSoldierData(out string sSoldierName, out string sSoldierNum, bool bPlayer)
        {
            CSTeam Team;
            if (bPlayer)
            {
                Team = CSBattleMgr.f_instance.f_playerTeam;
            }
            else
            {
                Team = CSBattleMgr.f_instance.f_enemyTeam;
            }
            sSoldierName = "";
            sSoldierNum = "";
            // Floor and sky members are merged and counted by model name, in first-seen order.
            // Example: floor units A, A and sky unit B give names "A,B" and counts "2,1". An empty
            // team gives two empty strings.
            List<CSBaseSufferer> lstSoldiers = new List<CSBaseSufferer>();
            List<string> lstName = new List<string>();
            lstSoldiers.AddRange(Team.f_lstFloorMembers);
            lstSoldiers.AddRange(Team.f_lstSkyMembers);
            for (int i = 0; i < lstSoldiers.Count; i++)
            {
                string sName = lstSoldiers[i].GetModelName();
                if (!lstName.Contains(sName))
                {
                    lstName.Add(sName);
                }
            }
            int uNum = 0;
            for (int i = 0; i < lstName.Count; i++)
            {
                sSoldierName += lstName[i] + ",";
                uNum = 0;
                for (int j = 0; j < lstSoldiers.Count; j++)
                {
                    string sName = lstSoldiers[j].GetModelName();
                    if (lstName[i] == sName)
                    {
                        uNum++;
                    }
                }
                sSoldierNum += uNum.ToString() + ",";
            }
            // The trailing comma is trimmed only when something was written; the two strings
            // always gain entries together.
            if (sSoldierNum != "")
            {
                sSoldierName = sSoldierName.Substring(0, sSoldierName.Length - 1);
                sSoldierNum = sSoldierNum.Substring(0, sSoldierNum.Length - 1);
            }
        }


        /// <summary>
        /// 获取耐久英雄使用数据
        /// </summary>
        /// <returns></returns>
        private static void GetUsedHeroData(out string sUsedHero, out string sUsedHeroBlood)
        {
            sUsedHero = "";
            sUsedHeroBlood = "";
            List<SCR_ArmsBtn> lstArms = SCR_ArmsBtnMgr.InstancePlayer.f_lstArmsBtn;
            // Each current card's durability is first copied into the matching server entry, so
            // the values sent reflect this battle.
            for (int i = 0; i < lstArms.Count; i++)
            {
                for (int j = 0; j < ms_sUsedHero.Count; j++)
                {
                    if (lstArms[i].f_sSoldierName == ms_sUsedHero[j])
                    {
                        ms_uUsedHeroBlood[j] = lstArms[i].m_uCardBlood;
                        break;
                    }
                }
            }

            // The output lists the heroes the server knows first, in their order, then any current
            // card not among them. Names and durabilities stay index-aligned.
            for (int i = 0; i < ms_sUsedHero.Count; i++)
            {
                sUsedHero += ms_sUsedHero[i] + ",";
                sUsedHeroBlood += ms_uUsedHeroBlood[i].ToString() + ",";
            }
            for (int i = 0; i < lstArms.Count; i++)
            {
                if (!(ms_sUsedHero.Contains(lstArms[i].f_sSoldierName)))
                {
                    sUsedHero += lstArms[i].f_sSoldierName + ",";
                    sUsedHeroBlood += lstArms[i].m_uCardBlood.ToString() + ",";
                }
            }
            if(sUsedHero != "")
            {
                sUsedHero = sUsedHero.Substring(0, sUsedHero.Length - 1);
                sUsedHeroBlood = sUsedHeroBlood.Substring(0, sUsedHeroBlood.Length - 1);
            }
        }

        private static string GetsStatisticsHeroData(string sStatisticsHero)
        {
            // The result is built from scratch, and the argument's value is not used. Every hero
            // in the statistics list gets [feat, mark] in ms_HeroFeatData. Heroes with feat under
            // 10 are also listed and marked 5, 4, 3, 2, 1, then 0 for the rest, in list order.
            // Example: X (feat 12), Y (3) and Z (0) give "Y,Z", with X [12,0], Y [3,5] and Z
            // [0,4].
            sStatisticsHero = "";
            int uDataCount = CSDamageStatistics.ms_HeroNameListNext.Count;
            int uMarkScore = 5;
            ms_HeroFeatData.Clear();
            for(int i = 0; i < uDataCount; i++)
            {
                string sName = CSDamageStatistics.ms_HeroNameListNext[i];
                int uHeroFeat = GetHeroFeat(sName);
                int[] arrFeatData = new int[2];
                arrFeatData[0] = uHeroFeat;
                arrFeatData[1] = 0;
                ms_HeroFeatData[sName] = arrFeatData;
                if(uHeroFeat < 10)
                {
                    sStatisticsHero += sName + ",";
                    ms_HeroFeatData[sName][1] = uMarkScore;
                    uMarkScore--;
                    if (uMarkScore < 0)
                    {
                        uMarkScore = 0;
                    }
                }
            }
            if(sStatisticsHero != "")
            {
                sStatisticsHero = sStatisticsHero.Substring(0, sStatisticsHero.Length - 1);
            }
            return sStatisticsHero;
        }


        /// <summary>
        /// 获取自家基地数据
        /// </summary>
        private static void GetPlayerFortData(out int uMp, out int uFortHp, out int uWallHp, bool bIsWin)
        {
            uMp = 0;
            uFortHp = 0;
            uWallHp = 0;
            CSTeam team = CSBattleMgr.f_instance.f_playerTeam;
            uMp = SCR_SetCurMagicValue.f_instance.m_uPlayerCurMp;
            // On a win, the remaining time multiplied by the MP recovery rate is added to the
            // current MP, and the fort loss is max HP minus current HP. Example: max 1000 and
            // current 700 give 300. On a loss, the fort loss is counted as half the max, which is
            // 500 for the same fort.
            if (bIsWin)
            {
                uMp += SCR_BattleDuration.f_instance.m_uRemainingtime * CSFortMp.CurMagicRecover;
                uFortHp = (int)(team.f_fort.f_fFortMaxHp - team.f_fort.f_fFortHp);
            }
            else
            {
                uFortHp = (int)(team.f_fort.f_fFortMaxHp / 2);
            }
            // Wall loss is counted only when the team has a wall, and it is counted the same way
            // for a win or a loss.
            if (team.f_wall != null)
            {
                uWallHp = (int)(team.f_wall.f_fWallMaxHp - team.f_wall.f_fWallHp);
            }
        }

        /// <summary>
        /// 获取敌方方基地数据
        /// </summary>
        private static void GetEnemyFortData(out int uEnemyFortHp, out int uEnemyMp, bool bIsWin)
        {
            uEnemyFortHp = 0;
            uEnemyMp = 0;
            CSTeam team = CSBattleMgr.f_instance.f_enemyTeam;
            // Enemy values are filled only on a loss; on a win both stay 0.
            if (!bIsWin)
            {
                uEnemyFortHp = (int)(team.f_fort.f_fFortMaxHp - team.f_fort.f_fFortHp);
                List<CSBaseSufferer> lstSoldiers = new List<CSBaseSufferer>();
                lstSoldiers.AddRange(team.f_lstFloorMembers);
                lstSoldiers.AddRange(team.f_lstSkyMembers);
                // Each enemy floor and sky member adds its config fort MP value divided by its
                // refresh count. The enemy's current MP is then added on top.
                for (int i = 0; i < lstSoldiers.Count; i++)
                {
                    string sName = lstSoldiers[i].GetModelName();
                    CSSoldierCfg soldierCfg = CSSoldierCfg.GetData(sName);
                    uEnemyMp += (soldierCfg.f_uArmsDamageFortMP / soldierCfg.f_uRefreshNum);
                }
                uEnemyMp += SCR_SetCurMagicValue.f_instance.m_uEnemyCurMp;
            }
        }

        /// <summary>
        /// 发送1v7玩家数据
        /// </summary>
        public static void SetOneVSSevenData(bool bIsWin)
        {
            string sSoldierName = "";
            string sSoldierNum = "";
            string sEnemySoldierName = "";
            string sEnemySoldierNum = "";
            string sUsedHero = "";
            string sUsedHeroBlood = "";
            string sStatisticsHero = "";
            int uMp = 0;
            int uFortHp = 0;
            int uWallHp = 0;
            int uEnemyFortHp = 0;
            int uEnemyMp = 0;
            // The order matters: hero durabilities are refreshed from the cards before they are
            // joined, and damage statistics are set before the hero feat marks are read from them.
            GetSoldierData(out sSoldierName, out sSoldierNum, true);//我方
            GetSoldierData(out sEnemySoldierName, out sEnemySoldierNum, false);//敌方
            GetPlayerFortData(out uMp, out uFortHp, out uWallHp, bIsWin);
            GetEnemyFortData(out uEnemyFortHp, out uEnemyMp, bIsWin);
            GetUsedHeroData(out sUsedHero, out sUsedHeroBlood);//英雄耐久度
            CSDamageStatistics.SetDamageStatistics();
            sStatisticsHero = GetsStatisticsHeroData(sStatisticsHero);
            CSGac2GasShellCall.OneVSSevenFightWin(sSoldierName, sSoldierNum, uMp, uFortHp, uWallHp,
                sUsedHero, sUsedHeroBlood, sStatisticsHero, ms_uBatteryNum, ms_uBatteryPercent, bIsWin, uEnemyFortHp, uEnemyMp, sEnemySoldierName, sEnemySoldierNum);
            // The used-hero names are cleared after sending; the durability list is cleared by
            // ReturnOneVSSevenHeroBegin.
            ms_sUsedHero.Clear();
        }
        /// <summary>
        /// 返回英雄功勋
        /// </summary>
        /// <param name="sHeroName"></param>
        /// <returns></returns>
        public static int GetHeroFeat(string sHeroName)
        {
            // A hero that is not in the list has feat 0. If a name appears more than once, the
            // last match wins.
            if (!ms_sHero.Contains(sHeroName))
            {
                return 0;
            }
            int uResult = 0;
            for (int i = 0, uCount = ms_sHero.Count; i < uCount; i++)
            {
                if (ms_sHero[i] == sHeroName)
                {
                    uResult = ms_uHeroFeat[i];
                }
            }
            return uResult;
        }

        public static void ReturnOneVSSevenHeroBegin()
        {
            ms_sUsedHero.Clear();
            ms_uUsedHeroBlood.Clear();
        }

        public static void ReturnOneVSSevenHero(string sHeroName, int uHeroBlood)
        {
            // A repeated name is ignored and the first durability received is kept, so names and
            // values stay index-aligned.
            if(ms_sUsedHero.Contains(sHeroName))
            {
                return;
            }
            ms_sUsedHero.Add(sHeroName);
            ms_uUsedHeroBlood.Add(uHeroBlood);
        }

        public static void ReturnOneVSSevenHeroFeatBegin()
        {
            ms_sHero.Clear();
            ms_uHeroFeat.Clear();
        }

        public static void ReturnOneVSSevenHeroFeat(string sHeroName, int uHeroFeat)
        {
            // A repeated hero is ignored, so each name keeps the first feat value received.
            if (ms_sHero.Contains(sHeroName))
            {
                return;
            }
            ms_sHero.Add(sHeroName);
            ms_uHeroFeat.Add(uHeroFeat);
        }

        /// <summary>
        /// 返回刷新的当前挑战方玩家信息开始
        /// </summary>
        public static void ReturnOneVSSevenEnemyBegin()
        {
            ms_sEnemyName.Clear();
            ms_uEnemyScore.Clear();
        }
        /// <summary>
        /// 刷新的当前挑战方玩家信息
        /// </summary>
        /// <param name="sEnemyID">姓名</param>
        /// <param name="uEnemyScore">积分</param>
        public static void ReturnOneVSSevenEnemy(string sEnemyID, int uEnemyScore)
        {
            // A repeated challenger keeps the first score received.
            if (ms_sEnemyName.Contains(sEnemyID))
            {
                return;
            }
            ms_sEnemyName.Add(sEnemyID);
            ms_uEnemyScore.Add(uEnemyScore);
        }
        /// <summary>
        /// 返回刷新的当前挑战方玩家信息结束
        /// </summary>
        public static void ReturnOneVSSevenEnemyEnd()
        {
            int uListCount = ms_uEnemyScore.Count;
            // Bubble sort by score, ascending, swapping each name along with its score. Example:
            // scores 30, 10, 20 end as 10, 20, 30. Equal scores keep the order in which they
            // arrived.
            for (int i = 0; i < uListCount - 1; i++)
            {
                for (int j = 0; j < uListCount - 1 - i; j++)
                {
                    if (ms_uEnemyScore[j] > ms_uEnemyScore[j + 1])
                    {
                        int uTempSocre = ms_uEnemyScore[j];
                        ms_uEnemyScore[j] = ms_uEnemyScore[j + 1];
                        ms_uEnemyScore[j + 1] = uTempSocre;

                        string sTempName = ms_sEnemyName[j];
                        ms_sEnemyName[j] = ms_sEnemyName[j + 1];
                        ms_sEnemyName[j + 1] = sTempName;
                    }
                }
            }
        }

        /// <summary>
        /// 领取1vs7奖励
        /// </summary>
        public static void GetOneVsSevenAward()
        {
            CSGac2GasShellCall.GetOneVsSevenAward();
        }

        public static void RetOneVsSevenAward(bool bSuc, string sMsg)
        {
            // On success, the award window opens and the mode is entered again. On failure, the
            // server message is shown as a floating label.
            if (bSuc)
            {
                CreateAwardWnd();
                CSGac2GasShellCall.EnterOneVSSeven();
            }
            else
            {
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero);
            }
        }

        private static void CreateAwardWnd()
        {
            GameObject wndAward = CSPrefabMgr.CreateGameObject("RewardWnd");
            wndAward.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            wndAward.transform.localPosition = Vector3.zero;
            wndAward.transform.localScale = Vector3.one;
            SCR_RewardMgr rewardMgr = wndAward.GetComponent<SCR_RewardMgr>();
            string sValue = CSActivitiesStrValueCfg.GetData("1vs7通关奖励").f_sValue;
            // The config value is split by StrToList, and only its first two entries are used, as
            // an item name and an integer count; any further entries are not shown.
            List<string> lstPrize = CSBattleMgr.f_instance.StrToList(sValue);
            Dictionary<string, int> lstDict = new Dictionary<string, int>();
            lstDict[lstPrize[0]] = int.Parse(lstPrize[1]);
            rewardMgr.ShowReward(lstDict);
        }

        public static void OpenOneVSSeven()
        {
            // The mode is entered only if the flag was set, and the flag is always cleared, so one
            // set flag leads to one entry.
            if(ms_OpenOneVSSeven)
            {
                CSGac2GasShellCall.EnterOneVSSeven();
            }
            ms_OpenOneVSSeven = false;
        }
    }
}
