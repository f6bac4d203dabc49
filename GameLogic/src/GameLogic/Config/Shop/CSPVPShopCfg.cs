/*
 * Loads the PVP shop table on first use into a dictionary keyed by row index. GetData looks up one
 * item, and GetItemCount gives the number of distinct indices. Each row holds an item, its count
 * and type, and the PVP points it costs.
 */
using System;
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config.Shop
{
    class CSPVPShopCfg
    {
        private int m_uIndex;
        private string m_sItemName;
        private int m_uItemCount;
        private int m_uItemType;
        private int m_uConsumeIntegral;

        /// <summary>
        /// Initialized before the static constructor runs, so Load can fill it directly.
        /// </summary>
        static private Dictionary<int, CSPVPShopCfg> ms_dic = new Dictionary<int, CSPVPShopCfg>();

        static CSPVPShopCfg()
        {
            Load("Shop/PVPShopCfg");
        }

        private static void Load(string sFileName)
        {
            List<Dictionary<string, string>> szDebugInfos = CSCfgLoad.LoadTxtData(sFileName);
            // Row 0 is skipped; a non-numeric cell makes Int32.Parse throw and aborts the load.
            for (int i = 1; i < szDebugInfos.Count; i++)
            {
                CSPVPShopCfg cfg = new CSPVPShopCfg();
                cfg.m_uIndex = Int32.Parse(szDebugInfos[i]["索引"]);
                cfg.m_sItemName = szDebugInfos[i]["物品名"];
                cfg.m_uItemCount = Int32.Parse(szDebugInfos[i]["物品数量"]);
                cfg.m_uItemType = Int32.Parse(szDebugInfos[i]["物品类型"]);
                cfg.m_uConsumeIntegral = Int32.Parse(szDebugInfos[i]["消耗PVP积分"]);

                // A repeated index overwrites the earlier row, so GetItemCount can be lower than
                // the number of data rows.
                ms_dic[cfg.m_uIndex] = cfg;
            }
        }

        public static CSPVPShopCfg GetData(int uIndex)
        {
            if (!ms_dic.ContainsKey(uIndex))
            {
                Debug.LogError("在配置表Shop/PVPShop中不存在索引:" + uIndex + ",请添加配置");
            }
            // A missing index is logged and then throws KeyNotFoundException.
            return ms_dic[uIndex];
        }

        public static int GetItemCount()
        {
            return ms_dic.Count;
        }

        public string f_sItemName
        {
            get
            {
                return m_sItemName;
            }
        }

        //物品数量
        public int f_uItemCount
        {
            get
            {
                return m_uItemCount;
            }
        }

        //物品类型
        public int f_uItemType
        {
            get
            {
                return m_uItemType;
            }
        }

        public int f_uConsumeIntegral
        {
            get
            {
                return m_uConsumeIntegral;
            }
        }
    }
}
