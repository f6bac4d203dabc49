/*
 * Loads the recharge table once, when the class is first used, into two static collections: a
 * dictionary keyed by money amount for GetData lookups and a list that keeps every row in file
 * order for f_lstRecharge. Each instance is one read-only row whose fields are set only inside
 * Load. A parse failure in the static constructor leaves the type unusable for the rest of the
 * run, because a failed static constructor is not retried.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config.Recharge
{
    class CSRechargeCfg
    {

        private int m_uMoney;
        private int m_uBuyDiamondNum;
        private int m_uGiverDiamodNum;
        private string m_sMoneyIcon;
        private string m_sDisplayName;

        /// <summary>
        /// Keyed by money amount. A repeated amount overwrites the earlier row here, so f_uCount
        /// can be smaller than the list's count.
        /// </summary>
        private static Dictionary<int, CSRechargeCfg> m_dicRechargeInfo;

        private static List<CSRechargeCfg> m_lstRecharge;

        public static int f_uCount
        {
            get
            {
                return m_dicRechargeInfo.Count;
            }
        }

        static CSRechargeCfg()
        {
            m_dicRechargeInfo = new Dictionary<int,CSRechargeCfg>();
            m_lstRecharge = new List<CSRechargeCfg>();
            Load("Recharge/RechargeCfg");
        }

        private static void Load(string sFileName)
        {
            List<Dictionary<string, string>> szDebugInfos = CSCfgLoad.LoadTxtData(sFileName);
            // Starts at 1, so row 0 of the loaded data never becomes a record.
            for (int i = 1; i < szDebugInfos.Count;i++ )
            {
                CSRechargeCfg cfg = new CSRechargeCfg();
                // int.Parse throws on an empty or non-numeric cell, which aborts the whole load.
                cfg.m_uMoney = int.Parse(szDebugInfos[i]["人民币"]);
                cfg.m_uBuyDiamondNum = int.Parse(szDebugInfos[i]["购买钻石数量"]);
                cfg.m_uGiverDiamodNum = int.Parse(szDebugInfos[i]["赠送钻石数量"]);
                cfg.m_sMoneyIcon = szDebugInfos[i]["人民币面额图"];
                cfg.m_sDisplayName = szDebugInfos[i]["显示名"];
                m_dicRechargeInfo[cfg.m_uMoney] = cfg;

                m_lstRecharge.Add(cfg);
            }
        }

        public static CSRechargeCfg GetData(int uMoney)
        {
            if (!m_dicRechargeInfo.ContainsKey(uMoney))
            {
                Debug.LogError("RechargeRewardsCfg配置表中没有该面值:" + uMoney);
            }
            // The error log does not stop the lookup: a missing amount still throws
            // KeyNotFoundException from the indexer.
            return m_dicRechargeInfo[uMoney];
        }

        public int f_uMoney
        {
            get
            {
                return m_uMoney;
            }
        }

        public int f_uBuyDiamondNum
        {
            get
            {
                return m_uBuyDiamondNum;
            }
        }

        public int f_uGiverDiamodNum
        {
            get
            {
                return m_uGiverDiamodNum;
            }
        }

        public string f_sMoneyIcon
        {
            get
            {
                return m_sMoneyIcon;
            }
        }

        public string f_sDisplayName
        {
            get
            {
                return m_sDisplayName;
            }
        }

        /// <summary>
        /// Returns the shared list itself, so a caller that adds or removes rows changes it for
        /// every other caller.
        /// </summary>
        public static List<CSRechargeCfg> f_lstRecharge
        {
            get
            {
                return m_lstRecharge;
            }
        }
    }
}
