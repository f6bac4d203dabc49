/*
 * Loads a table of enemy hero settings into a static dictionary keyed by the 英雄名 text column when
 * the type is first touched. Each row supplies an integer level, star level and stage, plus three
 * float multipliers for health, attack and defence. GetData returns the row for a hero name, or
 * logs and returns null.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 测试关卡 "test" 的敌方英雄：等级、星级、阶段和属性系数
    /// </summary>
    public class CSTestEnemyHeroPropertyProportionCfg
    {
        private string m_sKey;
        private int m_uLevel;
        private int m_uStarLevel;
        private int m_uStage;
        private float m_fHpRadio;
        private float m_fAtkRadio;
        /// <summary>
        /// Read from 防御系数. Like the other two multipliers it is stored exactly as parsed with no
        /// range check, so zero or negative values pass through.
        /// </summary>
        private float m_fAvdioRadio;

        private static Dictionary<string, CSTestEnemyHeroPropertyProportionCfg> m_dictTextData = new Dictionary<string, CSTestEnemyHeroPropertyProportionCfg>();

        static CSTestEnemyHeroPropertyProportionCfg()
        {
            Load("Hero/TestEnemyHeroPropertyProportionCfg");
        }

        /// <summary>
        /// Rows are parsed in order, so a malformed number throws and leaves the earlier rows in
        /// the dictionary and the later ones absent.
        /// </summary>
        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSTestEnemyHeroPropertyProportionCfg info = new CSTestEnemyHeroPropertyProportionCfg();
                info.m_sKey = oneRecord["英雄名"];
                info.m_uLevel = int.Parse(oneRecord["等级"]);
                info.m_uStarLevel = int.Parse(oneRecord["星级"]);
                info.m_uStage = int.Parse(oneRecord["阶段"]);
                info.m_fHpRadio = float.Parse(oneRecord["生命系数"]);
                info.m_fAtkRadio = float.Parse(oneRecord["攻击系数"]);
                info.m_fAvdioRadio = float.Parse(oneRecord["防御系数"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public int f_uLevel
        {
            get { return m_uLevel; }
        }

        public int f_uStarLevel
        {
            get { return m_uStarLevel; }
        }

        public int f_uStage
        {
            get { return m_uStage; }
        }

        public float f_fHpRadio
        {
            get { return m_fHpRadio; }
        }

        public float f_fAtkRadio
        {
            get { return m_fAtkRadio; }
        }

        public float f_fAvdioRadio
        {
            get { return m_fAvdioRadio; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSTestEnemyHeroPropertyProportionCfg GetData(string key)
        {
            // Lookup uses the exact hero name, so case and surrounding spaces must match the 英雄名
            // cell.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Hero/TestEnemyHeroPropertyProportionCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
