/*
 * Builds, for each completed-task count, a table from item name to item count, read once from the
 * box reward file by the static constructor. Rows that share a count merge into one inner
 * dictionary, and GetAward hands out that dictionary.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 完成若干每日任务后的宝箱奖励
    /// </summary>
    public class CSDayTaskBoxCfg
    {
        private int m_uKey;
        private string m_sItemName;
        private int m_uItemCount;

        private static Dictionary<int, Dictionary<string, int>> m_dictTextData = new Dictionary<int, Dictionary<string, int>>();

        static CSDayTaskBoxCfg()
        {
            Load("DayTask/DayTaskBoxCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                // Used only to hold the parsed cells; it is not stored.
                CSDayTaskBoxCfg info = new CSDayTaskBoxCfg();
                info.m_uKey = int.Parse(oneRecord["任务数"]);
                info.m_sItemName = oneRecord["物品名"];
                info.m_uItemCount = int.Parse(oneRecord["数量"]);

                // Items of one key keep file order; a repeated item adds up.
                if (!m_dictTextData.ContainsKey(info.m_uKey))
                    m_dictTextData[info.m_uKey] = new Dictionary<string, int>();
                Dictionary<string, int> dictAward = m_dictTextData[info.m_uKey];
                // For example, rows (3, gold, 100) and (3, gold, 50) leave gold at 150 under key
                // 3.
                dictAward[info.m_sItemName] = dictAward.ContainsKey(info.m_sItemName) ? dictAward[info.m_sItemName] + info.m_uItemCount : info.m_uItemCount;
            }
        }

        /// <summary>
        /// Item name to count; null for an unknown key.
        /// </summary>
        public static Dictionary<string, int> GetAward(int key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("DayTask/DayTaskBoxCfg中不存在该索引：" + key);
                return null;
            }
            // The returned dictionary is the stored one, so a caller that edits it changes the
            // reward for all later calls.
            return m_dictTextData[key];
        }
    }
}
