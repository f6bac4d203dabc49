/*
 * Loads the growth-fund reward tiers, each an index with a required player level and a diamond
 * reward, into a dictionary keyed by index. Load also counts the rows it parses in a static
 * counter exposed through each instance's f_uCount, while GetItemCount reports the number of
 * distinct keys. The two agree only when every index in the file is unique.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config.Recharge
{
    /// <summary>
    /// 奖励索引配置（#S-1029禁止改动，需求仅更改配置表orjson数据）
    /// </summary>
    class CSGrowupFundCfg
    {
        /// <summary>
		/// 索引
		/// </summary>
        private int m_uIndex;

		/// <summary>
		/// 等级
		/// </summary>
		private int m_uLevel;
		/// <summary>
		/// 奖励钻石
		/// </summary>
        private int m_uDiamondNum;
        /// <summary>
        /// 配置表中当前共几种档次，本成员为了兼容数量变化而设置
        /// </summary>
        private static int m_uCount;

        // 静态文件数据字典
        static private Dictionary<int, CSGrowupFundCfg> m_dicGrowup;

        // 静态构造初始化
        static CSGrowupFundCfg()
        {
            m_dicGrowup = new Dictionary<int, CSGrowupFundCfg>();
            Load("Recharge/GrowupFundCfg");
        }

        // 导入数据文件
        private static void Load(string sFileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(sFileName);
            for (int i = 1; i<records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSGrowupFundCfg info = new CSGrowupFundCfg();

                info.m_uIndex = int.Parse(oneRecord["索引"]);
                info.m_uLevel = int.Parse(oneRecord["玩家等级"]);
                info.m_uDiamondNum = int.Parse(oneRecord["奖励钻石"]);
                m_dicGrowup[info.m_uIndex] = info;
                // Counts parsed rows, not distinct indexes: rows with indexes 1, 2, 2 give 3 here
                // but 2 from GetItemCount.
                ++m_uCount;
            }
        }
	
        /// <summary>
        /// 外部访问接口
        /// </summary>
        public static CSGrowupFundCfg GetData(int uIndex)
        {
            // An unknown index logs the missing index and yields null.
            if (!m_dicGrowup.ContainsKey(uIndex))
            {
                Debug.LogError("GrowupFundCfg配置表中没有索引:"+uIndex);
                return null;
            }
            return m_dicGrowup[uIndex];
        }

        /// <summary>
        /// 获取档数
        /// </summary>
        public static int GetItemCount()
        {
            // This is a count of keys, not a range: a caller should not assume the indexes run
            // from 0 to Count-1, since only indexes present in the file exist.
            return m_dicGrowup.Count;
        }

        public int f_uLevel
        {
            get { return m_uLevel; }
        }
        public int f_uDiamondNum
        {
            get { return m_uDiamondNum; }
        }
        public int f_uCount
        {
            get { return m_uCount; }
        }
    }
}
