/*
 * Holds the reward table for the woodcutting activity, keyed by a completion-progress value; each
 * row gives a reward string plus star, stage and level numbers. The static constructor creates the
 * dictionary and loads the file the first time the type is touched, and GetData serves lookups
 * afterwards. A progress value with no exact row returns null; no nearest row is chosen.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    /// <summary>
    /// 伐木奖励配置
    /// </summary>
    class CSWoodAwardCfg
    {
        /// <summary>
        /// 伐木完成度
        /// </summary>
        private int m_uWoodProgress;
        /// <summary>
        /// 奖励
        /// </summary>
        private string m_sAward;
        /// <summary>
        /// 星级
        /// </summary>
        private int m_uStarLevel;
        /// <summary>
        /// 阶
        /// </summary>
        private int m_uHeroStage;
        /// <summary>
        /// 等级
        /// </summary>
        private int m_uHeroLevel;

        /* 静态成员与方法 */
        // 文件数据字典 引索:伐木完成度
        static private Dictionary<int, CSWoodAwardCfg> ms_dictActiviesPanelInfo;

        // 静态构造初始化
        static CSWoodAwardCfg()
        {
            ms_dictActiviesPanelInfo = new Dictionary<int, CSWoodAwardCfg>();

            // 文本数据载入
            Load("Activities/WoodAwardCfg");
        }

        // 导入数据文件
        private static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Starts at index 1, skipping the loader's first record; a progress value that appears
            // twice keeps the later row.
            for (int i = 1; i < records.Count; ++i)
            {
                // 一行数据
                Dictionary<string, string> oneRecord = records[i];
                CSWoodAwardCfg info = new CSWoodAwardCfg();
                // int.Parse throws on an empty or non-numeric cell. That aborts the static
                // constructor and leaves the type unusable for the rest of the run.
                info.m_uWoodProgress = int.Parse(oneRecord["伐木完成度"]);
                info.m_sAward = oneRecord["奖励"];
                info.m_uStarLevel = int.Parse(oneRecord["星级"]);
                info.m_uHeroStage = int.Parse(oneRecord["阶"]);
                info.m_uHeroLevel = int.Parse(oneRecord["等级"]);
                ms_dictActiviesPanelInfo[info.m_uWoodProgress] = info;
            }
        }

        /// <summary>
        /// 获得伐木奖励信息
        /// </summary>
        public static CSWoodAwardCfg GetData(int sType)
        {
            // Only exact keys match: with rows for 10 and 20, a request for 15 returns null, so
            // callers must check the result before reading its properties.
            if (!ms_dictActiviesPanelInfo.ContainsKey(sType))
            {
                return null;
            }
            return ms_dictActiviesPanelInfo[sType];
        }

        /// <summary>
        /// 伐木完成度
        /// </summary>
        public int f_uWoodProgress
        {
            get { return m_uWoodProgress; }
        }

        /// <summary>
        /// 奖励
        /// </summary>
        public string f_sAward
        {
            get { return m_sAward; }
        }
        /// <summary>
        /// 星级
        /// </summary>
        public int f_uStarLevel
        {
            get { return m_uStarLevel; }
        }

        /// <summary>
        /// 阶
        /// </summary>
        public int f_uHeroStage
        {
            get { return m_uHeroStage; }
        }

        /// <summary>
        /// 等级
        /// </summary>
        public int f_uHeroLevel
        {
            get { return m_uHeroLevel; }
        }
    }
}
