/*
 * Loads the VIP privilege table on first use and groups its rows by VIP level, so
 * GetPrivilegeByLevel hands back every privilege row of one level in file order.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config.Recharge
{
    class CSVIPCfg
    {
        private int m_uVIPLevel;
        private string m_sPrivilegeType;
        private string m_sDesc;
        private int m_uValue;

        private static Dictionary<int, List<CSVIPCfg>> m_dicVIP;

        static CSVIPCfg()
        {
            m_dicVIP = new Dictionary<int, List<CSVIPCfg>>();
            Load("Recharge/VIPCfg");
        }

        private static void Load(string sFileName)
        {
            List<Dictionary<string, string>> szDebugInfos = CSCfgLoad.LoadTxtData(sFileName);
            // Row 0 is skipped; a value that int.Parse cannot read throws and aborts the static
            // constructor.
            for (int i = 1; i < szDebugInfos.Count; i++)
            {
                CSVIPCfg cfg = new CSVIPCfg();
                cfg.m_uVIPLevel = int.Parse(szDebugInfos[i]["VIP等级"]);
                cfg.m_sPrivilegeType = szDebugInfos[i]["类型"];
                cfg.m_sDesc = szDebugInfos[i]["显示描述"];
                cfg.m_uValue = int.Parse(szDebugInfos[i]["数值"]);

                // Rows of one level need not be adjacent in the file; they all join the same list.
                if (!m_dicVIP.ContainsKey(cfg.m_uVIPLevel))
                {
                    m_dicVIP[cfg.m_uVIPLevel] = new List<CSVIPCfg>();
                }
                m_dicVIP[cfg.m_uVIPLevel].Add(cfg);
            }
        }

        public static List<CSVIPCfg> GetPrivilegeByLevel(int uVIPLevel)
        {
            // Unlike the other lookups in these tables, a missing level returns null without
            // logging, so callers must test for null.
            if (!m_dicVIP.ContainsKey(uVIPLevel))
            {
                return null;
            }
            // The shared list is returned, not a copy.
            return m_dicVIP[uVIPLevel];
        }

        public int f_uVIPLevel
        {
            get
            {
                return m_uVIPLevel;
            }
        }

        public string f_sPrivilegeType
        {
            get
            {
                return m_sPrivilegeType;
            }
        }

        public string f_sDesc
        {
            get
            {
                return m_sDesc;
            }
        }

        public int f_uValue
        {
            get
            {
                return m_uValue;
            }
        }

    }
}
