/*
 * Buff value table that the static constructor loads once. Values stay as strings and f_fValue
 * parses on every read, so a non-numeric value loads fine and only throws when it is read as a
 * number.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// Buff 数值配置：名称对应一个值，按数字或字符串读取
    /// </summary>
    public class CSBuffCfg
    {
        private string m_sName;
        private string m_sValue;

        private static Dictionary<string, CSBuffCfg> m_dictTextData = new Dictionary<string, CSBuffCfg>();

        static CSBuffCfg()
        {
            Load("Fight/Skill/BuffCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBuffCfg info = new CSBuffCfg();
                info.m_sName = oneRecord["名称"];
                info.m_sValue = oneRecord["值"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sName] = info;
            }
        }

        public string f_sValue
        {
            get { return m_sValue; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSBuffCfg GetData(string key)
        {
            // The lookup is an exact ordinal match on the name. Calling Load again merges rows
            // into the same table.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("BuffCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        public float f_fValue
        {
            // float.Parse runs on every access with the current culture, so "0.5" gives 0.5f, and
            // repeated reads repeat the parse.
            get { return float.Parse(m_sValue); }
        }
    }
}
