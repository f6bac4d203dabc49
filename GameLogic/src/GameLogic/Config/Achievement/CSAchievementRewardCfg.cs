/*
 * Loads achievement rewards once, in the static constructor, grouping every row under its
 * achievement name so one achievement can carry several rewards. GetData returns the group in file
 * order, and GetAward collapses it into item name to amount.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config.Achievement
{
    class CSAchievementRewardCfg
    {
        private string m_sAchievementName; //成就名
        private string m_sRewardItemName; //奖励物品名
        private int m_uRewardItemType;    //奖励物品类型

        private int m_uRewardItemNum; //该物品的奖励数量
        private static Dictionary<string, List<CSAchievementRewardCfg>> m_dicReward = 
            new Dictionary<string, List<CSAchievementRewardCfg>>(); //成就奖励配置

        static CSAchievementRewardCfg()
        {
            Load("Achievement/AchievementRewardCfg");
        }

        /// <summary>
        /// 从txt中按行读取属性到配置单元中 
        /// </summary>
        /// <param name="sFileName">文件名:filename不带后缀</param>
        public static void Load(string sFileName)
        {
            List<Dictionary<string, string>> lstPropertyDict = CSCfgLoad.LoadTxtData(sFileName);
            // Row 0 is skipped. A missing column or a non-numeric type or amount makes the load
            // throw.
            for (int i = 1; i < lstPropertyDict.Count; ++i)
            {
                CSAchievementRewardCfg cfg = new CSAchievementRewardCfg();
                cfg.m_sAchievementName = lstPropertyDict[i]["成就名"];
                cfg.m_sRewardItemName = lstPropertyDict[i]["奖励物品名"];
                cfg.m_uRewardItemType = int.Parse(lstPropertyDict[i]["奖励物品类型"]);
                cfg.m_uRewardItemNum = int.Parse(lstPropertyDict[i]["奖励物品数量"]);

                if (!m_dicReward.ContainsKey(cfg.m_sAchievementName))
                {
                    m_dicReward[cfg.m_sAchievementName] = new List<CSAchievementRewardCfg>();
                }
                //每个成就可以有多个奖励
                m_dicReward[cfg.m_sAchievementName].Add(cfg);
            }
        }

        public static List<CSAchievementRewardCfg> GetData(string sAchievementName)
        {
            // A missing name is logged and the indexer below then throws KeyNotFoundException,
            // which also ends GetAward.
            if (!m_dicReward.ContainsKey(sAchievementName))
                Debug.LogError("AchievementRewardCfg配置表中没有此成就:" + sAchievementName);
            return m_dicReward[sAchievementName];
        }

        /// <summary>
        /// If two rows name the same item, the later amount replaces the earlier one: rows
        /// (coin,100) and (coin,50) give coin 50, not 150.
        /// </summary>
        public static Dictionary<string, int> GetAward(string sAchievementName)
        {
            Dictionary<string, int> dictRet = new Dictionary<string,int>() ;
            List<CSAchievementRewardCfg> lstCfg =  GetData(sAchievementName);
            for(int i = 0;i < lstCfg.Count;++i)
            {
                dictRet[lstCfg[i].m_sRewardItemName] = lstCfg[i].m_uRewardItemNum;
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
    }
}
