/*
 * Loads the power purchase table once into a static dictionary keyed by purchase count. Each row
 * gives the diamond cost and the power received. GetData returns the row for an exact count, or
 * logs and returns null.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 第几次兑换体力所需钻石和得到的体力
    /// </summary>
    public class CSUserBuyPowerCfg
    {
        private int m_uKey;
        private int m_uTicket;
        private int m_uPower;

        private static Dictionary<int, CSUserBuyPowerCfg> m_dictTextData = new Dictionary<int, CSUserBuyPowerCfg>();

        static CSUserBuyPowerCfg()
        {
            Load("user/UserBuyPowerCfg");
        }

        /// <summary>
        /// Each row parses three integers. A non-integer cell throws and halts the load at that
        /// row, keeping the rows already added.
        /// </summary>
        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSUserBuyPowerCfg info = new CSUserBuyPowerCfg();
                info.m_uKey = int.Parse(oneRecord["次数"]);
                info.m_uTicket = int.Parse(oneRecord["钻石"]);
                info.m_uPower = int.Parse(oneRecord["体力"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uKey] = info;
            }
        }

        public int f_uTicket
        {
            get { return m_uTicket; }
        }

        public int f_uPower
        {
            get { return m_uPower; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSUserBuyPowerCfg GetData(int key)
        {
            // Counts past the last row are not clamped: with rows for 1 to 5, GetData(6) logs and
            // returns null.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("user/UserBuyPowerCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
