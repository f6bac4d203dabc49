/*
 * Keeps the stamina purchase table in a static dictionary keyed by the integer 次数 cell, filled
 * from the static constructor so it is ready on first access. Each row holds the diamond cost and
 * the stamina granted as integers. GetData returns the row, or logs and returns null.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 第几次兑换耐力所需钻石和得到的耐力
    /// </summary>
    public class CSUserBuyStaminaCfg
    {
        private int m_uKey;
        private int m_uTicket;
        private int m_uStamina;

        private static Dictionary<int, CSUserBuyStaminaCfg> m_dictTextData = new Dictionary<int, CSUserBuyStaminaCfg>();

        static CSUserBuyStaminaCfg()
        {
            Load("user/UserBuyStaminaCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSUserBuyStaminaCfg info = new CSUserBuyStaminaCfg();
                info.m_uKey = int.Parse(oneRecord["次数"]);
                info.m_uTicket = int.Parse(oneRecord["钻石"]);
                // int.Parse accepts a leading sign, so a negative 耐力 loads without complaint.
                info.m_uStamina = int.Parse(oneRecord["耐力"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uKey] = info;
            }
        }

        public int f_uTicket
        {
            get { return m_uTicket; }
        }

        public int f_uStamina
        {
            get { return m_uStamina; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSUserBuyStaminaCfg GetData(int key)
        {
            // The log names the table path and the key, but the caller still receives null and
            // must handle it.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("user/UserBuyStaminaCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
