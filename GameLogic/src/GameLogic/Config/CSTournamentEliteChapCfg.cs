/*
 * Loads the elite tournament stage table into a static dictionary keyed by the 关卡ID text column
 * the first time the type is used. Each row records whether the stage ends its chapter, plus the
 * enemy's icon, name and skill description. GetData returns the row, or logs and returns null for
 * an unknown ID.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 精英赛关卡：是否章节最后一关
    /// </summary>
    public class CSTournamentEliteChapCfg
    {
        private string m_sKey;
        private bool m_bIsLast;
        private string m_sEnemyIcon;
        private string m_sEnemyName;
        private string m_sEnemySkillDesc;

        private static Dictionary<string, CSTournamentEliteChapCfg> m_dictTextData = new Dictionary<string, CSTournamentEliteChapCfg>();

        static CSTournamentEliteChapCfg()
        {
            Load("Chapter/Tournament/Elite/TournamentEliteChapCfg");
        }

        public static void Load(string fileName)
        {
            // Nothing is parsed as a number here, so a row fails only when one of its five columns
            // is missing.
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSTournamentEliteChapCfg info = new CSTournamentEliteChapCfg();
                info.m_sKey = oneRecord["关卡ID"];
                // Only an exact 是 gives true. Any other text, including an empty cell or one with
                // extra spaces, gives false rather than an error.
                info.m_bIsLast = oneRecord["是否最后一关"] == "是";
                info.m_sEnemyIcon = oneRecord["敌方图标"];
                info.m_sEnemyName = oneRecord["敌方名"];
                info.m_sEnemySkillDesc = oneRecord["敌方技能描述"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public bool f_bIsLast
        {
            get { return m_bIsLast; }
        }

        public string f_sEnemyIcon
        {
            get { return m_sEnemyIcon; }
        }

        public string f_sEnemyName
        {
            get { return m_sEnemyName; }
        }

        public string f_sEnemySkillDesc
        {
            get { return m_sEnemySkillDesc; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSTournamentEliteChapCfg GetData(string key)
        {
            // Callers reading f_bIsLast must check the result for null first.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Chapter/Tournament/Elite/TournamentEliteChapCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
