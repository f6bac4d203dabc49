/*
 * Reads the hero stage table into a static dictionary keyed by the integer 阶段 column, once, when
 * the type is first used. Each row keeps its four text cells exactly as they appear in the file,
 * and only the key is parsed. GetData hands back the shared instance, or logs and returns null.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 英雄阶段的显示：品质框、等级文字、颜色
    /// </summary>
    public class CSStageCfg
    {
        private int m_uKey;
        private string m_sInBattleQuality;
        private string m_sOutBattleQuality;
        private string m_slevel;
        private string m_sColor;

        private static Dictionary<int, CSStageCfg> m_dictTextData = new Dictionary<int, CSStageCfg>();

        static CSStageCfg()
        {
            Load("Hero/StageCfg");
        }

        /// <summary>
        /// Entries accumulate across calls because the dictionary is never cleared. A non-numeric
        /// 阶段 throws FormatException and stops the load at that row.
        /// </summary>
        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSStageCfg info = new CSStageCfg();
                info.m_uKey = int.Parse(oneRecord["阶段"]);
                info.m_sInBattleQuality = oneRecord["战斗内品质"];
                info.m_sOutBattleQuality = oneRecord["战斗外品质"];
                info.m_slevel = oneRecord["阶段名"];
                info.m_sColor = oneRecord["颜色"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uKey] = info;
            }
        }

        public string f_sInBattleQuality
        {
            get { return m_sInBattleQuality; }
        }

        public string f_sOutBattleQuality
        {
            get { return m_sOutBattleQuality; }
        }

        public string f_slevel
        {
            get { return m_slevel; }
        }

        public string f_sColor
        {
            get { return m_sColor; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSStageCfg GetData(int key)
        {
            // Checking first makes an unknown stage log an error instead of throwing
            // KeyNotFoundException, so callers must handle null.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Hero/StageCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
