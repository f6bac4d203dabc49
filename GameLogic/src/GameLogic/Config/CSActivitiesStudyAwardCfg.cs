/*
 * Loads the study reward table once, on first use, into a two-level map from play name to layer
 * number to row, so each play can set one reward item per layer. GetData looks a row up by both
 * keys, and the row exposes the item name, icon, type, count and its layer.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;
using System;

/// <summary>
/// 玩法、模式奖励配置
/// </summary>
namespace GameLogic.Config
{
    internal class CSActivitiesStudyAwardCfg
    {
        private string m_sActivitiesName;
        private int m_uLayerNum;
        private string m_sProductionItemName;
        private string m_sProductionItemIcon;
        private int m_uProductionItemType;
        private int m_uProductionItemNum;
        private static Dictionary<string, Dictionary<int,CSActivitiesStudyAwardCfg>> m_dicReward = new Dictionary<string, Dictionary<int, CSActivitiesStudyAwardCfg>>();
        static CSActivitiesStudyAwardCfg()
        {
            Load("Activities/ActivitiesStudyAwardCfg");
        }

        public static void Load(string sFileName)
        {
            List<Dictionary<string, string>> sContent = CSCfgLoad.LoadTxtData(sFileName);

            for (int i = 1; i < sContent.Count; ++i)
            {
                CSActivitiesStudyAwardCfg cCfg = new CSActivitiesStudyAwardCfg();

                cCfg.m_sActivitiesName = sContent[i]["玩法名称"];
                // The layer and the two item numbers use Int32.Parse, so a blank cell throws
                // FormatException.
                cCfg.m_uLayerNum = Int32.Parse(sContent[i]["层数"]);
                cCfg.m_sProductionItemName = sContent[i]["物品产出"];
                cCfg.m_sProductionItemIcon = sContent[i]["物品图标"];
                cCfg.m_uProductionItemType = Int32.Parse(sContent[i]["物品类型"]);
                cCfg.m_uProductionItemNum = Int32.Parse(sContent[i]["物品数量"]);

                // The inner map is created on a play's first row; a second row with the same play
                // and layer replaces the first.
                if (!m_dicReward.ContainsKey(cCfg.m_sActivitiesName))
                { 
                    m_dicReward[cCfg.m_sActivitiesName] = new Dictionary<int, CSActivitiesStudyAwardCfg>();
                }
                m_dicReward[cCfg.m_sActivitiesName][cCfg.m_uLayerNum] = cCfg;
            }
        }

        public static CSActivitiesStudyAwardCfg GetData(string sActivitiesName, int uLayerNum)
        {
            // A missing play is only logged; the next check then indexes the outer map and throws
            // KeyNotFoundException, so the layer check is never reached.
            if (!m_dicReward.ContainsKey(sActivitiesName))
            {
                Debug.LogError("ActivitiesStudyAwardCfg配置表中没有此玩法:" + sActivitiesName);
            }

            // A missing layer is likewise only logged before the indexer below throws
            // KeyNotFoundException.
            if (!m_dicReward[sActivitiesName].ContainsKey(uLayerNum))
            {
                Debug.LogError("ActivitiesStudyAwardCfg配置表中此玩法[" + sActivitiesName + "]没有该层:" + uLayerNum);
            }

            return m_dicReward[sActivitiesName][uLayerNum];
        }

        #region f_
        public int f_uLayerNum
        {
            get
            {
                return m_uLayerNum;
            }
        }

        public string f_sProductionItemName
        {
            get
            {
                return m_sProductionItemName;
            }
        }

        public string f_sProductionItemIcon
        {
            get
            {
                return m_sProductionItemIcon;
            }
        }

        public int f_uProductionItemType
        {
            get
            {
                return m_uProductionItemType;
            }
        }

        public int f_uProductionItemNum
        {
            get
            {
                return m_uProductionItemNum;
            }
        }
        #endregion
    }
}
