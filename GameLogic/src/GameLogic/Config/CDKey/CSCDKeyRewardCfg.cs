/*
 * Loads the CDKey reward table once, on first use, and groups its rows by CDKey type so that one
 * type can grant several reward items. GetData returns the row list for a type, and GetAward
 * flattens that list into a map from item name to quantity.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

using GameEngine.Loader;

/// <summary>
/// 每一分：CDKey奖励配置
/// </summary>
namespace GameLogic.Config.CDKey
{
    internal class CSCDKeyRewardCfg
    {
        private int m_uCDKeyType;                   // CDKey大类
        private string m_sRewardItemName;           // 奖励物品名
        private int m_uRewardItemType;              // 奖励物品类型
        private int m_uRewardItemNum;               // 奖励物品数量
        /// <summary>
        /// Maps a CDKey type to its reward rows; only Load fills it.
        /// </summary>
        private static Dictionary<int, List<CSCDKeyRewardCfg>> m_dicReward = new Dictionary<int, List<CSCDKeyRewardCfg>>();
        static CSCDKeyRewardCfg()
        {
            Load("CDKey/CDKeyRewardCfg");
        }

        public static void Load(string sFileName)
        {
            List<Dictionary<string, string>> sContent = CSCfgLoad.LoadTxtData(sFileName);

            for (int i = 1; i < sContent.Count; ++i)
            {
                CSCDKeyRewardCfg cCfg = new CSCDKeyRewardCfg();

                // All three integer columns use Int32.Parse, so a blank cell throws
                // FormatException inside the static constructor, which surfaces as
                // TypeInitializationException.
                cCfg.m_uCDKeyType = Int32.Parse(sContent[i]["CDKey大类"]);
                cCfg.m_sRewardItemName = sContent[i]["奖励物品名"];
                cCfg.m_uRewardItemType = Int32.Parse(sContent[i]["奖励物品类型"]);
                cCfg.m_uRewardItemNum = Int32.Parse(sContent[i]["奖励物品数量"]);

                // Rows with the same type are appended to one list in file order.
                if (!m_dicReward.ContainsKey(cCfg.m_uCDKeyType))
                {
                    m_dicReward[cCfg.m_uCDKeyType] = new List<CSCDKeyRewardCfg>();
                }

                m_dicReward[cCfg.m_uCDKeyType].Add(cCfg);
            }
        }

        public static List<CSCDKeyRewardCfg> GetData(int uType)
        {
            // A missing type is only logged; the indexer below then throws KeyNotFoundException.
            if (!m_dicReward.ContainsKey(uType))
            {
                Debug.LogError("CDKeyRewardCfg配置表中没有此大类[:" + uType + "]");
            }

            return m_dicReward[uType];
        }

        public static Dictionary<string, int> GetAward(int uType)
        {
            Dictionary<string, int> dictTemp = new Dictionary<string, int>();
            List<CSCDKeyRewardCfg> lstTemp = GetData(uType);
            for (int i = 0; i < lstTemp.Count; i++)
            {
                // Keys are item names, so two rows of one type that name the same item keep only
                // the later quantity: rows (X,2) then (X,5) give X=5, not 7.
                dictTemp[lstTemp[i].f_sRewardItemName] = lstTemp[i].f_uRewardItemNum;
            }
            return dictTemp;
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
    }
}
