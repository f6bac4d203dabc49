/*
 * Loads, the first time the class is touched, how much HP winning each level costs, keyed by the
 * level ID string, and answers lookups by that ID.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 关卡胜利消耗的体力
    /// </summary>
    public class CSPlayerUseHPCfg
    {
        private string m_sKey;
        private int m_uWinNeedHPValue;

        private static Dictionary<string, CSPlayerUseHPCfg> m_dictTextData = new Dictionary<string, CSPlayerUseHPCfg>();

        static CSPlayerUseHPCfg()
        {
            Load("Scene/PlayerUseHPCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSPlayerUseHPCfg info = new CSPlayerUseHPCfg();
                // The ID is kept as text, so "01" and "1" are different keys, and lookups must
                // pass the same spelling.
                info.m_sKey = oneRecord["关卡ID"];
                // A non-integer cost makes int.Parse throw during static construction, after which
                // the type cannot be used.
                info.m_uWinNeedHPValue = int.Parse(oneRecord["胜利消耗体力"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public int f_uWinNeedHPValue
        {
            get { return m_uWinNeedHPValue; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSPlayerUseHPCfg GetData(string key)
        {
            // Callers must check for null before reading f_uWinNeedHPValue.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Scene/PlayerUseHPCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
