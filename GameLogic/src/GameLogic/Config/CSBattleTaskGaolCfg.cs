/*
 * One task goal per field, keyed by 关卡ID and loaded once by the static constructor. Each row holds
 * a raw task-type string, an integer target and a description. GetData logs an error for a missing
 * field while HasTaskGoal only answers yes or no, so a caller handling fields with no goal should
 * test with HasTaskGoal first.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 关卡的任务目标
    /// </summary>
    public class CSBattleTaskGaolCfg
    {
        private string m_sKey;
        private string m_sTaskType;
        private int m_uGoalValue;
        private string m_sTaskDesc;

        private static Dictionary<string, CSBattleTaskGaolCfg> m_dictTextData = new Dictionary<string, CSBattleTaskGaolCfg>();

        static CSBattleTaskGaolCfg()
        {
            Load("Fight/BattleTaskGaolCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBattleTaskGaolCfg info = new CSBattleTaskGaolCfg();
                info.m_sKey = oneRecord["关卡ID"];
                info.m_sTaskType = oneRecord["任务类型"];
                // An empty or non-numeric 目标值 makes int.Parse throw, which fails the static
                // constructor and breaks every later use of the class.
                info.m_uGoalValue = int.Parse(oneRecord["目标值"]);
                info.m_sTaskDesc = oneRecord["任务描述"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sTaskType
        {
            get { return m_sTaskType; }
        }

        public int f_uGoalValue
        {
            get { return m_uGoalValue; }
        }

        public string f_sTaskDesc
        {
            get { return m_sTaskDesc; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSBattleTaskGaolCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Fight/BattleTaskGaolCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// Uses the same exact-key test as GetData but doesn't log; a field id with a different
        /// case or stray spaces counts as missing.
        /// </summary>
        public static bool HasTaskGoal(string sFieldId)
        {
            return m_dictTextData.ContainsKey(sFieldId);
        }
    }
}
