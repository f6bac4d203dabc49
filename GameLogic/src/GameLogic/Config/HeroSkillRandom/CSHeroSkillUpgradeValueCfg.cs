/*
 * Loads skill upgrade values per skill level into a nested map of name, quality and value kind.
 * Each column other than the level is read as a quality character followed by a name. Each cell is
 * read as two numbers separated by a slash, stored under 值 and 百分比. The static constructor is the
 * only caller of the private Load, and GetData returns the row for a level or null.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config.HeroSkillRandom
{
    class CSHeroSkillUpgradeValueCfg
    {
        private int m_uSkillLevel;
        //技能名，品质，数值类型，数值
        private Dictionary<string, Dictionary<string, Dictionary<string, float>>> m_dicUpgradeValue;

        private static Dictionary<int, CSHeroSkillUpgradeValueCfg> m_dictTextData = new Dictionary<int, CSHeroSkillUpgradeValueCfg>();
        static CSHeroSkillUpgradeValueCfg()
        {
            Load("Fight/Skill/HeroSkillUpgradeValueCfg");
        }

        private CSHeroSkillUpgradeValueCfg()
        {
            m_dicUpgradeValue = new Dictionary<string, Dictionary<string, Dictionary<string, float>>>();
        }

        private static void Load(string fileName)
        {
            List<Dictionary<string, string>> file = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < file.Count; i++)
            {
                CSHeroSkillUpgradeValueCfg data = new CSHeroSkillUpgradeValueCfg();
                data.m_uSkillLevel = int.Parse(file[i]["等级"]);
                foreach (var pair in file[i])
                {
                    if (pair.Key == "等级")
                        continue;
                    string s1 = pair.Key;
                    // The first character selects the quality and the rest is the name. A column
                    // 紫X holding 10/0.05 stores 10 under [X][紫][值] and 0.05 under [X][紫][百分比].
                    string s2 = s1.Substring(0, 1);
                    string s3 = s1.Substring(1);

                    // A cell without a slash leaves ss with one entry, and reading ss[1] then
                    // throws.
                    string[] ss = pair.Value.Split('/');
                    // All five quality buckets are created when a name first appears, so only
                    // those five leading characters resolve. Any other character makes the indexer
                    // below throw KeyNotFoundException.
                    if (!data.m_dicUpgradeValue.ContainsKey(s3))
                    {
                        Dictionary<string, Dictionary<string, float>> dicQulity = new Dictionary<string, Dictionary<string, float>>(5);
                        dicQulity["白"] = new Dictionary<string, float>(2);
                        dicQulity["绿"] = new Dictionary<string, float>(2);
                        dicQulity["蓝"] = new Dictionary<string, float>(2);
                        dicQulity["紫"] = new Dictionary<string, float>(2);
                        dicQulity["橙"] = new Dictionary<string, float>(2);
                        data.m_dicUpgradeValue[s3] = dicQulity;
                    }

                    data.m_dicUpgradeValue[s3][s2]["值"] = float.Parse(ss[0]);
                    data.m_dicUpgradeValue[s3][s2]["百分比"] = float.Parse(ss[1]);
                }


                m_dictTextData[data.m_uSkillLevel] = data;
            }
        }

        /// <summary>
        /// Indexes without checks, so an unknown name, quality or kind throws KeyNotFoundException.
        /// The kind must be 值 or 百分比.
        /// </summary>
        public float GetFloatValue(string keyname, string qualityname, string oper)
        {
            return m_dicUpgradeValue[keyname][qualityname][oper];
        }

        public static CSHeroSkillUpgradeValueCfg GetData(int SkillLevel)
        {
            if (m_dictTextData.ContainsKey(SkillLevel))
                return m_dictTextData[SkillLevel];

            return null;
        }
    }
}
