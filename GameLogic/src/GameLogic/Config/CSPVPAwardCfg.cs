/*
 * Loads the arena reward table once, via the static constructor, into three levels: group, then
 * rank, then a list of item rows in file order. GetLstData returns the item list for one rank, and
 * each row gives an item name and a count.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 竞技场段位奖励：段位、名次，每个名次可有多种物品
    /// </summary>
    public class CSPVPAwardCfg
    {
        private string m_sGroup;
        private int m_uPos;
        private string m_sAwardName;
        private int m_uAwardNum;

        /// <summary>
        /// The outer key is 分组 and the inner key is 名次. The list under a rank holds one entry per
        /// row, so several rows with the same group and rank give several awards.
        /// </summary>
        private static Dictionary<string, Dictionary<int, List<CSPVPAwardCfg>>> m_dictTextData = new Dictionary<string, Dictionary<int, List<CSPVPAwardCfg>>>();

        static CSPVPAwardCfg()
        {
            Load("Fight/PVPAwardCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSPVPAwardCfg info = new CSPVPAwardCfg();
                info.m_sGroup = oneRecord["分组"];
                info.m_uPos = int.Parse(oneRecord["名次"]);
                info.m_sAwardName = oneRecord["物品名"];
                info.m_uAwardNum = int.Parse(oneRecord["数量"]);

                if (!m_dictTextData.ContainsKey(info.m_sGroup))
                    m_dictTextData[info.m_sGroup] = new Dictionary<int, List<CSPVPAwardCfg>>();
                if (!m_dictTextData[info.m_sGroup].ContainsKey(info.m_uPos))
                    m_dictTextData[info.m_sGroup][info.m_uPos] = new List<CSPVPAwardCfg>();
                // Nothing is merged: two rows naming the same item for one rank stay as two
                // separate entries.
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
        public static List<CSPVPAwardCfg> GetLstData(string sGroup, int uPos)
        {
            if (!m_dictTextData.ContainsKey(sGroup) || !m_dictTextData[sGroup].ContainsKey(uPos))
            {
                return null;
            }
            // The cached list itself is returned, so a caller that adds or removes entries changes
            // the awards that every later call sees.
            return m_dictTextData[sGroup][uPos];
        }
    }
}
