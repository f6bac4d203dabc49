/*
 * Maps the purchase count in the 次数 column to the diamond price in 钻石. The static constructor
 * loads the table once into a static dictionary, and GetData serves it.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 第几次兑换金币所需钻石
    /// </summary>
    public class CSUserBuyGoldCfg
    {
        private int m_uKey;
        private int m_uTicket;

        private static Dictionary<int, CSUserBuyGoldCfg> m_dictTextData = new Dictionary<int, CSUserBuyGoldCfg>();

        static CSUserBuyGoldCfg()
        {
            Load("user/UserBuyGoldCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSUserBuyGoldCfg info = new CSUserBuyGoldCfg();
                info.m_uKey = int.Parse(oneRecord["次数"]);
                // Both cells use int.Parse, so a price such as 10.5 throws instead of being
                // rounded.
                info.m_uTicket = int.Parse(oneRecord["钻石"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uKey] = info;
            }
        }

        public int f_uTicket
        {
            get { return m_uTicket; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSUserBuyGoldCfg GetData(int key)
        {
            // The n-th purchase is looked up as n exactly, with no fallback to the highest defined
            // count: a gap in the counts logs an error and gives null.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("user/UserBuyGoldCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
