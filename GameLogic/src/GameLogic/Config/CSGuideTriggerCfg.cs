/*
 * Loads the level-triggered guide table once, when the class is first touched, and keeps one row
 * per 关卡ID in a static dictionary. Load turns each parsed text row into an instance, and GetData
 * and f_dictTextData both read that one dictionary, so every caller shares the same instances.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 关卡触发的指引
    /// </summary>
    public class CSGuideTriggerCfg
    {
        private string m_sKey;
        private string m_sGuideName;

        /// <summary>
        /// Filled only by Load. The static constructor runs Load before any static member can be
        /// reached, so a lookup never meets a table that has not been loaded.
        /// </summary>
        private static Dictionary<string, CSGuideTriggerCfg> m_dictTextData = new Dictionary<string, CSGuideTriggerCfg>();

        static CSGuideTriggerCfg()
        {
            Load("Guide/GuideTriggerCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSGuideTriggerCfg info = new CSGuideTriggerCfg();
                // If a row lacks either column, the indexer throws KeyNotFoundException; thrown
                // from the static constructor, it surfaces as TypeInitializationException.
                info.m_sKey = oneRecord["关卡ID"];
                info.m_sGuideName = oneRecord["指引名"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sGuideName
        {
            get { return m_sGuideName; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSGuideTriggerCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Guide/GuideTriggerCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so a caller that changes it changes what
        /// GetData finds.
        /// </summary>
        public static Dictionary<string, CSGuideTriggerCfg> f_dictTextData
        {
            get { return m_dictTextData; }
        }
    }
}
