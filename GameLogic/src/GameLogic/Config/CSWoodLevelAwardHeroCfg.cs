/*
 * Maps each wood level to one hero name and star count, loaded from the activity table the first
 * time the type is used. Load turns each data row into an instance indexed by level, and GetData
 * returns that instance, or null when the level is missing.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    /// <summary>
    /// 木头等级配置
    /// </summary>
    class CSWoodLevelAwardHeroCfg
    {
        /// <summary>
        /// 木头伐木等级
        /// </summary>
        private int m_uWoodlevel;
        /// <summary>
        /// 英雄名名称
        /// </summary>
        private string m_sHeroName;
        /// <summary>
        /// 星级
        /// </summary>
        private int m_uHeroStar;

        /* 静态成员与方法 */
        // 文件数据字典 引索:木头等级
        static private Dictionary<int, CSWoodLevelAwardHeroCfg> ms_dictWoodLevelHero;

        // 静态构造初始化
        static CSWoodLevelAwardHeroCfg()
        {
            ms_dictWoodLevelHero = new Dictionary<int, CSWoodLevelAwardHeroCfg>();

            // 文本数据载入
            Load("Activities/WoodLevelAwardHeroCfg");
        }

        // 导入数据文件
        private static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Index 0 of the loaded records is skipped; only the records after it become entries.
            for (int i = 1; i < records.Count; ++i)
            {
                // 一行数据
                Dictionary<string, string> oneRecord = records[i];
                CSWoodLevelAwardHeroCfg info = new CSWoodLevelAwardHeroCfg();
                // The level is both a field and the dictionary key. Two rows with the same level
                // leave only the later one, so one level never maps to several heroes.
                info.m_uWoodlevel = int.Parse(oneRecord["木头等级"]);
                info.m_sHeroName = oneRecord["英雄名"];
                info.m_uHeroStar = int.Parse(oneRecord["星级"]);
                ms_dictWoodLevelHero[info.m_uWoodlevel] = info;
            }
        }

        /// <summary>
        /// 获得木头等级对应英雄信息
        /// </summary>
        public static CSWoodLevelAwardHeroCfg GetData(int uWoodLevel)
        {
            // Returns null without logging anything, so the caller decides how to handle a missing
            // level.
            if (!ms_dictWoodLevelHero.ContainsKey(uWoodLevel))
            {
                return null;
            }
            return ms_dictWoodLevelHero[uWoodLevel];
        }

        /// <summary>
        /// 木头伐木等级
        /// </summary>
        public int f_uWoodlevel
        {
            get { return m_uWoodlevel; }
        }

        /// <summary>
        /// 英雄名名称
        /// </summary>
        public string f_sHeroName
        {
            get { return m_sHeroName; }
        }

        /// <summary>
        /// 星级
        /// </summary>
        public int f_uHeroStar
        {
            get { return m_uHeroStar; }
        }
    }
}
