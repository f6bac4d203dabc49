/*
 * Name-to-string table for battle text that the static constructor loads once. Value returns the
 * cell unparsed, so any numeric use must convert it in the caller.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 战斗字符串配置：名称对应一个字符串
    /// </summary>
    public class CSBattleStrValueCfg
    {
        private string m_sName;
        private string m_sValue;

        private static Dictionary<string, CSBattleStrValueCfg> m_dictTextData = new Dictionary<string, CSBattleStrValueCfg>();

        static CSBattleStrValueCfg()
        {
            Load("Fight/BattleStrValueCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBattleStrValueCfg info = new CSBattleStrValueCfg();
                // 名称 and 值 are stored exactly as LoadTxtData returns them and become the lookup
                // key and the value.
                info.m_sName = oneRecord["名称"];
                info.m_sValue = oneRecord["值"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sName] = info;
            }
        }

        public string Value
        {
            get { return m_sValue; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSBattleStrValueCfg GetData(string key)
        {
            // The match is ordinal and case-sensitive. Calling Load again merges rows, and later
            // rows replace earlier ones of the same name.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("BattleStrValueCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
