using System.Collections.Generic;
using GameLogic.Config;

namespace GameLogic.InitData
{
    /// <summary>
    /// 背包物品数据: one entry per item name, grouped by item type.
    /// </summary>
    class CSBagItemData
    {
        private string m_sItemName;     //物品名称
        private int m_uItemType;        //物品类型
        private int m_uItemCount;       //物品数量

        //类型 -> <物品名, 数据>
        private static Dictionary<int, Dictionary<string, CSBagItemData>> ms_dicBagItem = new Dictionary<int, Dictionary<string, CSBagItemData>>();

        public string f_sItemName { get { return m_sItemName; } }
        public int f_uItemType { get { return m_uItemType; } }
        public int f_uItemCount { get { return m_uItemCount; } }

        //彩色图标
        public string f_sItemImgId
        {
            get
            {
                CSBaseItemCfg cfg = CSBaseItemCfg.GetData(m_sItemName);
                return cfg != null ? cfg.f_sColorIconId : "";
            }
        }

        //品质框
        public string f_ItemQuality
        {
            get
            {
                CSBaseItemCfg cfg = CSBaseItemCfg.GetData(m_sItemName);
                return cfg != null ? cfg.f_sQualityImageId : "";
            }
        }

        /// <summary>
        /// The server sends the item's whole count, so it replaces the stored one. A count of 0 or
        /// less takes the item out of the bag.
        /// </summary>
        public static void AddBagItem(string sItemName, int uItemType, int uItemCount)
        {
            // The same name is kept under one type only.
            foreach (KeyValuePair<int, Dictionary<string, CSBagItemData>> kvp in ms_dicBagItem)
            {
                if (kvp.Key != uItemType && kvp.Value.ContainsKey(sItemName))
                {
                    kvp.Value.Remove(sItemName);
                }
            }

            if (uItemCount <= 0)
            {
                if (ms_dicBagItem.ContainsKey(uItemType))
                {
                    ms_dicBagItem[uItemType].Remove(sItemName);
                }
                return;
            }

            if (!ms_dicBagItem.ContainsKey(uItemType))
            {
                ms_dicBagItem[uItemType] = new Dictionary<string, CSBagItemData>();
            }
            if (!ms_dicBagItem[uItemType].ContainsKey(sItemName))
            {
                CSBagItemData data = new CSBagItemData();
                data.m_sItemName = sItemName;
                data.m_uItemType = uItemType;
                ms_dicBagItem[uItemType][sItemName] = data;
            }
            ms_dicBagItem[uItemType][sItemName].m_uItemCount = uItemCount;
        }

        /// <summary>
        /// Returns null when the bag holds nothing of that type.
        /// </summary>
        public static Dictionary<string, CSBagItemData> GetBagItem(int uItemType)
        {
            if (ms_dicBagItem.ContainsKey(uItemType) && ms_dicBagItem[uItemType].Count > 0)
            {
                return ms_dicBagItem[uItemType];
            }
            return null;
        }

        //物品个数, 没有则为0
        public static int GetItemCount(string sItemName)
        {
            foreach (KeyValuePair<int, Dictionary<string, CSBagItemData>> kvp in ms_dicBagItem)
            {
                if (kvp.Value.ContainsKey(sItemName))
                {
                    return kvp.Value[sItemName].m_uItemCount;
                }
            }
            return 0;
        }

        public static void ClearData()
        {
            ms_dicBagItem.Clear();
        }
    }
}
