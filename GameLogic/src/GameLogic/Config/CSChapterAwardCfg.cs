/*
 * Loads the chapter award table once, on first use of the class, and groups its rows by stage ID
 * so that each ID maps to a list of drop entries. HasChapterAward tests whether an ID has any
 * entries, and RetChapterAward turns an ID's list into a map from item name to quantity.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSChapterAwardCfg
    {
        private string m_sFieldID;
        private string m_sItemName;
        private int m_uItemType;
        private int m_uItemNum;

        /// <summary>
        /// Filled only by Load. Each key holds every row with that stage ID, in file order.
        /// </summary>
        private static Dictionary<string, List<CSChapterAwardCfg>> m_dictTextData;

        static CSChapterAwardCfg()
        {
            m_dictTextData = new Dictionary<string, List<CSChapterAwardCfg>>();
            Load("Scene/Award/ChapterAwardCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
            // Index 0 of the loaded data is skipped and data rows start at index 1, so a result
            // with one entry or fewer yields no configs.
            for (int i = 1; i < data.Count; i++)
            {
                CSChapterAwardCfg cfg = new CSChapterAwardCfg();

                cfg.m_sFieldID = data[i]["关卡ID"];
                cfg.m_sItemName = data[i]["掉落物品"];
                // int.Parse throws on an empty or non-numeric cell. Inside the static constructor
                // that aborts loading, and the class then fails with TypeInitializationException.
                cfg.m_uItemType = int.Parse(data[i]["掉落类型"]);
                cfg.m_uItemNum = int.Parse(data[i]["掉落数量"]);

                if (!m_dictTextData.ContainsKey(cfg.m_sFieldID))
                {
                    m_dictTextData[cfg.m_sFieldID] = new List<CSChapterAwardCfg>();
                }

                m_dictTextData[cfg.m_sFieldID].Add(cfg);
            }
        }

        public static bool HasChapterAward(string sFieldID)
        {
            return m_dictTextData.ContainsKey(sFieldID);
        }

        public static Dictionary<string, int> RetChapterAward(string sFieldID)
        {
            Dictionary<string, int> dictAward = new Dictionary<string, int>();

            // An unknown ID returns an empty map, not null.
            if (m_dictTextData.ContainsKey(sFieldID))
            {
                int iCount = m_dictTextData[sFieldID].Count;
                for (int i = 0; i < iCount; i++)
                {
                    // Duplicate item names under one ID collapse to a single key, and the later
                    // row's quantity wins. The drop type is not part of the result.
                    dictAward[m_dictTextData[sFieldID][i].m_sItemName] = m_dictTextData[sFieldID][i].m_uItemNum;
                }
            }

            return dictAward;
        }
    }
}
