/*
 * Holds each hero's base combat numbers, read once from Hero/HeroBasePropertyCfg by the static
 * constructor and keyed by 英雄名. Load parses every numeric column as a float. GetData finds a
 * hero's row, and GetProperty maps an EProperty onto one of the stored fields, so callers can ask
 * for any property through one method.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;
using GameLogic.ConcretEntity.Character.Property;

namespace GameLogic.Config
{
    /// <summary>
    /// 英雄的基础属性：暴击、攻击距离、攻速、移速和伤害范围
    /// </summary>
    public class CSHeroBasePropertyCfg
    {
        /// <summary>
        /// Used only as the dictionary key; no getter exposes it, so callers reach a row only
        /// through GetData.
        /// </summary>
        private string m_sHeroName;
        private float m_fPhyCrit;
        private float m_fAttackRange;
        private float m_fAttackSpeed;
        private float m_fMoveSpeed;
        private float m_fHurtRange;
        private float m_fHurtAngle;
        /// <summary>
        /// Parsed as a float even though the column holds a count, and handed back as a float by
        /// GetProperty.
        /// </summary>
        private float m_fHurtCount;

        private static Dictionary<string, CSHeroBasePropertyCfg> m_dictTextData = new Dictionary<string, CSHeroBasePropertyCfg>();

        static CSHeroBasePropertyCfg()
        {
            Load("Hero/HeroBasePropertyCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSHeroBasePropertyCfg info = new CSHeroBasePropertyCfg();
                info.m_sHeroName = oneRecord["英雄名"];
                // float.Parse throws on an empty or non-numeric cell. That ends the loop, and the
                // rows read before it stay in the dictionary.
                info.m_fPhyCrit = float.Parse(oneRecord["暴击"]);
                info.m_fAttackRange = float.Parse(oneRecord["攻击距离"]);
                info.m_fAttackSpeed = float.Parse(oneRecord["攻击速度"]);
                info.m_fMoveSpeed = float.Parse(oneRecord["移动速度"]);
                info.m_fHurtRange = float.Parse(oneRecord["伤害范围"]);
                info.m_fHurtAngle = float.Parse(oneRecord["伤害角度"]);
                info.m_fHurtCount = float.Parse(oneRecord["伤害数量"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sHeroName] = info;
            }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSHeroBasePropertyCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("HeroBasePropertyCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// Only the base properties are in this table; any other property gives 0.
        /// </summary>
        public float GetProperty(EProperty ePro)
        {
            // The seven cases match the seven float columns one to one. For example, a 攻击距离 cell
            // of 3.5 comes back as 3.5 for eP_AttackRange.
            switch (ePro)
            {
                case EProperty.eP_PhyCrit:
                    return m_fPhyCrit;
                case EProperty.eP_AttackRange:
                    return m_fAttackRange;
                case EProperty.eP_AttackSpeed:
                    return m_fAttackSpeed;
                case EProperty.eP_MoveSpeed:
                    return m_fMoveSpeed;
                case EProperty.eP_HurtRange:
                    return m_fHurtRange;
                case EProperty.eP_HurtAngle:
                    return m_fHurtAngle;
                case EProperty.eP_HurtCount:
                    return m_fHurtCount;
            }
            return 0;
        }
    }
}
