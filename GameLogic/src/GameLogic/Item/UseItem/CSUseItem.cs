/*
 * Handles using consumable items on the client side. The Use methods check the local bag count and
 * then send the request to the server through CSGac2GasShellCall, and the matching Ret methods
 * take the server result, show a floating message and refresh any open panels. The physical,
 * stamina and skill book items share CheckCanUse, while the experience item checks a count
 * supplied by the caller. UpDateHeroExp applies an experience result to the local hero data and
 * then to the UI.
 */
using GameLogic.Config;
using GameLogic.Rpc;
using GameLogic.InitData;
using GameLogic.Performance;
using UnityEngine;

namespace GameLogic.Item.UseItem
{
    public class CSUseItem
    {
        #region 体力、体力、技能书等直接使用的道具

        /// <summary>
        /// When none of the item is held, it returns without a request and without a message.
        /// </summary>
        public static void UsePhysicalItem(string sItemName)
        {
            if (CheckCanUse(sItemName))
            {
                CSGac2GasShellCall.UsePhysicalItem(sItemName);
            }
        }

        /// <summary>
        /// ItemCount is the number to use at once. With 3 in the bag, ItemCount 5 returns without
        /// sending anything, while ItemCount 3 sends the request.
        /// </summary>
        public static void UseExpItem(string sItemName, string sHeroName, int ItemCount)
        {
            int count = CSInitHeroData.GetBagItemCount(sItemName);
            int ItemCheck = ItemCount;
            // The guide mark is cleared whenever this guide step is active, even if the use is
            // then rejected for too few items.
            if (SCR_GuideMgr.m_sCurGuide == "升级穿装备")
            {
                SCR_GuideMgr.DestroyGuideMark();
                // In this guide step, SCR_HeroAddExpMgr.f_instance is used without a null check,
                // so it must exist whenever the guide is active.
                SCR_HeroAddExpMgr.f_instance.CreateClostWireFrame();

            }

            // This checks against the client-side bag count only; the server performs the actual
            // use.
            if (count < ItemCheck)
            {
                return;
            }
           
            CSGac2GasShellCall.UseExpItem(sItemName, sHeroName, ItemCount);
        }

        public static void UseStaminaItem(string sItemName)
        {
            if (CheckCanUse(sItemName))
            {
                CSGac2GasShellCall.UseStaminaItem(sItemName);
            }
        }

        public static void UseSkillBookItem(string sItemName)
        {
            if (CheckCanUse(sItemName))
            {
                CSGac2GasShellCall.UseSkillBookItem(sItemName);
            }
        }

        /// <summary>
        /// An item is usable when at least one is held in the bag.
        /// </summary>
        private  static bool CheckCanUse(string sItemName)
        {
            int count = CSInitHeroData.GetBagItemCount(sItemName);
            int nStandardCount = 1;
            // Zero or a negative count gives false. A count of 1 or more gives true.
            return count>=nStandardCount;
        }
        /// <summary>
        /// The local hero data is updated before the UI, so the UI reads the new values.
        /// </summary>
        public static void UpDateHeroExp(string sHeroName, int uHeroPreLevel, int uHeroPreLevelExp, int uHeroCurLevel, int uHeroCurLevelExp, int uHeroAddExp, int uHeroMaxExp,bool bflag)
        {
            CSHeroData.UpDateHeroData(sHeroName, uHeroPreLevel, uHeroPreLevelExp, uHeroCurLevel, uHeroCurLevelExp, uHeroAddExp);

            GameLogic.Framework.CSDll2Unity.UpDateHeroExp(sHeroName, uHeroPreLevel, uHeroPreLevelExp, uHeroCurLevel, uHeroCurLevelExp, uHeroAddExp, uHeroMaxExp,bflag);
        }

        /// <summary>
        /// Each result handler refreshes the count of one fixed item name, regardless of which item
        /// was used.
        /// </summary>
        public static void RetUsePhysicalItem(bool bSuc, string sMsg)
        {
            // The message is shown whether the use succeeded or failed; panels refresh only on
            // success.
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, bSuc, 1);
            if (bSuc)
            {
                if (SCR_BuyToken.f_instance != null)
                {
                    SCR_BuyToken.f_instance.RefreshItemCount("小体力药水");
                }
                if (SCR_BagItemShow.f_instance != null)
                {
                    SCR_BagItemShow.f_instance.RefreshBagItemCount("小体力药水");
                }
                // The fight button animations are refreshed only after physical items. The stamina
                // and skill book handlers below leave them alone.
                if (SCR_TournamentChapMgr.f_instance != null)
                {
                    SCR_TournamentChapMgr.f_instance.SetFightBtnAni();
                }
                if (SCR_TournamentEliteChapMgr.f_instance != null)
                {
                    SCR_TournamentEliteChapMgr.f_instance.SetFightBtnAni();
                }
            }
        }

        public static void RetUseStaminaItem(bool bSuc, string sMsg)
        {
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, bSuc, 1);
            if (bSuc)
            {
                if (SCR_BuyToken.f_instance != null)
                {
                    SCR_BuyToken.f_instance.RefreshItemCount("耐力药水");
                }
                if (SCR_BagItemShow.f_instance != null)
                {
                    SCR_BagItemShow.f_instance.RefreshBagItemCount("耐力药水");
                }
            }
        }

        public static void RetUseSkillBookItem(bool bSuc, string sMsg)  
        {
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, bSuc, 1);
            if (bSuc)
            {
                if (SCR_BuyToken.f_instance != null)
                {
                    SCR_BuyToken.f_instance.RefreshItemCount("技能书");
                }
                if (SCR_BagItemShow.f_instance != null)
                {
                    SCR_BagItemShow.f_instance.RefreshBagItemCount("技能书");
                }
                if (SCR_HeroMainSkill.f_instance != null)
                {
                    // This flag is set only after the server confirms that a skill book was used.
                    SCR_HeroMainSkill.f_instance.f_bCanUsePointBook = true;
                }
            }
        }

        #endregion
    }
}
