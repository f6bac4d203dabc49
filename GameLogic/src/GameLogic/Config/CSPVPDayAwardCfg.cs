/*
 * Reads the daily PVP award table the first time the class is touched and files each row under its
 * group and then its rank, so one rank can hold several award rows. GetLstData hands back the rows
 * of one rank, and GetAllPos lists the ranks a group has, in ascending order.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 竞技场每日奖励：分组、名次上限，每个名次可有多种物品
    /// </summary>
    public class CSPVPDayAwardCfg
    {
        private string m_sGroup;
        private int m_uPos;
        private string m_sAwardName;
        private int m_uAwardNum;

        /// <summary>
        /// Group, then rank, then that rank's award rows in file order. A group or rank exists only
        /// once some row names it.
        /// </summary>
        private static Dictionary<string, Dictionary<int, List<CSPVPDayAwardCfg>>> m_dictTextData = new Dictionary<string, Dictionary<int, List<CSPVPDayAwardCfg>>>();

        static CSPVPDayAwardCfg()
        {
            Load("Fight/PVPDayAwardCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSPVPDayAwardCfg info = new CSPVPDayAwardCfg();
                info.m_sGroup = oneRecord["分组"];
                // Rank and count must be whole numbers. Otherwise int.Parse throws, and a throw
                // from the static constructor leaves the type unusable for the rest of the run.
                info.m_uPos = int.Parse(oneRecord["名次"]);
                info.m_sAwardName = oneRecord["物品名"];
                info.m_uAwardNum = int.Parse(oneRecord["数量"]);

                if (!m_dictTextData.ContainsKey(info.m_sGroup))
                    m_dictTextData[info.m_sGroup] = new Dictionary<int, List<CSPVPDayAwardCfg>>();
                // A repeated group and rank is never replaced; each row is appended. Group "A",
                // rank 1 on two rows gives a list of two awards.
                if (!m_dictTextData[info.m_sGroup].ContainsKey(info.m_uPos))
                    m_dictTextData[info.m_sGroup][info.m_uPos] = new List<CSPVPDayAwardCfg>();
                m_dictTextData[info.m_sGroup][info.m_uPos].Add(info);
            }
        }

        public string f_sAwardName
        {
            get { return m_sAwardName; }
        }

        public int f_uAwardNum
        {
            get { return m_uAwardNum; }
        }

        /// <summary>
        /// The awards of one rank in a group; null when the rank has no row.
        /// </summary>
        public static List<CSPVPDayAwardCfg> GetLstData(string sGroup, int uPos)
        {
            if (!m_dictTextData.ContainsKey(sGroup) || !m_dictTextData[sGroup].ContainsKey(uPos))
            {
                return null;
            }
            // The stored list itself is returned, so a caller that changes it changes the table.
            return m_dictTextData[sGroup][uPos];
        }

        /// <summary>
        /// The rank limits of a group, ascending; empty for an unknown group.
        /// </summary>
        public static List<int> GetAllPos(string sGroup)
        {
            List<int> lstPos = new List<int>();
            if (m_dictTextData.ContainsKey(sGroup))
            {
                lstPos.AddRange(m_dictTextData[sGroup].Keys);
                // Keys come out in dictionary order, so they are sorted here: ranks 10, 1, 3 come
                // back as 1, 3, 10. A new list is built on every call.
                lstPos.Sort();
            }
            return lstPos;
        }
    }
}
