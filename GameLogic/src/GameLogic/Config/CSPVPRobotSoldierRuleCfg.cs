/*
 * Loads the robot lineup table once, on first use, and spreads each row over three parallel maps
 * keyed by robot id: one for food points, one for gold points and one for scroll points. The hero
 * lists stay unsplit strings, and the three properties hand out the maps themselves.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 掠夺机器人的阵容：编号对应 食物、金币、卷轴 三种资源点的英雄列表（"/" 分隔）
    /// </summary>
    public class CSPVPRobotSoldierRuleCfg
    {
        /// <summary>
        /// These fields hold one row only while Load runs; no instance is kept.
        /// </summary>
        private int m_uRobotId;
        private string m_sFoodHero;
        private string m_sGoldHero;
        private string m_sScrollHero;

        /// <summary>
        /// The three maps always share the same keys, because Load writes all three for every row.
        /// </summary>
        private static Dictionary<int, string> ms_dictTextData1 = new Dictionary<int, string>();
        private static Dictionary<int, string> ms_dictTextData2 = new Dictionary<int, string>();
        private static Dictionary<int, string> ms_dictTextData3 = new Dictionary<int, string>();

        static CSPVPRobotSoldierRuleCfg()
        {
            Load("Fight/PVPRobotSoldierRuleCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSPVPRobotSoldierRuleCfg info = new CSPVPRobotSoldierRuleCfg();
                info.m_uRobotId = int.Parse(oneRecord["编号"]);
                info.m_sFoodHero = oneRecord["食物"];
                info.m_sGoldHero = oneRecord["金币"];
                info.m_sScrollHero = oneRecord["卷轴"];

                // A repeated robot id overwrites its earlier entry in all three maps at once.
                ms_dictTextData1[info.m_uRobotId] = info.m_sFoodHero;
                ms_dictTextData2[info.m_uRobotId] = info.m_sGoldHero;
                ms_dictTextData3[info.m_uRobotId] = info.m_sScrollHero;
            }
        }

        /// <summary>
        /// Robot id to its heroes at a food point.
        /// </summary>
        public static Dictionary<int, string> DictTextData1
        {
            // Callers get the live map, so changes affect every later reader.
            get { return ms_dictTextData1; }
        }

        /// <summary>
        /// Robot id to its heroes at a gold point.
        /// </summary>
        public static Dictionary<int, string> DictTextData2
        {
            get { return ms_dictTextData2; }
        }

        /// <summary>
        /// Robot id to its heroes at a scroll point.
        /// </summary>
        public static Dictionary<int, string> DictTextData3
        {
            get { return ms_dictTextData3; }
        }
    }
}
