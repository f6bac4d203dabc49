/*
 * Holds the activities box award table in a static two-level map, which the static constructor
 * fills on first use of the class. Rows are grouped by 宝箱名 into item-name-to-count maps, and the
 * instances made in Load are scratch records that are never stored. GetAward returns the inner
 * dictionary itself, so a caller that edits it changes the table for every later caller.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 活动宝箱的奖励物品和数量
    /// </summary>
    public class CSActivitiesBoxAwardCfg
    {
        private string m_sKey;
        private string m_sItemName;
        private int m_uItemCount;

        private static Dictionary<string, Dictionary<string, int>> m_dictTextData = new Dictionary<string, Dictionary<string, int>>();

        static CSActivitiesBoxAwardCfg()
        {
            Load("Activities/ActivitiesBoxAwardCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSActivitiesBoxAwardCfg info = new CSActivitiesBoxAwardCfg();
                info.m_sKey = oneRecord["宝箱名"];
                info.m_sItemName = oneRecord["物品名"];
                // int.Parse throws on an empty or non-numeric 数量 cell; when run from the static
                // constructor, this fails it, and every later use of the class throws
                // TypeInitializationException.
                info.m_uItemCount = int.Parse(oneRecord["数量"]);

                // Items of one key keep file order; a repeated item adds up.
                if (!m_dictTextData.ContainsKey(info.m_sKey))
                    m_dictTextData[info.m_sKey] = new Dictionary<string, int>();
                Dictionary<string, int> dictAward = m_dictTextData[info.m_sKey];
                // Example: rows (箱A, 金币, 100) and (箱A, 金币, 50) leave 箱A mapped to {金币: 150}. Load
                // never clears the table, so loading the same file again doubles every count.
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
                Debug.LogError("Activities/ActivitiesBoxAwardCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
