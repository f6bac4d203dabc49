/*
 * Maps each hero level to its 升级经验 value, loaded once by the static constructor from
 * Hero/LevelParametersCfg. GetData looks up a level, and for a level with no row it logs an error
 * and returns null.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 英雄等级升级所需经验
    /// </summary>
    public class CSLevelParametersCfg
    {
        private int m_uKey;
        private int m_uExpOfCurLevelUp;

        private static Dictionary<int, CSLevelParametersCfg> m_dictTextData = new Dictionary<int, CSLevelParametersCfg>();

        static CSLevelParametersCfg()
        {
            Load("Hero/LevelParametersCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSLevelParametersCfg info = new CSLevelParametersCfg();
                // Both columns go through int.Parse, so a decimal or empty cell throws and stops
                // the load at that row.
                info.m_uKey = int.Parse(oneRecord["等级"]);
                info.m_uExpOfCurLevelUp = int.Parse(oneRecord["升级经验"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uKey] = info;
            }
        }

        public int f_uExpOfCurLevelUp
        {
            get { return m_uExpOfCurLevelUp; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSLevelParametersCfg GetData(int key)
        {
            // A caller that asks for a level past the last one in the table gets null here, and
            // the error is logged.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Hero/LevelParametersCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
