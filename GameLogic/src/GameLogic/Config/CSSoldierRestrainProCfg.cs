/*
 * Loads the troop counter table once, on first use, keyed by defence type, each row holding three
 * damage ratios; GetData picks one ratio by attack type name.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 兵种克制：防御类型受到 普通、群攻、对空 三种攻击时的伤害系数
    /// </summary>
    public class CSSoldierRestrainProCfg
    {
        private string m_sDefenseType;
        private float m_fNormal;
        private float m_fGroup;
        private float m_fAir;

        private static Dictionary<string, CSSoldierRestrainProCfg> m_dictTextData = new Dictionary<string, CSSoldierRestrainProCfg>();

        static CSSoldierRestrainProCfg()
        {
            Load("Fight/SoldierRestrainProCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSSoldierRestrainProCfg info = new CSSoldierRestrainProCfg();
                info.m_sDefenseType = oneRecord["防御类型"];
                // float.Parse uses the current culture, so the decimal separator in the file must
                // match it.
                info.m_fNormal = float.Parse(oneRecord["普通"]);
                info.m_fGroup = float.Parse(oneRecord["群攻"]);
                info.m_fAir = float.Parse(oneRecord["对空"]);

                // A repeated defence type keeps the later row.
                m_dictTextData[info.m_sDefenseType] = info;
            }
        }

        /// <summary>
        /// Damage ratio of an attack type (普通, 群攻, 对空) on a defence type; logs and gives 1 for
        /// anything not in the table.
        /// </summary>
        public static float GetData(string sAttackType, string sDefenseType)
        {
            if (m_dictTextData.ContainsKey(sDefenseType))
            {
                CSSoldierRestrainProCfg info = m_dictTextData[sDefenseType];
                // Only the three exact names match; for example GetData("对空", t) returns t's air
                // ratio.
                switch (sAttackType)
                {
                    case "普通":
                        return info.m_fNormal;
                    case "群攻":
                        return info.m_fGroup;
                    case "对空":
                        return info.m_fAir;
                }
            }
            // Reached for an unknown defence type and also for a known one with an unmatched
            // attack name; both cases log and return 1.
            Debug.LogError("SoldierRestrainProCfg中不存在：" + sAttackType + " " + sDefenseType);
            return 1f;
        }
    }
}
