/*
 * Loads the achievement table once, in the static constructor, on first use of the class. Each row
 * becomes a config object, indexed by name, grouped by type, and listed in file order. A list of
 * distinct types is kept in first-seen order. The static getters return these live collections,
 * and instances expose each row's fields, including the max-value string parsed into numbers.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config.Achievement
{
    class CSAchievementCfg
    {
        private string m_sAchievementName; //成就名
        private string m_sAchievementType; //成就大类
        private string m_sMaxValue;
        private string m_sNormalSprite;//成就图标
        private int m_uShowOrder; //同一大类显示顺序
        private static Dictionary<string, CSAchievementCfg> m_dicAchieve = new Dictionary<string, CSAchievementCfg>(); //单个成就配置
        private static Dictionary<string, List<string>> m_dicSameTypeAchieve = new Dictionary<string, List<string>>(); //大类下的所属成就
        private static List<string> m_listAchievementName = new List<string>(); //所有成就名
        private static List<string> m_listAchievementType = new List<string>(); //所有成就大类

        /// <summary>
        /// Runs once before first use. A missing column or a non-numeric show order makes the load
        /// throw.
        /// </summary>
        static CSAchievementCfg()
        {
            Load("Achievement/AchievementCfg");
        }

        /// <summary>
        /// 从txt中按行读取属性到配置单元中 
        /// </summary>
        /// <param name="sFileName">文件名:filename不带后缀</param>
        public static void Load(string sFileName)
        {
            List<Dictionary<string, string>> lstPropertyDict = CSCfgLoad.LoadTxtData(sFileName);
            // Row 0 is skipped; data rows start at index 1.
            for (int i = 1; i < lstPropertyDict.Count; ++i)
            {
                CSAchievementCfg cfg = new CSAchievementCfg();
                cfg.m_sAchievementName = lstPropertyDict[i]["成就名"];
                cfg.m_sAchievementType = lstPropertyDict[i]["成就大类"];
                cfg.m_sMaxValue = lstPropertyDict[i]["可领取的最大限度值"];
                cfg.m_sNormalSprite = lstPropertyDict[i]["成就图标"];
                cfg.m_uShowOrder = int.Parse(lstPropertyDict[i]["同一大类显示顺序"]);

                // A repeated name is listed twice and added twice to its type group, while the
                // dictionary keeps only the last row.
                m_listAchievementName.Add(cfg.m_sAchievementName);
                m_dicAchieve[cfg.m_sAchievementName] = cfg;

                if (!m_dicSameTypeAchieve.ContainsKey(cfg.m_sAchievementType))
                {
                    m_dicSameTypeAchieve[cfg.m_sAchievementType] = new List<string>();
                }
                m_dicSameTypeAchieve[cfg.m_sAchievementType].Add(cfg.m_sAchievementName);

                bool bshotExit = false;
                // A linear scan keeps the type list distinct while preserving the order in which
                // types first appear.
                for (int index = 0; index < m_listAchievementType.Count; index++)
                {
                    if(m_listAchievementType[index]==cfg.m_sAchievementType)
                    {
                        bshotExit = true;
                        break;
                    }
                    
                }
                if(!bshotExit)
                {
                    m_listAchievementType.Add(cfg.m_sAchievementType);
                }
            }
        }

        public static CSAchievementCfg GetData(string sAchievementName)
        {
            // A missing name is logged and the indexer below then throws KeyNotFoundException;
            // GetSameTypeAchieve behaves the same way.
            if (!m_dicAchieve.ContainsKey(sAchievementName))
                Debug.LogError("AchievementCfg配置表中没有此成就:" + sAchievementName);
            return m_dicAchieve[sAchievementName];
        }

        public static List<string> GetAllAchievementName()
        {
            // Returns the shared static list itself, so changes a caller makes alter it for
            // everyone.
            return m_listAchievementName;
        }

        public static List<string> GetAllAchievemetType()
        {
            return m_listAchievementType;
        }

        public static List<string> GetSameTypeAchieve(string sType)
        {
            if (!m_dicSameTypeAchieve.ContainsKey(sType))
                Debug.LogError("AchievementCfg配置表中没有此大类:" + sType);
            return m_dicSameTypeAchieve[sType];
        }

        public string f_sAchievementType
        {
            get { return m_sAchievementType; }
        }

        /// <summary>
        /// Drops the first and last characters, splits on commas and skips empty pieces. For
        /// example, [10,50,100] gives 10, 50, 100 and [] gives an empty list. A value shorter than
        /// two characters makes Substring throw.
        /// </summary>
        public List<int> f_lstMaxValue
        {
            get 
            {
                string temp = m_sMaxValue.Substring(1, m_sMaxValue.Length - 2);
                string[] ltemp = temp.Split(',');
                List<int> lRet = new List<int>();
                for(int i = 0;i < ltemp.Length;++i)
                {
                    if(ltemp[i] != "")
                    {
                        lRet.Add(int.Parse(ltemp[i]));
                    }
                }
                return lRet;
            }
        }

        public string f_sNormalSprite
        {
            get { return m_sNormalSprite; }
        }

        public int f_uShowOrder
        {
            get { return m_uShowOrder; }
        }

        public string f_sName
        {
            get { return m_sAchievementName; }
        }

    }
}
