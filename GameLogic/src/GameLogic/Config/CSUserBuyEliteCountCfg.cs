/*
 * Loads, for each purchase count, a diamond cost and an elite-run amount from a text table.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSUserBuyEliteCountCfg
    {
        static Dictionary<int, CSUserBuyEliteCountCfg> m_dictTextData;

        static CSUserBuyEliteCountCfg()
        {
            m_dictTextData = new Dictionary<int, CSUserBuyEliteCountCfg>();
            Load("user/UserBuyEliteCountCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> tempTable = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < tempTable.Count; ++i)
            {
                CSUserBuyEliteCountCfg tempInfo = new CSUserBuyEliteCountCfg();

                tempInfo.m_uCount = int.Parse(tempTable[i]["次数"]);
                tempInfo.m_uTicket = int.Parse(tempTable[i]["钻石"]);
                tempInfo.m_uElite = int.Parse(tempTable[i]["精英本次数"]);
                

                // Keyed by purchase count, and a repeated count keeps the last row.
                m_dictTextData[tempInfo.m_uCount] = tempInfo;
            }
        }
        private int m_uCount;
        private int m_uTicket;
        public int f_uTicket
        {
            get { return m_uTicket; }
        }

        private int m_uElite;
        public int f_uElite
        {
            get { return m_uElite; }
        }

        /// <summary>
        /// Unlike the other lookups, a missing count is not checked, so the Dictionary indexer
        /// throws KeyNotFoundException instead of returning null.
        /// </summary>
        public static CSUserBuyEliteCountCfg GetData(int uLevel)
        {
            return m_dictTextData[uLevel];
        }

    }

}
