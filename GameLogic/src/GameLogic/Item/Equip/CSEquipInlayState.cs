/*
 * Decides whether an equipment slot should prompt the player toward sweeping. The slot's
 * advancement item, or every base material it breaks down into, must drop from a battle that
 * qualifies for sweeping. CanTriggerSweepGuide walks all unlocked heroes and their four slots, and
 * stores the first match in the two public static guide fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Scene;


namespace GameLogic.Item.Equip
{
    class CSEquipInlayState
    {
        public static string m_sGuideHeroName;
        public static int m_uGuideEquipIndex;

        public static bool RetPromptState(string sHeroName, int uID,ref string sItemName)
        {
            //判断装备槽是否亮起
            sItemName = I_Unity2Dll.RetAdvanceNeedItem(sHeroName,uID);
            bool bAccord = false;
            List<string> lstItem = CSEquipComplexCfg.RetBottomItem(sItemName);
            if (lstItem != null && lstItem.Count > 0)
            {
                // The result is true only when every base material passes; the loop stops at the
                // first failure.
                for (int i = 0; i < lstItem.Count; i++)
                {
                    //查看当前道具是否符合出现界面条件
                    bool bIsCondition = IsOpenCondition(lstItem[i]);
                    //只要有一个不符合条件就停止
                    if (bIsCondition == false)
                    {
                        bAccord = false;
                        break;
                    }
                    bAccord = true;
                }
            }
            else
            {
                bAccord = IsOpenCondition(sItemName);
            }            
            return bAccord;
        }

        /// <summary>
        /// 判断是否满足条件
        /// </summary>
        private static bool IsOpenCondition(string sItemName)
        {
            bool bDetermine = false;//审查结果
            //判断材料 跳转到的战斗是否满足条件
            List<string> lstFBName = CSInitFbItemAward.RetItemAwardFbList(sItemName);
            // Without the 解锁扫荡 entry in the account's owned set, or with no battle list for the
            // item, the result stays false.
            if (lstFBName != null && SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("解锁扫荡"))
            {
                //跳转信息
                for (int k = 0; k < lstFBName.Count; k++)
                {
                    // A battle qualifies if its name contains one of the three mode markers, or if
                    // it has star info and is either a 竞技精英 stage or a 普通 stage with exactly 3
                    // stars.
                    if (lstFBName[k].Contains("NewGamingType") || lstFBName[k].Contains("threeMinutes") || lstFBName[k].Contains("FightGoldHill") || (SCR_AccountDataMgr.f_dicStarInfo != null && SCR_AccountDataMgr.f_dicStarInfo.ContainsKey(lstFBName[k]) && (lstFBName[k].Contains("竞技精英") || (lstFBName[k].Contains("普通") && SCR_AccountDataMgr.f_dicStarInfo[lstFBName[k]] == 3))))
                    {
                        bDetermine = true;
                        break;
                    }
                }
            }
            return bDetermine;
        }

        /// <summary>
        /// 判断是否能够弹出引导
        /// </summary>
        public static bool CanTriggerSweepGuide()
        {
            //取得所有英雄的名字
            string sHeroName = CSInitHeroData.GetAllUnlockedHeroName();
            // An empty hero string means no heroes, so no guide.
            if (sHeroName == "") return false;
            string[] sHeroNameArray = sHeroName.Split(',');
            int iLength = sHeroNameArray.Length;
            string sTemp = "";
            for (int i = 0; i < iLength; i++)
            {
                // Heroes are checked in the order of the comma-separated string and slots from 1
                // to 4, and only slots whose equip state is 0 are tested. The stored index is
                // zero-based, one less than the slot number passed to the checks.
                for (int k = 0; k < 4; k++)
                {
                    int iState = I_Unity2Dll.RetEquipState(sHeroNameArray[i], k + 1);
                    if (iState == 0 && CSEquipInlayState.RetPromptState(sHeroNameArray[i], k + 1, ref sTemp))
                    {
                        m_sGuideHeroName = sHeroNameArray[i];
                        m_uGuideEquipIndex = k;
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
