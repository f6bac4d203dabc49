using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Framework;

namespace GameLogic.Item
{
    /// <summary>
    /// One row of the hero list. A row sits directly under the list's scroll object and holds the
    /// item for an owned hero (HeroListSummonItem) or for a hero not yet owned
    /// (HeroListUnSummonItem); a recycled row switches between the two.
    /// </summary>
    class CSHeroListItem
    {
        /// <summary>
        /// Builds the row for display index uIndex under the scroll view found in goContent.
        /// bSunmmon is true for an owned hero.
        /// </summary>
        public static void ShowItem(int uIndex, string sHeroName, GameObject goContent, bool bSunmmon)
        {
            SCR_HeroListScroll heroListScroll = goContent.GetComponentInChildren<SCR_HeroListScroll>();
            Transform transParent = heroListScroll != null ? heroListScroll.transform : goContent.transform;

            GameObject goRow = new GameObject("HeroListItem" + uIndex);
            goRow.layer = transParent.gameObject.layer;
            goRow.transform.parent = transParent;
            goRow.transform.localPosition = Vector3.zero;
            goRow.transform.localScale = Vector3.one;

            GameObject goItem = SetItem(goRow, sHeroName, bSunmmon);
            // The scroll view takes the row (the item's parent) into its list.
            CSDll2Unity.AddShowHeroList(goItem);
        }

        /// <summary>
        /// Refills a recycled row with another hero.
        /// </summary>
        public static void UpDateItem(string sHeroName, GameObject goRow)
        {
            SetItem(goRow, sHeroName, CSHeroData.GetHeroData(sHeroName) != null);
        }

        private static GameObject SetItem(GameObject goRow, string sHeroName, bool bSunmmon)
        {
            string sPrefabName = bSunmmon ? "HeroListSummonItem" : "HeroListUnSummonItem";
            GameObject goItem = null;
            for (int i = 0; i < goRow.transform.childCount; i++)
            {
                GameObject goChild = goRow.transform.GetChild(i).gameObject;
                bool bIsWanted = goChild.name == sPrefabName;
                goChild.SetActive(bIsWanted);
                if (bIsWanted)
                {
                    goItem = goChild;
                }
            }
            if (goItem == null)
            {
                goItem = CSPrefabMgr.CreateGameObject(sPrefabName);
                goItem.name = sPrefabName;
                goItem.transform.parent = goRow.transform;
                goItem.transform.localPosition = Vector3.zero;
                goItem.transform.localScale = Vector3.one;
                goItem.SetActive(true);
            }

            CSSoldierCfg soldierCfg = CSSoldierCfg.GetData(sHeroName);
            string sHeroDisName = soldierCfg != null ? soldierCfg.f_sDisplayName : sHeroName;
            CSCardSpriteCfg cardSprite = CSCardSpriteCfg.GetData(sHeroName);
            string sImgId = cardSprite != null ? cardSprite.f_sSelectSprite : "";

            if (bSunmmon)
            {
                CSHeroData heroData = CSHeroData.GetHeroData(sHeroName);
                CSStageCfg stageCfg = CSStageCfg.GetData(heroData.f_uHeroStage);

                // Slots 0 to 3 hold equipment parts 1 to 4; "none" marks an empty slot.
                Dictionary<int, string> dicEquipItemName = new Dictionary<int, string>();
                Dictionary<int, string> dicInlay = CSInitHeroData.GetHeroEquipInlayMsg(sHeroName);
                for (int i = 0; i < 4; i++)
                {
                    dicEquipItemName[i] = (dicInlay != null && dicInlay.ContainsKey(i + 1)) ? dicInlay[i + 1] : "none";
                }

                CSDll2Unity.SetHeroListSummonItemMsg(goItem, sHeroName, sHeroDisName, sImgId,
                    heroData.f_uStarLevel, heroData.f_uCurHeroLevel, stageCfg.f_sInBattleQuality,
                    dicEquipItemName, stageCfg.f_sOutBattleQuality);
            }
            else
            {
                // Summoning needs the star-1 soul stones, as the hero list counts them.
                CSHeroSoulStoneCfg soulStoneCfg = CSHeroSoulStoneCfg.GetData(sHeroName, 1);
                int uStone = soulStoneCfg != null ? CSBagItemData.GetItemCount(soulStoneCfg.f_sRisingStarNeedStoneName) : 0;
                int uNeedStone = soulStoneCfg != null ? soulStoneCfg.f_uSummonStoneNum : 0;
                CSDll2Unity.SetHeroListUnSummonItemMsg(goItem, sHeroName, sHeroDisName, sImgId, uStone, uNeedStone);
            }
            return goItem;
        }
    }
}
