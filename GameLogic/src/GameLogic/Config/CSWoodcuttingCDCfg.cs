/*
 * Loads a cooldown value and an item cost for each woodcutting attempt count, and serves them
 * through GetData keyed by that count. The static constructor reads the data once. Nothing here
 * derives values for counts beyond the table, so a count with no row yields null.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    /// <summary>
    /// 伐木CD配置
    /// </summary>
    class CSWoodcuttingCDCfg
    {
        /// <summary>
        /// 伐木次数
        /// </summary>
        private int m_uWoodNum;
        /// <summary>
        /// CD时间
        /// </summary>
        private int m_uCD;
        /// <summary>
        /// 物品消耗
        /// </summary>
        private int m_uNeedItemNum;

        /* 静态成员与方法 */
        // 文件数据字典 引索:伐木次数
        static private Dictionary<int, CSWoodcuttingCDCfg> ms_dictActiviesPanelInfo;

        // 静态构造初始化
        static CSWoodcuttingCDCfg()
        {
            ms_dictActiviesPanelInfo = new Dictionary<int, CSWoodcuttingCDCfg>();

            // 文本数据载入
            Load("Activities/WoodcuttingCD");
        }

        // 导入数据文件
        private static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Starting at 1 skips the loader's first record.
            for (int i = 1; i < records.Count; ++i)
            {
                // 一行数据
                Dictionary<string, string> oneRecord = records[i];
                CSWoodcuttingCDCfg info = new CSWoodcuttingCDCfg();
                // All three cells go through int.Parse, so a blank or decimal cell throws during
                // type initialisation, and every later access to the class then fails.
                info.m_uWoodNum = int.Parse(oneRecord["伐木次数"]);
                info.m_uCD = int.Parse(oneRecord["CD时间"]);
                info.m_uNeedItemNum = int.Parse(oneRecord["物品消耗"]);
                ms_dictActiviesPanelInfo[info.m_uWoodNum] = info;
            }
        }

        /// <summary>
        /// 获得伐木部分信息
        /// </summary>
        public static CSWoodcuttingCDCfg GetData(int sType)
        {
            // The argument is looked up as an attempt count: with rows for 1 to 5, a call with 6
            // returns null.
            if (!ms_dictActiviesPanelInfo.ContainsKey(sType))
            {
                return null;
            }
            return ms_dictActiviesPanelInfo[sType];
        }

        /// <summary>
        /// 伐木次数
        /// </summary>
        public int f_uWoodNum
        {
            get { return m_uWoodNum; }
        }

        /// <summary>
        /// CD时间
        /// </summary>
        public int f_uCD
        {
            get { return m_uCD; }
        }

        /// <summary>
        /// 物品消耗
        /// </summary>
        public int f_uNeedItemNum
        {
            get { return m_uNeedItemNum; }
        }
    }
}
