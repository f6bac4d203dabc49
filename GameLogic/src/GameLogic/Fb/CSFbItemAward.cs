/*
 * Carries stage award data between the battle result, the server replies and the award windows,
 * all through static state. FbWinAward runs once per battle because of a latch. It sends special
 * fields (pvp, Woodcutting, Snatch) to their own handlers, and reports a normal stage's win or
 * loss to the server. Replies arrive as ReturnFbAwardBegin, one ReturnFbAward per item, then
 * ReturnFbAwardEnd. These fill ms_dictItemAward, which ShowFbItemAward or ShowSweepItemAward
 * pushes to the UI and then empties. RetFbItemAward is separate: it previews a field's configured
 * rewards straight from config.
 */
using GameEngine.Tick;

using GameLogic.Framework;
using GameLogic.Common;
using GameLogic.Scene;

using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.MagicEffect;
using GameLogic.Rpc;
using GameLogic.Snatch;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.TaskGoal;

using System;
using System.Collections.Generic;

using UnityEngine;

namespace GameLogic.Fb
{
    public class CSFbItemAward
    {
        public static bool ms_bHasExtraAward = false;

        /// <summary>
        /// Latch for FbWinAward: once it is true, every later call returns after the guide reset
        /// without reporting anything.
        /// </summary>
        public static bool ms_bHasGiveAward = false;

        /// <summary>
        /// Field name recorded by ReturnFbAwardBegin, so that ReturnFbAward can recognise the
        /// elite-arena special case.
        /// </summary>
        private static string ms_sCurFieldName = "";

        /// <summary>
        /// Comma-separated item names set by RetThreeMinExtraAward and split by RetFbAwardEquip.
        /// </summary>
        private static string ms_sThreeMinExtraAward = "";

        /// <summary>
        /// Item name to count for the award reply being received; filled by ReturnFbAward and
        /// emptied by each Show method.
        /// </summary>
        private static Dictionary<string, int> ms_dictItemAward = new Dictionary<string, int>();

        /// <summary>
        /// 处理FB道具奖励，得到对应的颜色框Icon
        /// </summary>
        public static void RetFbItemAward(string sFieldID)
        {
            // The begin call opens the preview list; items follow one RetFbAwardItem call each,
            // and no end call is made here.
            CSDll2Unity.RetFbAwardItemBegin();

            List<CSFbItemAwardCfg> lstFbAwardCfg = CSFbItemAwardCfg.GetData(sFieldID);
            if (lstFbAwardCfg != null)
            {
                // Also drops any pending server award entries, so calling this between
                // ReturnFbAward and a Show method loses them.
                ms_dictItemAward.Clear();
                for (int i = 0; i < lstFbAwardCfg.Count; ++i)
                {
                    CSBaseItemCfg cfgItem = CSBaseItemCfg.GetData(lstFbAwardCfg[i].f_sItemName);

                    string sQualify = cfgItem.f_sQualityImageId;
                    string sColorIcon = cfgItem.f_sColorIconId;           
                    uint count = lstFbAwardCfg[i].f_uItemCount;

                    // Each config row yields the item's colour icon, its quality frame and its
                    // count, in config order.
                    CSDll2Unity.RetFbAwardItem(sColorIcon, sQualify, (int)count);
                }
            }
        }

        /// <summary>
        /// Fb胜利，给参战英雄的阵营加经验值，关卡奖励
        /// </summary>
        public static void FbWinAward(bool bIsWin)
        {
            // Runs before the latch check, so a pending cut guide is reset even on repeated calls.
            if (SCR_GuideMgr.m_sCutGuide != "")
            {
                SCR_GuideMgr.ResetCutGuide();
            }

            if (ms_bHasGiveAward)
            {
                return;
            }

            ms_bHasGiveAward = true;

            // Recorded before the field-type branches, so pvp, Woodcutting and Snatch battles also
            // get the Win or Fail state.
            CSBattleMgr.f_instance.f_sBattleAccountState = bIsWin == true ? "Win" : "Fail";
            CSTaskGoalStar.f_instance = null;

            string sCurFieldId = CSSceneMgr.f_sCurFieldId;

            // Substring checks run in this order, so an id matching several keywords takes the
            // first branch. These modes skip the music stop and the normal award report.
            if (sCurFieldId.Contains(@"pvp"))
            {
                CSGac2GasShellCall.SetPVPGuideTime(bIsWin);
                return;
            }

            if (sCurFieldId.Contains(@"Woodcutting"))
            {
                CSGac2GasShellCall.UpdateWoodcutting(SCR_BattleDuration.f_instance.m_uWoodNum);
                return;
            }

            if (sCurFieldId.Contains(@"Snatch"))
            {
                CSSnatch.SnatchFightEnd(bIsWin);
                return;
            }

            // 停止背景音乐
            SCR_PlayBGMusic.StopBGMusic();

            if (bIsWin)
            {
                int uRecordID = 0;

                // The award record id comes from the main scene object and is sent back with the
                // win report.
                SCR_GameMain objMain = SCR_GameMain.f_instance;

                if (null != objMain)
                {
                    uRecordID = objMain.f_uAwardRecordID;

                    
                    CSGac2GasShellCall.FbWinAward(sCurFieldId, "", uRecordID);

                    // On a win in a field whose id contains 普通, if the chapter config marks that
                    // field as the last one, the chapter award is requested as well.
                    if (sCurFieldId.Contains("普通") && CSTournamentChapCfg.GetData(sCurFieldId).f_bIsLast)
                    {
                        CSGac2GasShellCall.ChapterAward(sCurFieldId);
                    }
                }
                else
                {
                    Debug.LogError("呃，找不到Main什么情况");
                }
            }
            else
            {
                // A loss sends only the field id; no record id is needed.
                CSGac2GasShellCall.FbGameOverFail(sCurFieldId);
            }
        }

