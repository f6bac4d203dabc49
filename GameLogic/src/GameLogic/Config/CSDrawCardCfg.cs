/*
 * Loads one item name and count per integer index from the draw-card table into a static
 * dictionary on first use, and returns the stored row through GetData.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 抽卡：每个下标给出的物品数量
    /// </summary>
    public class CSDrawCardCfg
    {
        private int m_uKey;
        private string m_sItemName;
        private int m_uItemCount;

        private static Dictionary<int, CSDrawCardCfg> m_dictTextData = new Dictionary<int, CSDrawCardCfg>();

        static CSDrawCardCfg()
        {
            Load("DrawCard/DrawCardCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSDrawCardCfg info = new CSDrawCardCfg();
                // The index cell is parsed with int.Parse, so a non-integer or blank cell throws
                // and stops the load.
                info.m_uKey = int.Parse(oneRecord["下标"]);
                info.m_sItemName = oneRecord["物品名"];
                // Counts are not range-checked; zero or negative values are kept as read.
                info.m_uItemCount = int.Parse(oneRecord["数量"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uKey] = info;
            }
        }

        public string f_sItemName
        {
            get { return m_sItemName; }
        }

        public int f_uItemCount
        {
            get { return m_uItemCount; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSDrawCardCfg GetData(int key)
        {
            // Unlike the string-keyed tables, a null key is impossible here, so a miss is the only
            // failure path.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("DrawCard/DrawCardCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
