/*
 * Keeps one list entry per rune item name, each owning a RuneItem prefab instance under a shared
 * content object. ShowItem registers an entry, lays it out under the given content and remembers
 * that content. UpdateItemInfo later refreshes a known entry's count, or creates a new entry under
 * the remembered content, so ShowItem must run first for new entries to have a parent.
 * CreatItemNext builds an unregistered zero-count placeholder that GetItem and DestroyItem never
 * see.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Framework;

namespace GameLogic.Item
{
    class CSRuneListItem
    {
        /// <summary>
        /// Keyed by item name; DestroyItem is the only path that removes an entry.
        /// </summary>
        private static Dictionary<string, CSRuneListItem> ms_dicHeroItems;

        private static GameObject ms_goContent;

        private GameObject m_goItem;

        private string m_sItemName;
        private string m_sItemIcon;
        private int m_uItemNum;
        /// <summary>
        /// Count of the most recently created entry or placeholder; 0 after CreatItemNext.
        /// </summary>
        public static int ms_uNum { get; set; }

        private string m_sItemQuality;

        static CSRuneListItem()
        {
            ms_dicHeroItems = new Dictionary<string, CSRuneListItem>();
        }

        private void CreateItem(CSBagItemData ItemData, GameObject goContent)
        {
            m_sItemName = ItemData.f_sItemName;
            m_sItemIcon = ItemData.f_sItemImgId;
            m_uItemNum = ItemData.f_uItemCount;
            ms_uNum = m_uItemNum;
            m_sItemQuality = ItemData.f_ItemQuality;

            // Calling CreateItem again on an existing entry reuses its GameObject and only resets
            // its data and layout.
            if (m_goItem == null)
            {
                m_goItem = CSPrefabMgr.CreateGameObject("RuneItem");
            }

            ResetRuneListItem(ItemData, goContent);
        }

        public static void CreatItemNext(string sItemName, GameObject goContent)
        {
            var bic = CSBaseItemCfg.GetData(sItemName);
            string icon = bic.f_sColorIconId;
            int uNum = 0;
            ms_uNum = 0;
            string Quality = bic.f_sQualityImageId;
            GameObject goNext = CSPrefabMgr.CreateGameObject("RuneItem");
            goNext.transform.parent = goContent.transform;
            goNext.transform.localPosition = Vector3.zero;
            // Scale comes from the 符文物品显示 config entry, the same factor used for registered
            // entries.
            goNext.transform.localScale = Vector3.one * Config.CSBaseScaleValueCfg.GetData("符文物品显示").f_fItemScale;
            goNext.SetActive(true);
            SCR_ShowRuneListItem _scr_Item = goNext.GetComponent<SCR_ShowRuneListItem>();
            _scr_Item._ItemCount.text = uNum.ToString();
            goNext.GetComponent<UISprite>().spriteName = icon;
        }

        private void ResetRuneListItem(CSBagItemData ItemData, GameObject goContent)
        {
            m_goItem.transform.parent = goContent.transform;
            m_goItem.transform.localPosition = Vector3.zero;
            m_goItem.transform.localScale = Vector3.one * Config.CSBaseScaleValueCfg.GetData("符文物品显示").f_fItemScale;
            m_goItem.SetActive(true);

            CSDll2Unity.SetRuneListItemMsg(m_goItem, m_sItemName, m_uItemNum, ItemData.f_uItemType);
        }

        public void DestroyItem()
        {
            GameObject.Destroy(m_goItem);
            // Removing the name lets a later ShowItem or UpdateItemInfo build a fresh entry.
            ms_dicHeroItems.Remove(m_sItemName);
        }

        /// <summary>
        /// 更新物品信息
        /// </summary>
        public static void UpdateItemInfo(CSBagItemData ItemData)
        {
            if (!ms_dicHeroItems.ContainsKey(ItemData.f_sItemName))
            {
                CSRuneListItem newItem = new CSRuneListItem();
                ms_dicHeroItems.Add(ItemData.f_sItemName, newItem);
                ms_dicHeroItems[ItemData.f_sItemName].CreateItem(ItemData, ms_goContent);
            }
            else
            {
                //增加条目时需要更新物品背包内容
                CSRuneListItem heroItem = ms_dicHeroItems[ItemData.f_sItemName];
                // Only the count is refreshed here; the name, icon and quality captured at
                // creation are kept.
                heroItem.m_uItemNum = ItemData.f_uItemCount;
                
                CSDll2Unity.SetRuneListItemMsg(heroItem.m_goItem, heroItem.m_sItemName, heroItem.m_uItemNum, ItemData.f_uItemType);
            }
        }

        /// <summary>
        /// 创建 并 显示 
        /// </summary>
        public static CSRuneListItem ShowItem(CSBagItemData ItemData, GameObject goContent)
        {
            if (!ms_dicHeroItems.ContainsKey(ItemData.f_sItemName))
            {
                CSRuneListItem newItem = new CSRuneListItem();
                ms_dicHeroItems.Add(ItemData.f_sItemName, newItem);
            }
            // Remembered for UpdateItemInfo, which creates new entries under the content shown
            // last.
            ms_goContent = goContent;
            ms_dicHeroItems[ItemData.f_sItemName].CreateItem(ItemData, goContent);
            return ms_dicHeroItems[ItemData.f_sItemName];
        }

        public static CSRuneListItem GetItem(string sItemName)
        {
            if(ms_dicHeroItems.ContainsKey(sItemName))
                return ms_dicHeroItems[sItemName];
            return null;
        }
    }
}
