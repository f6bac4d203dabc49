/*
 * Loads the diamond cost of each skill research attempt from the research refresh-count table,
 * keyed by the research count column. The static constructor loads it on first use, and GetData
 * and GetKeys read the resulting map.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;
using GameLogic.Fight.Skill.Framework;

namespace GameLogic.Config.HeroSkillRandom
{
    class CSSkillResearchExpenseDiamondCfg
    {
        private int m_uHeroSkillResearchCount;
        private int m_uSkillDiamondCount;

        private static Dictionary<int, CSSkillResearchExpenseDiamondCfg> m_dictTextData = new Dictionary<int, CSSkillResearchExpenseDiamondCfg>();
        static CSSkillResearchExpenseDiamondCfg()
        {
            Load("Fight/Skill/SkillResearchRefreshCountCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> file = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < file.Count; i++)
            {
                CSSkillResearchExpenseDiamondCfg data = new CSSkillResearchExpenseDiamondCfg();

                // Both columns use int.Parse, so a blank or non-integer cell throws and stops the
                // load.
                data.m_uHeroSkillResearchCount = int.Parse(file[i]["技能研究次数"]);
                data.m_uSkillDiamondCount = int.Parse(file[i]["钻石消耗"]);

                // Keyed by the count cell rather than the row position, so counts need not be
                // contiguous. A repeated count keeps the last row.
                m_dictTextData[data.m_uHeroSkillResearchCount] = data;
            }
        }

        public int f_uHeroSkillResearchCount
        {
            get { return m_uHeroSkillResearchCount; }
        }

        public int f_uSkillDiamondCount
        {
            get { return m_uSkillDiamondCount; }
        }

        /// <summary>
        /// A research count not in the table returns null, so callers must handle counts beyond
        /// the last row.
        /// </summary>
        public static CSSkillResearchExpenseDiamondCfg GetData(int uResearchCount)
        {
            if (m_dictTextData.ContainsKey(uResearchCount))
                return m_dictTextData[uResearchCount];

            return null;
        }

        /// <summary>
        /// Live view of the loaded counts, so callers can see which counts have a cost row.
        /// </summary>
        public static Dictionary<int, CSSkillResearchExpenseDiamondCfg>.KeyCollection GetKeys()
        {
            return m_dictTextData.Keys;
        }
    }
}
