/*
 * Loads the hero advance table once, on first use, keeping each key's comma-separated list of
 * required items; GetNeedItemName picks one item from that list by part number.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 英雄进阶所需装备，键为 英雄名_阶段，部位 1 到 6
    /// </summary>
    public class CSHeroAdvanceCfg
    {
        private string m_sKey;
        private List<string> m_lstNeedItem;

        private static Dictionary<string, CSHeroAdvanceCfg> m_dictTextData = new Dictionary<string, CSHeroAdvanceCfg>();

        static CSHeroAdvanceCfg()
        {
            Load("Hero/HeroAdvanceCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSHeroAdvanceCfg info = new CSHeroAdvanceCfg();
                info.m_sKey = oneRecord["英雄阶段"];
                // An empty column gives an empty list rather than one empty name.
                info.m_lstNeedItem = oneRecord["所需装备"] == "" ? new List<string>() : new List<string>(oneRecord["所需装备"].Split(','));

                // A repeated key keeps the later row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public static CSHeroAdvanceCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Hero/HeroAdvanceCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// The item needed in part uPart (1-based).
        /// </summary>
        public string GetNeedItemName(int uPart)
        {
            // Part 1 reads index 0; a part below 1 or above the number of listed items throws
            // ArgumentOutOfRangeException.
            return m_lstNeedItem[uPart - 1];
        }
    }
}
