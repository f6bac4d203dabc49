/*
 * Loads the skill-quality table into two maps: one from quality name to its row, and one from row
 * number to name for random picks. Each row stores a running total of the random probabilities of
 * itself and all earlier rows. A single random number can then be matched against these rising
 * thresholds. The static constructor performs the load on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;
using GameLogic.Fight.Skill.Framework;

namespace GameLogic.Config.HeroSkillRandom
{
    class CSHeroSkillQualityRandomLibraryCfg
    {
        private string m_sSkillQuality;
        private float m_fRandomStage;
        private string m_sSkillQualityImg;    //技能品质图标的资源名
        private float m_fSkillQualityFactor;  //技能品质系数

        private static Dictionary<string, CSHeroSkillQualityRandomLibraryCfg> m_dictTextData = new Dictionary<string, CSHeroSkillQualityRandomLibraryCfg>();

        /// <summary>
        /// 技能品质名称，根据索引位置来确定对应的品质，方便随机取值。
        /// </summary>
        static public Dictionary<int, string> ms_SkillQualityName = new Dictionary<int, string>();
        static CSHeroSkillQualityRandomLibraryCfg()
        {
            Load("Fight/Skill/HeroSkillQualityRandomLibraryCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> file = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < file.Count; i++)
            {
                CSHeroSkillQualityRandomLibraryCfg data = new CSHeroSkillQualityRandomLibraryCfg();

                data.m_sSkillQuality = file[i]["技能品质"];
                // Add with the row number means keys start at 1 and follow file order. Reusing a
                // row number that is already present throws.
                ms_SkillQualityName.Add(i, data.m_sSkillQuality);

                // Sums the probability column over rows 1 through i. Probabilities 50, 30 and 20
                // give stages 50, 80 and 100.
                for (int ii = 1; ii <= i; ii++)
                {
                    data.m_fRandomStage += float.Parse(file[ii]["随机概率"]);
                }
                data.m_sSkillQualityImg = file[i]["技能品质图标"];
                data.m_fSkillQualityFactor = float.Parse(file[i]["技能品质系数"]);

                m_dictTextData[data.m_sSkillQuality] = data;
            }
        }

        public float f_fRandomStage
        {
            get { return m_fRandomStage; }
        }


        public string f_sSkillQuality
        {
            get { return m_sSkillQuality; }
        }

        public float f_fSkillQualityFactor
        {
            get { return m_fSkillQualityFactor; }
        }

        public string f_sSkillQualityImg
        {
            get { return m_sSkillQualityImg; }
        }

        /// <summary>
        /// Returns null for an unknown quality name, without logging.
        /// </summary>
        public static CSHeroSkillQualityRandomLibraryCfg GetData(string Quality)
        {
            if (m_dictTextData.ContainsKey(Quality))
                return m_dictTextData[Quality];

            return null;
        }

        /// <summary>
        /// Returns the live key view of the name map, so it reflects entries added later.
        /// </summary>
        public static Dictionary<string, CSHeroSkillQualityRandomLibraryCfg>.KeyCollection GetKeys()
        {
            return m_dictTextData.Keys;
        }
    }
}
