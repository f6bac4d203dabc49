using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;
using GameLogic.InitData;
using GameLogic.Framework;

namespace GameLogic.Item
{
    /// <summary>
    /// One bag entry of the current bag list. The display index maps to the bag data, so the
    /// scroll view can refill a recycled slot from its index.
    /// </summary>
    class CSBagListItem
    {
        //显示索引 -> 物品数据
        private static List<CSBagItemData> ms_lstItemData = new List<CSBagItemData>();

        private GameObject m_goItem;
        private CSBagItemData m_itemData;

        /// <summary>
        /// Starts a new list: the index map is emptied and the scroll view above the content
        /// begins a new fill.
        /// </summary>
        public static void BeginShowBag(GameObject goContent)
        {
            ms_lstItemData.Clear();
            SCR_BagScrollView scrollView = goContent.GetComponentInParent<SCR_BagScrollView>();
            if (scrollView != null)
            {
                scrollView.BeginShowList();
            }
        }

        /// <summary>
        /// Shows one item at the next display index. Slot objects come from CSRefreshGrid, which
        /// keeps one per index, so reopening the bag reuses them.
        /// </summary>
        public static CSBagListItem ShowItem(CSBagItemData itemData, GameObject goContent, int uItemType)
        {
            int uIndex = ms_lstItemData.Count;
            ms_lstItemData.Add(itemData);

            CSBagListItem item = new CSBagListItem();
            item.m_itemData = itemData;
            item.m_goItem = CSRefreshGrid.GetAllgoObj(uIndex);
            if (item.m_goItem == null)
            {
                item.m_goItem = CSPrefabMgr.CreateGameObject("BagListItem");
                CSRefreshGrid.AddItemGoObj(uIndex, item.m_goItem);
            }
            item.m_goItem.name = uIndex.ToString();
            item.m_goItem.transform.parent = goContent.transform;
            item.m_goItem.transform.localPosition = Vector3.zero;
            item.m_goItem.transform.localScale = Vector3.one;
            item.m_goItem.SetActive(true);

            CSDll2Unity.SetBagListItemMsg(item.m_goItem, uIndex, itemData.f_sItemName, itemData.f_uItemCount, uItemType);
            return item;
        }

        /// <summary>
        /// Ends the fill; uMaxRow is the last data row the scroll view may show.
        /// </summary>
        public static void EndShowBag(GameObject goContent, int uMaxRow)
        {
            SCR_BagScrollView scrollView = goContent.GetComponentInParent<SCR_BagScrollView>();
            if (scrollView != null && ms_lstItemData.Count > 0)
            {
                scrollView.AddBagItemEnd(0, uMaxRow);
            }
        }

        /// <summary>
        /// Returns null for an index past the end of the current list.
        /// </summary>
        public static CSBagItemData GetItemData(int uIndex)
        {
            if (uIndex >= 0 && uIndex < ms_lstItemData.Count)
            {
                return ms_lstItemData[uIndex];
            }
            return null;
        }
    }
}
