/*
 * Loads the usable item property table once, on first use, grouping rows by item name so one item
 * can carry several property type and value pairs in file order; GetData returns that list.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 可使用物品的属性，一个物品可有多行（如 经验）
    /// </summary>
    public class CSItemPropertyCfg
    {
        private string m_sItemName;
        private string m_sItemType;
        private int m_uPropertyValue;

        private static Dictionary<string, List<CSItemPropertyCfg>> m_dictTextData = new Dictionary<string, List<CSItemPropertyCfg>>();

        static CSItemPropertyCfg()
        {
            Load("Item/ItemPropertyCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSItemPropertyCfg info = new CSItemPropertyCfg();
                info.m_sItemName = oneRecord["物品名"];
                info.m_sItemType = oneRecord["属性类型"];
                // int.Parse throws a FormatException on text that is not a whole number; thrown
                // from the static constructor, it makes the class unusable.
                info.m_uPropertyValue = int.Parse(oneRecord["属性值"]);

                // Rows with the same key are appended in file order.
                if (!m_dictTextData.ContainsKey(info.m_sItemName))
                    m_dictTextData[info.m_sItemName] = new List<CSItemPropertyCfg>();
                m_dictTextData[info.m_sItemName].Add(info);
            }
        }

        public string f_sItemType
        {
            get { return m_sItemType; }
        }

        public int f_uPropertyValue
        {
            get { return m_uPropertyValue; }
        }

        /// <summary>
        /// The rows of one key in file order; null for an unknown key.
        /// </summary>
        public static List<CSItemPropertyCfg> GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                // An unknown item gives null with no log, so callers must check for null.
                return null;
            }
            // This is the stored list, not a copy.
            return m_dictTextData[key];
        }
    }
}
