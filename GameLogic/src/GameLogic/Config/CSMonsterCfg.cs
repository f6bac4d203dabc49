/*
 * Loads each monster's setup once, from the static constructor, keyed by 怪物名. A row holds the
 * monster's model, type, AI type and attack rule, plus numbers for HP, attack, attack interval,
 * attack range and distance from the wall. Load parses the numeric columns, and GetData returns
 * the shared row, logging and returning null for an unknown monster.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 怪物：模型名和怪物类型
    /// </summary>
    public class CSMonsterCfg
    {
        private string m_sKey;
        private string m_sModelName;
        private string m_sMonsterType;
        private string m_sAIType;
        private string m_sAttackRule;
        /// <summary>
        /// Exposed only through read-only getters; every caller of GetData for the same name gets
        /// the same instance.
        /// </summary>
        private float m_fHP;
        private float m_fATK;
        private int m_uAttackCD;
        private float m_fAttackRange;
        private float m_fWallDistance;

        private static Dictionary<string, CSMonsterCfg> m_dictTextData = new Dictionary<string, CSMonsterCfg>();

        static CSMonsterCfg()
        {
            Load("Fight/MonsterCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSMonsterCfg info = new CSMonsterCfg();
                // If any column is missing from a row, its indexer throws KeyNotFoundException,
                // which stops Load with the earlier rows already stored.
                info.m_sKey = oneRecord["怪物名"];
                info.m_sModelName = oneRecord["模型名"];
                info.m_sMonsterType = oneRecord["怪物类型"];
                info.m_sAIType = oneRecord["AI类型"];
                info.m_sAttackRule = oneRecord["攻击规则"];
                info.m_fHP = float.Parse(oneRecord["血量"]);
                info.m_fATK = float.Parse(oneRecord["攻击"]);
                // Only 攻击间隔 goes through int.Parse, so a fractional cell such as 1.5 throws here,
                // while the float columns accept it.
                info.m_uAttackCD = int.Parse(oneRecord["攻击间隔"]);
                info.m_fAttackRange = float.Parse(oneRecord["攻击距离"]);
                info.m_fWallDistance = float.Parse(oneRecord["离墙距离"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sModelName
        {
            get { return m_sModelName; }
        }

        public string f_sMonsterType
        {
            get { return m_sMonsterType; }
        }

        public string f_sAIType
        {
            get { return m_sAIType; }
        }

        public string f_sAttackRule
        {
            get { return m_sAttackRule; }
        }

        public float f_fHP
        {
            get { return m_fHP; }
        }

        public float f_fATK
        {
            get { return m_fATK; }
        }

        public int f_uAttackCD
        {
            get { return m_uAttackCD; }
        }

        public float f_fAttackRange
        {
            get { return m_fAttackRange; }
        }

        public float f_fWallDistance
        {
            get { return m_fWallDistance; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSMonsterCfg GetData(string key)
        {
            // A null key makes ContainsKey throw ArgumentNullException before the logged branch is
            // reached.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Fight/MonsterCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
