/*
 * Loads the population gear table once, on first use, keyed by gear number, each gear holding a
 * lower and upper population limit; GetData returns one gear and GetAllGears counts them.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 人口档位：每档的人口下限和上限，档位从 1 连续编号
    /// </summary>
    public class CSPopulationGearsCfg
    {
        private int m_uGears;
        private int m_uMinLimit;
        private int m_uMaxLimit;

        private static Dictionary<int, CSPopulationGearsCfg> m_dictTextData = new Dictionary<int, CSPopulationGearsCfg>();

        static CSPopulationGearsCfg()
        {
            Load("Fight/PopulationGearsCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSPopulationGearsCfg info = new CSPopulationGearsCfg();
                info.m_uGears = int.Parse(oneRecord["档位"]);
                info.m_uMinLimit = int.Parse(oneRecord["人口下限"]);
                // The limits are read as given; nothing checks that the lower one is not above the
                // upper.
                info.m_uMaxLimit = int.Parse(oneRecord["人口上限"]);

                // A repeated gear number overwrites the earlier row and so is counted once.
                m_dictTextData[info.m_uGears] = info;
            }
        }

        public int f_uMinLimit
        {
            get { return m_uMinLimit; }
        }

        public int f_uMaxLimit
        {
            get { return m_uMaxLimit; }
        }

        public static CSPopulationGearsCfg GetData(int key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("PopulationGearsCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// The number of gears, which are numbered 1 to this count.
        /// </summary>
        public static int GetAllGears()
        {
            // This is an entry count, not the highest key: gears 1, 2 and 4 give 3, and GetData(3)
            // would then log and return null.
            return m_dictTextData.Count;
        }
    }
}
