/*
 * Loads the VIP level table on first use. It stores the diamonds needed for each level and tracks
 * the highest level seen in f_uMaxVIPLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config.Recharge
{
    class CSVIPLevelCfg
    {
        private int m_uVIPLevel;
        private int m_uNeedDiamond;

        private static int m_uMaxVIPLevel;
        private static Dictionary<int, CSVIPLevelCfg> m_dicVIPLevel;

        static CSVIPLevelCfg()
        {
            // The maximum starts at 1, so an empty table, or one whose levels are all 1 or lower,
            // still reports 1.
            m_uMaxVIPLevel = 1;
            m_dicVIPLevel = new Dictionary<int, CSVIPLevelCfg>();
            Load("Recharge/VIPLevelCfg");
        }

        private static void Load(string sFileName)
        {
            List<Dictionary<string, string>> szDebugInfos = CSCfgLoad.LoadTxtData(sFileName);
            for (int i = 1; i < szDebugInfos.Count; i++)
            {
                CSVIPLevelCfg cfg = new CSVIPLevelCfg();
                cfg.m_uVIPLevel = int.Parse(szDebugInfos[i]["VIP等级"]);
                cfg.m_uNeedDiamond = int.Parse(szDebugInfos[i]["该等级所需钻石"]);

                // A repeated level overwrites the earlier row. The following step only ever raises
                // the maximum, so levels 1, 5, 3 leave it at 5.
                m_dicVIPLevel[cfg.m_uVIPLevel] = cfg;
                //最高VIP等级
                m_uMaxVIPLevel = (m_uMaxVIPLevel < cfg.m_uVIPLevel) ? cfg.m_uVIPLevel : m_uMaxVIPLevel;
            }

        }

        public static CSVIPLevelCfg GetData(int uVIPLevel)
        {
            if (!m_dicVIPLevel.ContainsKey(uVIPLevel))
            {
                Debug.LogError("VIPLevelCfg配置表中没有索引:" + uVIPLevel);
            }
            // A level absent from the table is logged and then throws KeyNotFoundException.
            return m_dicVIPLevel[uVIPLevel];
        }

        public static int f_uMaxVIPLevel
        {
            get
            {
                return m_uMaxVIPLevel;
            }
        }

        public int f_uNeedDiamond
        {
            get
            {
                return m_uNeedDiamond;
            }
        }

    }
}
