/*
 * Boss display table that the static constructor loads once, keyed by the 展示ID column, which must
 * therefore already hold the full key. CanTriggerBossDisplay and GetData look up the same
 * dictionary: the first answers silently and the second logs an error on a miss, so test a trigger
 * name before fetching its data.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// Boss 展示，键为 "Boss展示"+关卡ID
    /// </summary>
    public class CSBossDisplayCfg
    {
        private string m_sKey;
        private string m_sBossDisplayName;
        private string m_sBossPic;
        private string m_sDesc1;
        private string m_sDesc2;
        private string m_sDesc3;

        private static Dictionary<string, CSBossDisplayCfg> m_dictTextData = new Dictionary<string, CSBossDisplayCfg>();

        static CSBossDisplayCfg()
        {
            Load("Guide/BossDisplayCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBossDisplayCfg info = new CSBossDisplayCfg();
                // Example: for field id 1001 the row's 展示ID must be "Boss展示1001", because no
                // prefix is added here.
                info.m_sKey = oneRecord["展示ID"];
                info.m_sBossDisplayName = oneRecord["Boss名"];
                info.m_sBossPic = oneRecord["Boss图片"];
                // The three description cells are stored as given, so an empty cell stays an empty
                // string.
                info.m_sDesc1 = oneRecord["描述1"];
                info.m_sDesc2 = oneRecord["描述2"];
                info.m_sDesc3 = oneRecord["描述3"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sBossDisplayName
        {
            get { return m_sBossDisplayName; }
        }

        public string f_sBossPic
        {
            get { return m_sBossPic; }
        }

        public string f_sDesc1
        {
            get { return m_sDesc1; }
        }

        public string f_sDesc2
        {
            get { return m_sDesc2; }
        }

        public string f_sDesc3
        {
            get { return m_sDesc3; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSBossDisplayCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Guide/BossDisplayCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// A trigger name passes only if it equals a 展示ID exactly, so it must be built with the
        /// same prefix and no stray spaces.
        /// </summary>
        public static bool CanTriggerBossDisplay(string sTriggerName)
        {
            return m_dictTextData.ContainsKey(sTriggerName);
        }
    }
}
