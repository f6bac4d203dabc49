/*
 * Loads the recharge reward table on first use and groups its rows by reward type, each group a
 * list in file order. The one-argument GetData returns a whole group. The two-argument overload
 * searches a group for one item name. GetAward turns a group into a new name-to-count dictionary.
 * A missing type is logged and then surfaces as KeyNotFoundException from the dictionary indexer.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config.Recharge
{
    class CSRechargeRewardsCfg
    {
        private string m_sRewardType;
        private string m_sRewardItemName;
        private int m_uRewardItemNum;
        private string m_sRewardItemType;
        private int m_uStarLevel;

        private static Dictionary<string, List<CSRechargeRewardsCfg>> m_dicReward;
        private static Dictionary<string, int> m_dicAllReward;

        static CSRechargeRewardsCfg()
        {
            m_dicReward = new Dictionary<string, List<CSRechargeRewardsCfg>>();
            m_dicAllReward = new Dictionary<string, int>();
            Load("Recharge/RechargeRewardsCfg");
        }

        /// <summary>
        /// This method is public and never clears m_dicReward, so each further call appends the
        /// file's rows again to the existing lists.
        /// </summary>
        public static void Load(string sFileName)
        {
            List<Dictionary<string, string>> szDebugInfos = CSCfgLoad.LoadTxtData(sFileName);
            // Row 0 is skipped, as in the other tables loaded through CSCfgLoad.
            for (int i = 1; i < szDebugInfos.Count; i++)
            {
                CSRechargeRewardsCfg cfg = new CSRechargeRewardsCfg();
                cfg.m_sRewardType = szDebugInfos[i]["奖励类型"];
                cfg.m_sRewardItemName = szDebugInfos[i]["物品名"];
                cfg.m_uRewardItemNum = int.Parse(szDebugInfos[i]["物品数量"]);
                cfg.m_sRewardItemType = szDebugInfos[i]["物品类型"];
                cfg.m_uStarLevel = int.Parse(szDebugInfos[i]["星级"]);
                // Creates the group on the first row of a new type; later rows of that type join
                // it in file order, even when they are not adjacent.
                if (!m_dicReward.ContainsKey(cfg.m_sRewardType))
                {
                    m_dicReward[cfg.m_sRewardType] = new List<CSRechargeRewardsCfg>();
                }
                m_dicReward[cfg.m_sRewardType].Add(cfg);
            }
        }
		
		public static List<CSRechargeRewardsCfg> GetData(string sRewardType) 
		{ 
			if(!m_dicReward.ContainsKey(sRewardType)) 
			{ 
				Debug.LogError("RechargeRewardsCfg配置表中没有索引:"+sRewardType); 
			} 
			// Returns the stored list itself, not a copy.
			return m_dicReward[sRewardType]; 
		}

        public static CSRechargeRewardsCfg GetData(string sRewardType, string sItemName)
        {
            // This check only adds a log line; the GetData call below logs again and throws for a
            // missing type.
            if (!m_dicReward.ContainsKey(sRewardType))
            {
                Debug.LogError("RechargeRewardsCfg配置表中没有索引:" + sRewardType);
            }

            CSRechargeRewardsCfg cfg = null;
            List<CSRechargeRewardsCfg> lstData = GetData(sRewardType);
            // There is no break, so when a name appears twice in one group, the last matching row
            // is kept.
            for (int i = 0; i < lstData.Count;i++ )
            {
                if (lstData[i].f_sRewardItemName == sItemName)
                {
                    cfg = lstData[i];
                }
            }
            if (cfg == null)
            {
                Debug.LogError("RechargeRewardsCfg配置表中索引为:" + sRewardType + "的没有配置物品:" + sItemName);
            }
            // Null when the type exists but holds no row with this name, so callers must check the
            // result.
            return cfg;
        }

        public static Dictionary<string, int> GetAward(string sRewardType)
        {
            // A fresh dictionary is built on each call, so callers may change it without touching
            // the loaded data.
            Dictionary<string, int> dicReceiveItem = new Dictionary<string, int>();
            List<CSRechargeRewardsCfg> lstData = GetData(sRewardType);
            for (int i = 0; i < lstData.Count; i++)
            {
                // Duplicate names overwrite rather than add: rows A×10 then A×5 give A=5, not 15.
                dicReceiveItem[lstData[i].f_sRewardItemName] = lstData[i].f_uRewardItemNum;
            }

            return dicReceiveItem;
        }

        public string f_sRewardItemName
        {
            get
            {
                return m_sRewardItemName;
            }
        }

        public int f_uRewardItemNum
        {
            get
            {
                return m_uRewardItemNum;
            }
        }

        public string f_sRewardItemType
        {
            get
            {
                return m_sRewardItemType;
            }
        }

        public int f_uStarLevel
        {
            get
            {
                return m_uStarLevel;
            }
        }





    }
}
