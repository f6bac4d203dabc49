/*
 * Keyframe-to-magic-effect table that the static constructor loads once into a static dictionary
 * of row instances. GetData returns the stored instance, whose only public value is
 * f_sMagicEffectName.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 动作关键帧对应的魔法效果，键为 角色名+动作名+关键帧名
    /// </summary>
    public class CSAniEventEffectCfg
    {
        private string m_sKey;
        private string m_sMagicEffectName;

        private static Dictionary<string, CSAniEventEffectCfg> m_dictTextData = new Dictionary<string, CSAniEventEffectCfg>();

        static CSAniEventEffectCfg()
        {
            Load("Fight/Skill/AniEventEffectCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSAniEventEffectCfg info = new CSAniEventEffectCfg();
                // A row lacking the 关键帧 or 魔法效果 column makes the record's indexer throw
                // KeyNotFoundException, which fails the static constructor for the whole class.
                info.m_sKey = oneRecord["关键帧"];
                info.m_sMagicEffectName = oneRecord["魔法效果"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sMagicEffectName
        {
            get { return m_sMagicEffectName; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSAniEventEffectCfg GetData(string key)
        {
            // The lookup is an exact ordinal match on the whole key string. Calling Load again
            // merges more rows into the same table, overwriting keys that match.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Fight/Skill/AniEventEffectCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
