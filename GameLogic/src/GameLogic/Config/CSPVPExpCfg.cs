/*
 * Loads PVP level rows mapping each level to the experience needed to level up. GetData returns
 * null for levels not in the table.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSPVPExpCfg
    {
        static Dictionary<int, CSPVPExpCfg> m_dictTextData;

        static CSPVPExpCfg()
        {
            m_dictTextData = new Dictionary<int, CSPVPExpCfg>();
            CSPVPExpCfg.Load("Fight/PVPExpCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> tempTable = CSCfgLoad.LoadTxtData(fileName);

            // Row 0 is skipped, and a repeated level keeps the last row. int.Parse throws on a
            // non-numeric cell.
            for (int i = 1; i < tempTable.Count; ++i)
            {
                CSPVPExpCfg tempInfo = new CSPVPExpCfg();

                tempInfo.m_uPVPLevel = int.Parse(tempTable[i]["PVP等级"]);
                tempInfo.m_uLevelUpNeedExp = int.Parse(tempTable[i]["升级所需经验"]);

                m_dictTextData[tempInfo.m_uPVPLevel] = tempInfo;
            }
        }

        int m_uPVPLevel;
        public int f_uPVPLevel
        {
            get { return m_uPVPLevel; }
        }
        private int m_uLevelUpNeedExp;
        public int f_uLevelUpNeedExp
        {
            get { return m_uLevelUpNeedExp; }
        }

        public static CSPVPExpCfg GetData(int uLevel)
        {
            if (!m_dictTextData.ContainsKey(uLevel))
            {
                return null;
            }
            return m_dictTextData[uLevel];
        }
    }

}
