/*
 * Reads the per-star soul stone table once, from the static constructor, into a two-level
 * dictionary keyed by hero name and then star level. Each row holds the stone name and count for
 * rising star, the summon stone count, and the exchange stone name and count. GetData finds a row
 * by both keys, and the read-only properties return its values.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 英雄每个星级的魂石：升星所需、召唤所需和兑换
    /// </summary>
    public class CSHeroSoulStoneCfg
    {
        private string m_sHeroName;
        private int m_uStarLevel;
        private string m_sRisingStarNeedStoneName;
        private int m_sRisingStarNeedStoneNum;
        private int m_uSummonStoneNum;
        private string m_sExchangeStoneName;
        private int m_uExchangeStoneNum;

        /// <summary>
        /// The outer key is 英雄名 and the inner key is 星级. A hero appears here only once at least one
        /// of its rows has loaded.
        /// </summary>
        private static Dictionary<string, Dictionary<int, CSHeroSoulStoneCfg>> m_dictTextData = new Dictionary<string, Dictionary<int, CSHeroSoulStoneCfg>>();

        static CSHeroSoulStoneCfg()
        {
            Load("Hero/HeroSoulStoneCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSHeroSoulStoneCfg info = new CSHeroSoulStoneCfg();
                info.m_sHeroName = oneRecord["英雄名"];
                info.m_uStarLevel = int.Parse(oneRecord["星级"]);
                info.m_sRisingStarNeedStoneName = oneRecord["升星魂石"];
                info.m_sRisingStarNeedStoneNum = int.Parse(oneRecord["升星魂石数量"]);
                info.m_uSummonStoneNum = int.Parse(oneRecord["召唤魂石数量"]);
                info.m_sExchangeStoneName = oneRecord["兑换魂石"];
                info.m_uExchangeStoneNum = int.Parse(oneRecord["兑换魂石数量"]);

                // The inner dictionary is created on a hero's first row, and a later row with the
                // same hero and star replaces the earlier one. For example, rows (A,1), (A,2),
                // (A,1) leave A with two entries, and the second (A,1) wins.
                if (!m_dictTextData.ContainsKey(info.m_sHeroName))
                    m_dictTextData[info.m_sHeroName] = new Dictionary<int, CSHeroSoulStoneCfg>();
                m_dictTextData[info.m_sHeroName][info.m_uStarLevel] = info;
            }
        }

        public string f_sRisingStarNeedStoneName
        {
            get { return m_sRisingStarNeedStoneName; }
        }

        public int f_sRisingStarNeedStoneNum
        {
            get { return m_sRisingStarNeedStoneNum; }
        }

        public int f_uSummonStoneNum
        {
            get { return m_uSummonStoneNum; }
        }

        public string f_sExchangeStoneName
        {
            get { return m_sExchangeStoneName; }
        }

        public int f_uExchangeStoneNum
        {
            get { return m_uExchangeStoneNum; }
        }

        /// <summary>
        /// Null when the hero or the star level has no row.
        /// </summary>
        public static CSHeroSoulStoneCfg GetData(string sHeroName, int uStarLevel)
        {
            // Both levels are checked before indexing, so an unknown hero or star gives null
            // without logging, unlike the single-key tables in this namespace.
            if (!m_dictTextData.ContainsKey(sHeroName) || !m_dictTextData[sHeroName].ContainsKey(uStarLevel))
            {
                return null;
            }
            return m_dictTextData[sHeroName][uStarLevel];
        }
    }
}