        public static void ReturnFbAwardBegin(string sFieldName)
        {
            // Must be called before the ReturnFbAward calls of a reply; it resets the collected
            // items.
            ms_sCurFieldName = sFieldName;

            ms_dictItemAward.Clear();
        }

        public static void ReturnFbAward(int uItemType, string sItemName, int uItemCount)
        {
            // Elite-arena special case: the item named by the config key 精英本首次通关奖励 sets the
            // extra-award flag when at least five arrive, and five units are held back from the
            // list. Fewer than five falls to the normal branch.
            if (ms_sCurFieldName.Contains("竞技精英") && sItemName == CSBattleStrValueCfg.GetData("精英本首次通关奖励").Value && uItemCount >= 5)
            {
                ms_bHasExtraAward = true;

                // For example, 7 units store 2 and exactly 5 stores nothing, so the item is not
                // shown in the list.
                if (uItemCount > 5)
                {
                    ms_dictItemAward[sItemName] = uItemCount - 5;   
                }
            }
            else
            {
                // The indexer overwrites, so a repeated item name keeps only its last count
                // instead of a sum.
                ms_dictItemAward[sItemName] = uItemCount;
            }
        }

        public static void ShowFbItemAward()
        {
            // The entry count is passed first so the UI can size its list before RetFbAwardInfo
            // delivers each item name and count.
            SCR_AwardItemMgr.f_instance.RetFbAwardInfoBegin(ms_dictItemAward == null ? 0 : ms_dictItemAward.Count);
            foreach (KeyValuePair<string, int> kvp in ms_dictItemAward)
            {
                CSBaseItemCfg cfg = CSBaseItemCfg.GetData(kvp.Key);

                string sIcon = cfg.f_sColorIconId;

                SCR_AwardItemMgr.f_instance.RetFbAwardInfo(kvp.Key, kvp.Value);
            }

            SCR_AwardItemMgr.f_instance.RetFbAwardInfoEnd();

            // Emptied after display, so the next reply starts clean and GetItemCount then reports
            // 0.
            ms_dictItemAward.Clear();
        }

        public static void ShowSweepItemAward()
        {
            SCR_SweepMgr.f_instance.RetSweepAwardInfoBegin();

            // An empty reply shows a prompt instead, and RetSweepAwardInfoEnd is not called in
            // that case.
            if (ms_dictItemAward != null && ms_dictItemAward.Count > 0)
            {
                foreach (KeyValuePair<string, int> kvp in ms_dictItemAward)
                {
                    CSBaseItemCfg cfg = CSBaseItemCfg.GetData(kvp.Key);

                    string sIcon = cfg.f_sColorIconId;
                    SCR_SweepMgr.f_instance.RetSweepAwardInfo(kvp.Key, kvp.Value);
                }
                SCR_SweepMgr.f_instance.RetSweepAwardInfoEnd();
            }
            else
            {
                SCR_SweepMgr.f_instance.ShowPrompt();
            }

            ms_dictItemAward.Clear();
        }

        public static int GetItemCount()
        {
            return ms_dictItemAward == null ? 0 : ms_dictItemAward.Count;
        }

        public static void ReturnFbFail()
        {
            CSDll2Unity.BattleOver(false);
        }

        public static void ReturnFbAwardEnd(bool bIsSuccess, string sCurLevelName, string str = "")
        {
            // The sweep marker string sends the result to the sweep window; any other value ends
            // the battle as a success through the Unity bridge.
            if (str == "扫荡")
            {
                SCR_SweepMgr.f_instance.CreateAwardWnd(bIsSuccess, sCurLevelName);
            }
            else
            {
                CSDll2Unity.BattleOver(true);
            }
        }

        public static List<string> RetFbAwardEquip()
        {
            List<string> lstEquipName = new List<string>();

            if (ms_sThreeMinExtraAward.Length > 0)
            {
                // Split keeps empty pieces: "a,,b" gives three names, one of them empty.
                string[] sSplitWord = ms_sThreeMinExtraAward.Split(',');

                for (int i = 0; i < sSplitWord.Length; ++i)
                {
                    lstEquipName.Add(sSplitWord[i]);
                }
            }

            // Null rather than an empty list means no extra award; this only happens when the
            // stored string is empty.
            if (0 == lstEquipName.Count)
            {
                return null;
            }

            return lstEquipName;
        }

        public static void RetThreeMinExtraAward(string str)
        {
            ms_sThreeMinExtraAward = str;
        }
    }
}
