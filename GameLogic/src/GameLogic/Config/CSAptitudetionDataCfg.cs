using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    /// <summary>
    /// Loads a table mapping an aptitude value to its icon name. Rows are keyed by the parsed
    /// integer, and lookups return null when the value is missing.
    /// </summary>
    class CSAptitudetionDataCfg
    {
        static Dictionary<int, CSAptitudetionDataCfg> m_dicTextData;

        static CSAptitudetionDataCfg()
        {
            m_dicTextData = new Dictionary<int, CSAptitudetionDataCfg>();
            Load("Hero/AptitudetionCfg");
        }

        static public void Load(string fileName)
        {
            List<Dictionary<string, string>> tempTable = CSCfgLoad.LoadTxtData(fileName);

            // Row 0 is skipped. int.Parse throws on a non-numeric cell, and a duplicated value
            // keeps the last row.
            for (int i = 1; i < tempTable.Count; ++i)
            {
                CSAptitudetionDataCfg tempInfo = new CSAptitudetionDataCfg();
                tempInfo.m_uAptitudetionValue = int.Parse(tempTable[i]["资质"]);
                tempInfo.m_sAptitudetionPicture = tempTable[i]["资质图标"];

                m_dicTextData[tempInfo.m_uAptitudetionValue] = tempInfo;
            }
        }

        int m_uAptitudetionValue;
        public int f_uAptitudetionValue
        {
            get { return m_uAptitudetionValue; }
        }
        string m_sAptitudetionPicture;
        public string f_sAptitudetionPicture
        {
            get { return m_sAptitudetionPicture; }
        }

        public static CSAptitudetionDataCfg GetData(int AptitudetionValue)
        {
            if (m_dicTextData.ContainsKey(AptitudetionValue))
            {
                return m_dicTextData[AptitudetionValue];
            }
            return null;
        }
    }

}
