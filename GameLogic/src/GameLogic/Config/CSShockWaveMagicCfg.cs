/*
 * Loads the settings of each shock wave by name the first time the class is touched, converting
 * the numeric cells as it reads. It serves them through read-only properties reached via GetData.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 冲击波：预制体、宽度、速度、射程和伤害
    /// </summary>
    public class CSShockWaveMagicCfg
    {
        private string m_sKey;
        private string m_sPrefabName;
        private float m_fScope;
        private float m_fSpeed;
        private float m_fRange;
        private int m_uDmg;

        /// <summary>
        /// Maps each shock wave name to its row; Load fills it from the static constructor.
        /// </summary>
        private static Dictionary<string, CSShockWaveMagicCfg> m_dictTextData = new Dictionary<string, CSShockWaveMagicCfg>();

        static CSShockWaveMagicCfg()
        {
            Load("Fight/Skill/ShockWaveMagicCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSShockWaveMagicCfg info = new CSShockWaveMagicCfg();
                info.m_sKey = oneRecord["名称"];
                info.m_sPrefabName = oneRecord["预制体"];
                // Width, speed and range are floats parsed in the current culture's format. Damage
                // must be a whole number, so "12.5" in that cell throws from int.Parse and stops
                // the type from loading.
                info.m_fScope = float.Parse(oneRecord["宽度"]);
                info.m_fSpeed = float.Parse(oneRecord["速度"]);
                info.m_fRange = float.Parse(oneRecord["射程"]);
                info.m_uDmg = int.Parse(oneRecord["伤害"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string prefabName
        {
            get { return m_sPrefabName; }
        }

        public float scope
        {
            get { return m_fScope; }
        }

        public float speed
        {
            get { return m_fSpeed; }
        }

        public float range
        {
            get { return m_fRange; }
        }

        public int dmg
        {
            get { return m_uDmg; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSShockWaveMagicCfg GetData(string key)
        {
            // The guard keeps an unknown name from throwing KeyNotFoundException. Callers get null
            // and must check it before reading prefabName or dmg.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Fight/Skill/ShockWaveMagicCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
