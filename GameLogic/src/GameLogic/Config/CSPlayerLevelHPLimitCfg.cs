/*
 * Loads a per-level table of the player's HP cap and the HP granted on levelling up, keyed by
 * level, the first time the class is touched. GetData reads one level's row.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 玩家等级对应的体力上限和升级赠送体力
    /// </summary>
    public class CSPlayerLevelHPLimitCfg
    {
        private int m_uKey;
        private int m_uPlayerHPLimit;
        private int m_uUpLevelAddHP;

        /// <summary>
        /// Maps each level to its row; only Load fills it.
        /// </summary>
        private static Dictionary<int, CSPlayerLevelHPLimitCfg> m_dictTextData = new Dictionary<int, CSPlayerLevelHPLimitCfg>();

        static CSPlayerLevelHPLimitCfg()
        {
            Load("user/PlayerLevelHPLimitCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSPlayerLevelHPLimitCfg info = new CSPlayerLevelHPLimitCfg();
                // All three cells must be whole numbers or int.Parse throws, which fails the
                // static constructor and leaves the type unusable.
                info.m_uKey = int.Parse(oneRecord["等级"]);
                info.m_uPlayerHPLimit = int.Parse(oneRecord["体力上限"]);
                info.m_uUpLevelAddHP = int.Parse(oneRecord["升级增加体力"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uKey] = info;
            }
        }

        public int f_uPlayerHPLimit
        {
            get { return m_uPlayerHPLimit; }
        }

        public int f_uUpLevelAddHP
        {
            get { return m_uUpLevelAddHP; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSPlayerLevelHPLimitCfg GetData(int key)
        {
            // Levels are matched exactly. A level missing from the table is not rounded to a
            // neighbour, so callers must check the result for null.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("user/PlayerLevelHPLimitCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
