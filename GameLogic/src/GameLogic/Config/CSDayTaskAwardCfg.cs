/*
 * Reads the daily task award table once, when the class is first used, and merges its rows into a
 * map from award id to item name and count. GetAward hands out one award's map, and GetAwardItem
 * gathers item names from awards into a list the caller passes in.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 每日任务的奖励物品和数量，按奖励ID分组
    /// </summary>
    public class CSDayTaskAwardCfg
    {
        /// <summary>
        /// These hold one row's values only while Load runs; the table keeps the merged per-id
        /// dictionaries, not instances.
        /// </summary>
        private string m_sKey;
        private string m_sItemName;
        private int m_uItemCount;

        private static Dictionary<string, Dictionary<string, int>> m_dictTextData = new Dictionary<string, Dictionary<string, int>>();

        static CSDayTaskAwardCfg()
        {
            Load("DayTask/DayTaskAwardCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // The loop starts at index 1, so the first record is never read as an award row.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSDayTaskAwardCfg info = new CSDayTaskAwardCfg();
                info.m_sKey = oneRecord["奖励ID"];
                info.m_sItemName = oneRecord["物品名"];
                info.m_uItemCount = int.Parse(oneRecord["数量"]);

                // Items of one key keep file order; a repeated item adds up.
                if (!m_dictTextData.ContainsKey(info.m_sKey))
                    m_dictTextData[info.m_sKey] = new Dictionary<string, int>();
                Dictionary<string, int> dictAward = m_dictTextData[info.m_sKey];
                // For example, rows (id 1, X, 2) and (id 1, X, 3) leave X mapped to 5 under id 1.
                dictAward[info.m_sItemName] = dictAward.ContainsKey(info.m_sItemName) ? dictAward[info.m_sItemName] + info.m_uItemCount : info.m_uItemCount;
            }
        }

        /// <summary>
        /// Item name to count; null for an unknown key.
        /// </summary>
        public static Dictionary<string, int> GetAward(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("DayTask/DayTaskAwardCfg中不存在该索引：" + key);
                return null;
            }
            // This is the stored dictionary itself, so a caller that changes it changes the table.
            return m_dictTextData[key];
        }

        /// <summary>
        /// Adds the award's item names that lstAward does not hold yet, and returns it.
        /// </summary>
        public static List<string> GetAwardItem(List<string> lstAward, string sAward)
        {
            // An unknown id leaves the list as it was and logs nothing, unlike GetAward; with [A]
            // passed and an award of A and B, the same list object comes back as [A, B].
            if (m_dictTextData.ContainsKey(sAward))
            {
                foreach (string sItemName in m_dictTextData[sAward].Keys)
                {
                    if (!lstAward.Contains(sItemName))
                        lstAward.Add(sItemName);
                }
            }
            return lstAward;
        }
    }
}
