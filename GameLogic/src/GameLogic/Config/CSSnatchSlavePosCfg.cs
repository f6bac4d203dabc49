/*
 * Loads the purchase cost for each slave slot number. GetData returns null for slots not in the
 * table.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSSnatchSlavePosCfg
    {
        static Dictionary<int, CSSnatchSlavePosCfg> m_dictTextData;

        static CSSnatchSlavePosCfg()
        {
            m_dictTextData = new Dictionary<int, CSSnatchSlavePosCfg>();
            Load("Activities/SnatchSlavePosCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> tempTable = CSCfgLoad.LoadTxtData(fileName);

            // Row 0 is skipped, and a repeated slot number keeps the last row.
            for (int i = 1; i < tempTable.Count; ++i)
            {
                CSSnatchSlavePosCfg tempInfo = new CSSnatchSlavePosCfg();

                tempInfo.m_uSlavePos = int.Parse(tempTable[i]["奴隶栏位"]);
                tempInfo.m_uBuyCost = int.Parse(tempTable[i]["购买花费"]);

                m_dictTextData[tempInfo.m_uSlavePos] = tempInfo;
            }
        }

        int m_uSlavePos;

        private int m_uBuyCost;
        public int f_uBuyCost
        {
            get { return m_uBuyCost; }
        }
        public static CSSnatchSlavePosCfg GetData(int uPos)
        {
            if (!m_dictTextData.ContainsKey(uPos))
            {
                return null;
            }
            return m_dictTextData[uPos];
        }

    }

}
