/*
 * Loads the guide to trigger at each PVP level into a map. It also keeps a list of all configured
 * levels, sorted from highest to lowest. Lookups by level return null when the level is absent.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSPVPLevelGuideCfg
    {
        static Dictionary<int, CSPVPLevelGuideCfg> m_dictTextData;
        private static List<int> m_LstLevel;

        static CSPVPLevelGuideCfg()
        {
            m_dictTextData = new Dictionary<int, CSPVPLevelGuideCfg>();
            m_LstLevel = new List<int>();
            Load("Guide/PVPLevelGuideCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> tempTable = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < tempTable.Count; ++i)
            {
                CSPVPLevelGuideCfg tempInfo = new CSPVPLevelGuideCfg();

                tempInfo.m_uPVPLevel = int.Parse(tempTable[i]["PVP等级"]);
                tempInfo.m_sPVPGuide = tempTable[i]["PVP触发指引"];

                m_dictTextData[tempInfo.m_uPVPLevel] = tempInfo;
                m_LstLevel.Add(tempInfo.m_uPVPLevel);
            }
            // Bubble sort in descending order: [3, 10, 5] becomes [10, 5, 3]. Duplicate levels
            // stay in the list even though the map keeps only one entry per level.
            int len = m_LstLevel.Count;
            for (int i = 0; i < len - 1; i++)
            {
                for (int j = 0; j < len - 1 - i; j++)
                {
                    if (m_LstLevel[j] < m_LstLevel[j + 1])
                    {
                        int temp = m_LstLevel[j];
                        m_LstLevel[j] = m_LstLevel[j + 1];
                        m_LstLevel[j + 1] = temp;
                    }

                }
            }
        }

        int m_uPVPLevel;
        public int f_uPVPLevel
        {
            get { return m_uPVPLevel; }
        }
        
        private string m_sPVPGuide;
        public string f_sPVPGuide
        {
            get { return m_sPVPGuide; }
        }
        /// <summary>
        /// Descending list of the levels that have a guide, built by Load.
        /// </summary>
        public static List<int> f_LstLevel
        {
            get { return m_LstLevel; }   
        }

        public static CSPVPLevelGuideCfg GetData(int uLevel)
        {
            if (!m_dictTextData.ContainsKey(uLevel))
            {
                return null;
            }
            return m_dictTextData[uLevel];
        }
    }

}
