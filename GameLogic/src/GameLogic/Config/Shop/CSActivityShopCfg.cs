/*
 * Loads the activity shop table on first use into a dictionary keyed by each row's index, which
 * GetData looks up. f_uCount counts the rows read, while GetItemCount counts distinct indices; the
 * two differ only when an index repeats. Each row holds an item, its count and type, a hero name
 * and the activity points it costs.
 */
using System;
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config.Shop
{
    class CSActivityShopCfg
    {
        private int m_uIndex;
        private string m_sItemName;
        private int m_uItemCount;
        private int m_uItemType;
        private int m_uConsumeIntegral;
        private string m_sHeroName;



        /// <summary>
        /// Static field initializers run before the static constructor body, so ms_dic already
        /// exists when Load fills it.
        /// </summary>
        static private int ms_uCount = 0;
        static private Dictionary<int, CSActivityShopCfg> ms_dic = new Dictionary<int, CSActivityShopCfg>();

        public static int f_uCount
        {
            get
            {
                return ms_uCount;
            }
        }

        static CSActivityShopCfg()
        {
            Load("Shop/ActivityShopCfg");
        }

        private static void Load(string sFileName)
        {
            // Reset so the count reflects only this load.
            ms_uCount = 0;
            List<Dictionary<string, string>> szDebugInfos = CSCfgLoad.LoadTxtData(sFileName);
            for (int i = 1; i < szDebugInfos.Count; i++)
            {
                CSActivityShopCfg cfg = new CSActivityShopCfg();
                // Int32.Parse throws on an empty or non-numeric cell, which aborts the static
                // constructor and leaves the type unusable.
                cfg.m_uIndex = Int32.Parse(szDebugInfos[i]["索引"]);
                cfg.m_sItemName = szDebugInfos[i]["物品名"];
                cfg.m_uItemCount = Int32.Parse(szDebugInfos[i]["物品数量"]);
                cfg.m_uItemType = Int32.Parse(szDebugInfos[i]["物品类型"]);
                cfg.m_uConsumeIntegral = Int32.Parse(szDebugInfos[i]["消耗玩法积分"]);
                cfg.m_sHeroName = szDebugInfos[i]["忍者名"];

                // Counts every row, even one whose index replaces an earlier entry: indices 1, 2,
                // 2 give a count of 3 but a dictionary of 2.
                ms_uCount++;
                ms_dic[cfg.m_uIndex] = cfg;
            }
        }

        public static CSActivityShopCfg GetData(int uIndex)
        {
            if (!ms_dic.ContainsKey(uIndex))
            {
                Debug.LogError("在配置表Shop/ActivityShopCfg中不存在索引:" + uIndex + ",请添加配置");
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

        public string f_sHeroName
        {
            get
            {
                return m_sHeroName;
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
