/*
 * Item table that the static constructor loads once. Each row is stored by 物品名, and the name is
 * also appended to a list that keeps first-seen order. GetData and HaveItemTips look up the same
 * dictionary: GetData logs on a miss and HaveItemTips stays silent, so test with HaveItemTips when
 * a name that isn't an item is a normal case.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 物品：显示名、描述、图标、类型、需求等级和售价（-1 不可出售）
    /// </summary>
    public class CSBaseItemCfg
    {
        private string m_sKey;
        private string m_sDisPlayName;
        private string m_sItemDes;
        private string m_sColorIconId;
        private string m_sGreyIconId;
        private string m_sQualityImageId;
        private int m_uItemType;
        private int m_uNeedLevel;
        private int m_uPrice;

        private static Dictionary<string, CSBaseItemCfg> m_dictTextData = new Dictionary<string, CSBaseItemCfg>();
        /// <summary>
        /// Gives a stable order that the dictionary does not promise. A later duplicate row
        /// replaces the data but leaves the name in its first position.
        /// </summary>
        private static List<string> ms_lstAllItem = new List<string>();

        static CSBaseItemCfg()
        {
            Load("Item/BaseItemCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBaseItemCfg info = new CSBaseItemCfg();
                info.m_sKey = oneRecord["物品名"];
                info.m_sDisPlayName = oneRecord["显示名"];
                info.m_sItemDes = oneRecord["描述"];
                info.m_sColorIconId = oneRecord["彩色图标"];
                info.m_sGreyIconId = oneRecord["灰色图标"];
                info.m_sQualityImageId = oneRecord["品质图片"];
                // 物品类型, 需求等级 and 售价 go through int.Parse, so an empty or decimal cell throws and
                // fails the static constructor.
                info.m_uItemType = int.Parse(oneRecord["物品类型"]);
                info.m_uNeedLevel = int.Parse(oneRecord["需求等级"]);
                info.m_uPrice = int.Parse(oneRecord["售价"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
                // List.Contains is a linear scan, so building the list costs time that grows with
                // the square of the row count.
                if (!ms_lstAllItem.Contains(info.m_sKey))
                    ms_lstAllItem.Add(info.m_sKey);
            }
        }

        public string f_sDisPlayName
        {
            get { return m_sDisPlayName; }
        }

        public string f_sItemDes
        {
            get { return m_sItemDes; }
        }

        public string f_sColorIconId
        {
            get { return m_sColorIconId; }
        }

        public string f_sGreyIconId
        {
            get { return m_sGreyIconId; }
        }

        public string f_sQualityImageId
        {
            get { return m_sQualityImageId; }
        }

        public int f_uItemType
        {
            get { return m_uItemType; }
        }

        public int f_uNeedLevel
        {
            get { return m_uNeedLevel; }
        }

        public int f_uPrice
        {
            get { return m_uPrice; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSBaseItemCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Item/BaseItemCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// True only for a name that has a row; GetData would log an error for any other name.
        /// </summary>
        public static bool HaveItemTips(string sItemName)
        {
            return m_dictTextData.ContainsKey(sItemName);
        }

        /// <summary>
        /// Every item name in file order.
        /// </summary>
        public static List<string> GetAllItem()
        {
            // Returns the live list, so adding or removing entries changes what every later caller
            // sees.
            return ms_lstAllItem;
        }
    }
}
