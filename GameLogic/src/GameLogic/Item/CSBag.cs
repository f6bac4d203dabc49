/*
 * Builds the bag's item list UI for a chosen tab: a static table maps each tab index to the item
 * types it shows, and ShowBagList counts those items, opens the list, adds the entries type by
 * type, then closes it with a row count. A single shared instance, reached through f_instance,
 * keeps the created entries until the next call.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.InitData;

namespace GameLogic.Item
{
    class CSBag
    {
        private List<CSBagListItem> m_lstHeroItem = new List<CSBagListItem>();
        private static CSBag ms_instance;
        /// <summary>
        /// Tab index to item types; tab 0 combines the types of tabs 1 to 4 in its own order.
        /// </summary>
        private static Dictionary<int, List<int>> ms_ShowType;

        static CSBag()
        {
            ms_ShowType = new Dictionary<int, List<int>>();
            List<int> lstShow = new List<int>();
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_BLUE_RESOLVE);
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_PURPLE_RESOLVE);
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_RUNE);
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_ORANGE_RESOLVE);
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_COST_RESOLVE);
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_EQUIP_CHEST);
            ms_ShowType[0] = lstShow;

            lstShow = new List<int>();
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_BLUE_RESOLVE);
            ms_ShowType[1] = lstShow;

            lstShow = new List<int>();
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_COST_RESOLVE);
            ms_ShowType[2] = lstShow;

            lstShow = new List<int>();
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_PURPLE_RESOLVE);
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_ORANGE_RESOLVE);
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_EQUIP_CHEST);
            ms_ShowType[3] = lstShow;

            lstShow = new List<int>();
            lstShow.Add((int)GameLogic.Config.ItemType_Enum.ITEM_RUNE);
            ms_ShowType[4] = lstShow;
        }


        private void ClearList()
        {
            m_lstHeroItem.Clear();
        }
        /// <summary>
        /// Adds one list entry per key of the bag dictionary for that type, in the dictionary's
        /// enumeration order; a null dictionary adds nothing.
        /// </summary>
        private void ShowBagListByType(GameObject goContent, int uItemType)
        {
            Dictionary<string, CSBagItemData> dicItem = CSBagItemData.GetBagItem(uItemType);
            if (dicItem != null)
            {
                foreach (string strName in dicItem.Keys)
                {
                    CSBagListItem item = CSBagListItem.ShowItem(dicItem[strName], goContent, uItemType);
                    m_lstHeroItem.Add(item);
                }
            }
            
        }

        public void ShowBagList(GameObject goContent,int uItemType)
        {
            // Earlier entries are dropped even when the tab is unknown, which then leaves the list
            // empty and makes no UI calls.
            ClearList();
            if (ms_ShowType.ContainsKey(uItemType))
            {
                List<int> lst = ms_ShowType[uItemType];
                // The total is counted across all types of the tab before BeginShowBag, because
                // EndShowBag needs it.
                int uCount = 0;
                for (int i = 0; i < lst.Count; i++)
                {
                    var dicItem = CSBagItemData.GetBagItem(lst[i]);
                    uCount += dicItem != null ? dicItem.Count : 0;
                }
                CSBagListItem.BeginShowBag(goContent);
                for (int i = 0; i < lst.Count; i++)
                {
                    ShowBagListByType(goContent, lst[i]);
                }
                // Integer division: 10 items give 2, and fewer than 4 give 0.
                CSBagListItem.EndShowBag(goContent, uCount/4);
            }
        }


        /// <summary>
        /// The instance is created on first access and reused afterwards.
        /// </summary>
        public static CSBag f_instance
        {
            get 
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSBag();
                }
                return ms_instance; 
            }
        }
    }



}
