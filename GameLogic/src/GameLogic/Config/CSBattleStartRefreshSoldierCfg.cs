/*
 * Loads, from the static constructor, the soldiers that leave with the team at battle start,
 * grouped by refresh type in file order; GetData returns a type's soldiers and GetDis its start
 * distance.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 战斗开始时随队出发的兵种和出发距离，按关卡的刷兵类型分组
    /// </summary>
    internal class CSBattleStartRefreshSoldierCfg
    {
        private string m_sRefreshType;
        private string m_sSoldierName;
        private float m_fDis;

        /// <summary>
        /// The key is the refresh type; each list keeps its rows in file order, which GetDis relies
        /// on.
        /// </summary>
        private static Dictionary<string, List<CSBattleStartRefreshSoldierCfg>> m_dictTextData = new Dictionary<string, List<CSBattleStartRefreshSoldierCfg>>();

        static CSBattleStartRefreshSoldierCfg()
        {
            Load("Scene/BattleStartRefreshSoldierCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBattleStartRefreshSoldierCfg info = new CSBattleStartRefreshSoldierCfg();
                info.m_sRefreshType = oneRecord["刷兵类型"];
                info.m_sSoldierName = oneRecord["兵种"];
                // A non-numeric 距离 cell throws here, and because Load runs in the static
                // constructor the failure shows up as a type initialisation error on first use.
                info.m_fDis = float.Parse(oneRecord["距离"]);

                // Rows with the same key are appended in file order.
                if (!m_dictTextData.ContainsKey(info.m_sRefreshType))
                    m_dictTextData[info.m_sRefreshType] = new List<CSBattleStartRefreshSoldierCfg>();
                m_dictTextData[info.m_sRefreshType].Add(info);
            }
        }

        public string f_sSoldierName
        {
            get { return m_sSoldierName; }
        }

        /// <summary>
        /// The soldiers of a refresh type (a field's 刷兵类型); null when it has none.
        /// </summary>
        public static List<CSBattleStartRefreshSoldierCfg> GetData(string sRefreshType)
        {
            if (!m_dictTextData.ContainsKey(sRefreshType))
            {
                // Unlike the battle show table this returns null rather than an empty list, so
                // callers must check before iterating.
                return null;
            }
            return m_dictTextData[sRefreshType];
        }

        /// <summary>
        /// The start distance of a refresh type; 0 when it has no soldiers.
        /// </summary>
        public static float GetDis(string sRefreshType)
        {
            if (!m_dictTextData.ContainsKey(sRefreshType) || m_dictTextData[sRefreshType].Count == 0)
            {
                return 0;
            }
            // Only the first row's distance counts: rows of one type at 5 and 8 give 5, and the
            // rest are ignored here.
            return m_dictTextData[sRefreshType][0].m_fDis;
        }
    }
}
