/*
 * Loads the player level table into a static dictionary keyed by the integer 等级 column the first
 * time the type is used. Each level row stores the experience needed to level up, a soldier level
 * cap and a gold reward, all parsed as integers. GetData returns a level's row, or logs and
 * returns null.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 玩家等级：升级所需经验、兵种等级上限、关卡金币奖励
    /// </summary>
    public class CSUserLevelExpCfg
    {
        private int m_uKey;
        private int m_uNeedExp;
        private int m_uSoliderLevel;
        private int m_uAwardMoney;

        private static Dictionary<int, CSUserLevelExpCfg> m_dictTextData = new Dictionary<int, CSUserLevelExpCfg>();

        static CSUserLevelExpCfg()
        {
            Load("user/UserLevelExpCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSUserLevelExpCfg info = new CSUserLevelExpCfg();
                // The key is the level number itself, so lookups need the exact level: a table
                // listing levels 1 to 30 gives null for 31.
                info.m_uKey = int.Parse(oneRecord["等级"]);
                info.m_uNeedExp = int.Parse(oneRecord["升级经验"]);
                info.m_uSoliderLevel = int.Parse(oneRecord["兵种等级上限"]);
                info.m_uAwardMoney = int.Parse(oneRecord["奖励金币"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uKey] = info;
            }
        }

        public int f_uNeedExp
        {
            get { return m_uNeedExp; }
        }

        public int f_uSoliderLevel
        {
            get { return m_uSoliderLevel; }
        }

        public int f_uAwardMoney
        {
            get { return m_uAwardMoney; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSUserLevelExpCfg GetData(int key)
        {
            // Nothing here checks that levels are contiguous or that experience rises with level;
            // those hold only if the file keeps them.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("user/UserLevelExpCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
