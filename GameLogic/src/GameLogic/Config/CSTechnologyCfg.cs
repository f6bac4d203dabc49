/*
 * Holds the technology table in a static dictionary keyed by the text 科技ID column, filled by the
 * static constructor before first use. Rows carry display text, an icon name, a float value, an
 * integer cost, a type and an opening condition, none of which change after loading. Besides
 * per-key lookup through GetData, the type offers two whole-table queries: a count of stored rows
 * and a scan for any row of a given type.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 科技：显示信息、效果数值和星星消耗
    /// </summary>
    public class CSTechnologyCfg
    {
        private string m_sKey;
        private string m_sDisplayName;
        private string m_sDesc;
        private string m_sNormalSptite;
        private float m_fValue;
        /// <summary>
        /// Parsed with int.Parse from 消耗, so a decimal in that cell throws instead of being
        /// rounded.
        /// </summary>
        private int m_uConsume;
        private string m_sType;
        private string m_sOpenTerm;

        private static Dictionary<string, CSTechnologyCfg> m_dictTextData = new Dictionary<string, CSTechnologyCfg>();

        static CSTechnologyCfg()
        {
            Load("Fight/Fort/TechnologyCfg");
        }

        /// <summary>
        /// Repeated calls merge into the same dictionary.
        /// </summary>
        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSTechnologyCfg info = new CSTechnologyCfg();
                info.m_sKey = oneRecord["科技ID"];
                info.m_sDisplayName = oneRecord["名称"];
                info.m_sDesc = oneRecord["描述"];
                info.m_sNormalSptite = oneRecord["图标"];
                info.m_fValue = float.Parse(oneRecord["数值"]);
                info.m_uConsume = int.Parse(oneRecord["消耗"]);
                info.m_sType = oneRecord["类型"];
                info.m_sOpenTerm = oneRecord["开启条件"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sDisplayName
        {
            get { return m_sDisplayName; }
        }

        public string f_sDesc
        {
            get { return m_sDesc; }
        }

        public string f_sNormalSptite
        {
            get { return m_sNormalSptite; }
        }

        public float f_fValue
        {
            get { return m_fValue; }
        }

        public int f_uConsume
        {
            get { return m_uConsume; }
        }

        public string f_sType
        {
            get { return m_sType; }
        }

        public string f_sOpenTerm
        {
            get { return m_sOpenTerm; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSTechnologyCfg GetData(string key)
        {
            // ContainsKey throws ArgumentNullException for a null key, before anything is logged.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Fight/Fort/TechnologyCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// Number of rows in the table.
        /// </summary>
        public static int f_uRowCount
        {
            // Counts distinct keys, not file lines: five data rows where two share an ID give 4.
            get { return m_dictTextData.Count; }
        }

        /// <summary>
        /// Whether any row has this 类型.
        /// </summary>
        public static bool IsContainType(string sType)
        {
            // Linear scan over all rows using ordinal string equality. An empty table, or a type
            // written with different case or spacing, gives false.
            foreach (CSTechnologyCfg info in m_dictTextData.Values)
            {
                if (info.m_sType == sType)
                    return true;
            }
            return false;
        }
    }
}
