/*
 * Loads the random hero-skill table, one object per skill name. Each object holds cooldown,
 * duration, trigger probability, polling interval, icon, description, and the begin and end
 * conditions with their threshold strings. Each row also carries a cumulative weight for weighted
 * random selection. Begin and end units come from parallel comma-separated columns and become
 * per-unit dictionaries of value type, base value and operator; begin units also hold an execution
 * count. The static constructor loads the table on first use, and GetData and GetKeys read the
 * result.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;
using GameLogic.Fight.Skill.Framework;

namespace GameLogic.Config.HeroSkillRandom
{
    class CSHeroSkillRandomLibraryCfg
    {
        /// <summary>
        /// Maps each unit name to its settings dictionary. The private constructor creates both
        /// maps, so they are empty rather than null when a row has no units.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> m_dicSkillBeginUnit;
        private Dictionary<string, Dictionary<string, string>> m_dicSkillEndUnit;

        private int m_uCDTime;
        private string m_sSkillName;
        private string m_sBeginCondition;
        /// <summary>
        /// Begin and end thresholds are kept as the raw cell strings, not parsed as numbers.
        /// </summary>
        private string m_fBeginValue;
        private string m_sEndCondition;
        private string m_fEndValue;
        private int m_uSkillDurationTime;
        private float m_fTriggerProbability;
        private int m_uIntervalTime;
        private float m_fRandomStage;
        private string m_sSkillImg;
        private string m_sSkillDescription;

        /// <summary>
        /// Keyed by skill name; a later row with the same name replaces an earlier one.
        /// </summary>
        private static Dictionary<string, CSHeroSkillRandomLibraryCfg> m_dictTextData = new Dictionary<string, CSHeroSkillRandomLibraryCfg>();
        static CSHeroSkillRandomLibraryCfg()
        {
            Load("Fight/Skill/HeroSkillRandomLibraryCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> file = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < file.Count; i++)
            {
                CSHeroSkillRandomLibraryCfg data = new CSHeroSkillRandomLibraryCfg();

                data.m_sSkillName = file[i]["技能名"];
                data.m_uCDTime = int.Parse(file[i]["技能CD时间"]);
                data.m_uSkillDurationTime = int.Parse(file[i]["技能持续时间"]);
                data.m_sSkillImg = file[i]["技能图标"];
                data.m_sSkillDescription = file[i]["效果触发说明"];
                // Running sum of the weight column over rows 1 to i. Weights 10, 30 and 60 give
                // stages 10, 40 and 100, so the last row holds the total weight.
                for (int ii = 1; ii <= i; ii++)
                {
                    data.m_fRandomStage += float.Parse(file[ii]["权重"]);
                }

                //技能开始
                data.m_sBeginCondition = file[i]["技能开始条件"];
                data.m_fBeginValue = file[i]["技能开始临界值"];
                // Trigger probability and polling interval use float.Parse and int.Parse. A
                // malformed cell throws and stops the load at that row.
                data.m_fTriggerProbability = float.Parse(file[i]["触发概率"]);
                data.m_uIntervalTime = int.Parse(file[i]["轮询技能开始单元间隔时间"]);

                // s1 to s3 are declared outside the branches so the end-unit parsing can reuse
                // them.
                string[] BeginUnitName;
                string[] s1;
                string[] s2;
                string[] s3;
                // The cell value 无 marks a row with no begin units and leaves the begin map empty.
                if (file[i]["技能开始单元组合"] != "无")
                {
                    // Double quotes are stripped before splitting on commas, and empty entries are
                    // dropped. A cell such as "A,B" gives A and B.
                    BeginUnitName = file[i]["技能开始单元组合"].Replace("\"", "").Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                    s1 = file[i]["技能开始单元数值类型"].Replace("\"", "").Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                    s2 = file[i]["技能开始单元基础数值"].Replace("\"", "").Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                    s3 = file[i]["技能开始单元操作符"].Replace("\"", "").Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);

                    string[] s4 = file[i]["技能开始单元可执行次数"].Replace("\"", "").Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                    // The value-type, base, operator and count lists are read at the same position
                    // as the unit names. Each must have at least as many entries as there are
                    // names, or the index goes out of range. A repeated unit name overwrites the
                    // earlier entry.
                    for (int ii = 0; ii < BeginUnitName.Length; ii++)
                    {
                        Dictionary<string, string> valueAndOper = new Dictionary<string, string>();
                        valueAndOper["数值类型"] = s1[ii];
                        valueAndOper["基础数值"] = s2[ii];
                        valueAndOper["操作符"] = s3[ii];
                        valueAndOper["可执行次数"] = s4[ii];
                        data.m_dicSkillBeginUnit[BeginUnitName[ii]] = valueAndOper;
                    }
                }
                //技能结束
                data.m_sEndCondition = file[i]["技能结束条件"];
                data.m_fEndValue = file[i]["技能结束临界值"];

                string[] EndUnitName;
                // End units are parsed the same way but keep no execution count.
                if (file[i]["技能结束单元组合"] != "无")
                {
                    EndUnitName = file[i]["技能结束单元组合"].Replace("\"", "").Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                    s1 = file[i]["技能结束单元数值类型"].Replace("\"", "").Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                    s2 = file[i]["技能结束单元基础数值"].Replace("\"", "").Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                    s3 = file[i]["技能结束单元操作符"].Replace("\"", "").Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                    for (int ii = 0; ii < EndUnitName.Length; ii++)
                    {
                        Dictionary<string, string> valueAndOper = new Dictionary<string, string>();
                        valueAndOper["数值类型"] = s1[ii];
                        valueAndOper["基础数值"] = s2[ii];
                        valueAndOper["操作符"] = s3[ii];

                        data.m_dicSkillEndUnit[EndUnitName[ii]] = valueAndOper;
                    }
                }

                m_dictTextData[data.f_sSkillName] = data;
            }
        }

        /// <summary>
        /// Private, so instances only come from Load.
        /// </summary>
        private CSHeroSkillRandomLibraryCfg()
        {
            m_dicSkillBeginUnit = new Dictionary<string, Dictionary<string, string>>();
            m_dicSkillEndUnit = new Dictionary<string, Dictionary<string, string>>();
        }

        public string f_sSkillName
        {
            get { return m_sSkillName; }
        }

        public string f_sBeginCondition
        {
            get { return m_sBeginCondition; }
        }

        public string f_fBeginValue
        {
            get { return m_fBeginValue; }
        }

        public string f_sEndCondition
        {
            get { return m_sEndCondition; }
        }

        public string f_fEndValue
        {
            get { return m_fEndValue; }
        }

        public float f_fTriggerProbability
        {
            get { return m_fTriggerProbability; }
        }

        public int f_uSkillDurationTime
        {
            get { return m_uSkillDurationTime; }
        }

        public int f_uIntervalTime
        {
            get { return m_uIntervalTime; }
        }

        public int f_uCDTime
        {
            get { return m_uCDTime; }
        }

        public Dictionary<string, Dictionary<string, string>> f_dicSkillBeginUnit
        {
            get { return m_dicSkillBeginUnit; }
        }

        public Dictionary<string, Dictionary<string, string>> f_dicSkillEndUnit
        {
            get { return m_dicSkillEndUnit; }
        }

        public float f_fRandomStage
        {
            get { return m_fRandomStage; }
        }

        public string f_sSkillImg
        {
            get { return m_sSkillImg; }
        }

        public string f_sSkillDescription
        {
            get { return m_sSkillDescription; }
        }

        /// <summary>
        /// Returns null, without logging, for an unknown skill name.
        /// </summary>
        public static CSHeroSkillRandomLibraryCfg GetData(string SkillName)
        {
            if (m_dictTextData.ContainsKey(SkillName))
                return m_dictTextData[SkillName];

            return null;
        }

        /// <summary>
        /// Live key view of the skill map, usable to enumerate every loaded skill name.
        /// </summary>
        public static Dictionary<string, CSHeroSkillRandomLibraryCfg>.KeyCollection GetKeys()
        {
            return m_dictTextData.Keys;
        }
    }
}
