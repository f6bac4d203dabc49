/*
 * Loads the effect table once, on first use of the class, and groups its rows by effect name so
 * each effect maps to the list of its operation rows; GetData hands out that list.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 魔法效果包含的魔法操作，按表中顺序
    /// </summary>
    public class CSEffectCfg
    {
        private string m_sEffectName;
        private string m_sMOPName;

        private static Dictionary<string, List<CSEffectCfg>> m_dictTextData = new Dictionary<string, List<CSEffectCfg>>();

        static CSEffectCfg()
        {
            Load("Fight/Skill/EffectCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Index 0 of the records is skipped; every later row becomes one entry.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSEffectCfg info = new CSEffectCfg();
                info.m_sEffectName = oneRecord["魔法效果"];
                info.m_sMOPName = oneRecord["魔法操作"];

                // Rows with the same key are appended in file order.
                if (!m_dictTextData.ContainsKey(info.m_sEffectName))
                    m_dictTextData[info.m_sEffectName] = new List<CSEffectCfg>();
                m_dictTextData[info.m_sEffectName].Add(info);
            }
        }

        public string f_sMOPName
        {
            get { return m_sMOPName; }
        }

        /// <summary>
        /// The rows of one key in file order; null for an unknown key.
        /// </summary>
        public static List<CSEffectCfg> GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                // An unknown name returns null without logging, unlike the tables that call
                // Debug.LogError.
                return null;
            }
            // The stored list itself is returned, so adding to or removing from it alters the
            // table.
            return m_dictTextData[key];
        }
    }
}
