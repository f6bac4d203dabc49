/*
 * Loads the cumulative-login reward table once, in the static constructor, grouping rows by index
 * string so one index can hold several items. GetAward maps each item name to its amount and
 * GetAwardByType maps it to its type. Both read the group returned by GetData.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config.AddupLogin
{
    class CSAddupLoginAwardCfg
    {
        /// <summary>
        /// Kept as the raw string, so lookups must pass exactly the text in the table.
        /// </summary>
        private string m_sIndex; //索引
        private string m_sRewardItemName; //奖励物品名
        private int m_uRewardItemNum; //该物品的奖励数量
        private string m_sRewardItemType;    

        
        private static Dictionary<string, List<CSAddupLoginAwardCfg>> m_dicReward = 
            new Dictionary<string, List<CSAddupLoginAwardCfg>>(); //累计登录每日奖励配置

        static CSAddupLoginAwardCfg()
        {
            Load("Activities/AddupLogin/AddupLoginAwardCfg");
        }

        /// <summary>
        /// 从txt中按行读取属性到配置单元中 
        /// </summary>
        /// <param name="sFileName">文件名:filename不带后缀</param>
        public static void Load(string sFileName)
        {
            List<Dictionary<string, string>> lstPropertyDict = CSCfgLoad.LoadTxtData(sFileName);
            // Row 0 is skipped. A non-numeric amount makes int.Parse throw and stops the load.
            for (int i = 1; i < lstPropertyDict.Count; ++i)
            {
                CSAddupLoginAwardCfg cfg = new CSAddupLoginAwardCfg();
                cfg.m_sIndex = lstPropertyDict[i]["索引"];
                cfg.m_sRewardItemName = lstPropertyDict[i]["物品名"];
                cfg.m_uRewardItemNum = int.Parse(lstPropertyDict[i]["物品数量"]);
                cfg.m_sRewardItemType = lstPropertyDict[i]["物品类型"];
                if (!m_dicReward.ContainsKey(cfg.m_sIndex))
                {
                    m_dicReward[cfg.m_sIndex] = new List<CSAddupLoginAwardCfg>();
                }
                //每个索引可以有多个奖励
                m_dicReward[cfg.m_sIndex].Add(cfg);
            }
        }

        public static List<CSAddupLoginAwardCfg> GetData(string sIndex)
        {
            // A missing index is logged and the indexer then throws KeyNotFoundException, which
            // also ends both award getters.
            if (!m_dicReward.ContainsKey(sIndex))
                Debug.LogError("AddupLoginAwardCfg配置表中没有索引:" + sIndex);
            return m_dicReward[sIndex];
        }

        /// <summary>
        /// A repeated item name under one index keeps only its last amount.
        /// </summary>
        public static Dictionary<string, int> GetAward(string sIndex)
        {
            Dictionary<string, int> dictRet = new Dictionary<string, int>();
            List<CSAddupLoginAwardCfg> lstCfg = GetData(sIndex);
            for (int i = 0; i < lstCfg.Count; ++i)
            {
                dictRet[lstCfg[i].m_sRewardItemName] = lstCfg[i].m_uRewardItemNum;
            }
            return dictRet;
        }

        /// <summary>
        /// 获取物品类型
        /// </summary>
        /// <param name="sIndex">索引</param>
        /// <returns>物品名对应的物品类型</returns>
        public static Dictionary<string, string> GetAwardByType(string sIndex)
        {
            // Uses the same item-name keys as GetAward, so the two maps can be read together; a
            // repeated name keeps its last type.
            Dictionary<string, string> dictRet = new Dictionary<string, string>();
            List<CSAddupLoginAwardCfg> lstCfg = GetData(sIndex);
            for (int i = 0; i < lstCfg.Count; ++i)
            {
                dictRet[lstCfg[i].m_sRewardItemName] = lstCfg[i].m_sRewardItemType;
            }
            return dictRet;
        }


        public string f_sRewardItemName
        {
            get { return m_sRewardItemName; }
        }

        public int f_uRewardItemNum
        {
            get { return m_uRewardItemNum; }
        }

        public string f_sRewardItemType
        {
            get { return m_sRewardItemType; }
        }

    }
}
