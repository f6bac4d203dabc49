/*
 * Loads, the first time the class is touched, the soldier types each level may spawn as one list
 * per level ID, and hands that list out by ID.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 关卡中反击部队可刷出的兵种（"," 分隔）
    /// </summary>
    public class CSRefreshSoldierAICfg
    {
        private string m_sFieldId;
        private List<string> m_lstSolider;

        private static Dictionary<string, CSRefreshSoldierAICfg> m_dictTextData = new Dictionary<string, CSRefreshSoldierAICfg>();

        static CSRefreshSoldierAICfg()
        {
            Load("Scene/RefreshSoldierAICfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSRefreshSoldierAICfg info = new CSRefreshSoldierAICfg();
                info.m_sFieldId = oneRecord["关卡ID"];
                // An empty cell gives an empty list rather than a list with one empty name. Split
                // does not trim, so "a,b" gives a and b, but "a, b" keeps the leading space in "
                // b".
                info.m_lstSolider = oneRecord["兵种"] == "" ? new List<string>() : new List<string>(oneRecord["兵种"].Split(','));

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sFieldId] = info;
            }
        }

        /// <summary>
        /// Null when the field has no row.
        /// </summary>
        public static List<string> GetSolidersList(string sFieldId)
        {
            // Unlike the GetData lookups in the other tables, a missing ID is not logged; null
            // comes back silently.
            if (!m_dictTextData.ContainsKey(sFieldId))
            {
                return null;
            }
            // The stored list is returned, not a copy.
            return m_dictTextData[sFieldId].m_lstSolider;
        }
    }
}
