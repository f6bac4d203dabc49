/*
 * Reads a table of level and HP rows once, from the static constructor, into a static dictionary
 * keyed by level, and hands rows out through GetData; f_fHp is the only value a row exposes.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 玩家等级对应的基地血量
    /// </summary>
    public class CSBuildingLevelPropertyCfg
    {
        private int m_uKey;
        private float m_fHp;

        private static Dictionary<int, CSBuildingLevelPropertyCfg> m_dictTextData = new Dictionary<int, CSBuildingLevelPropertyCfg>();

        /// <summary>
        /// Runs once, before the first use of the class; if Load throws here, the type fails to
        /// initialise and every later access rethrows TypeInitializationException.
        /// </summary>
        static CSBuildingLevelPropertyCfg()
        {
            Load("Fight/Fort/BuildingLevelPropertyCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBuildingLevelPropertyCfg info = new CSBuildingLevelPropertyCfg();
                // int.Parse and float.Parse throw on an empty or non-numeric cell, which aborts
                // the whole load.
                info.m_uKey = int.Parse(oneRecord["等级"]);
                info.m_fHp = float.Parse(oneRecord["血量"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uKey] = info;
            }
        }

        public float f_fHp
        {
            get { return m_fHp; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSBuildingLevelPropertyCfg GetData(int key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Fight/Fort/BuildingLevelPropertyCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
