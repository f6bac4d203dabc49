/*
 * Loads daily challenge definitions keyed by sequence number. Each definition holds a name, a
 * description, a unit word, three goal thresholds and a prompt value. GetData returns null for
 * unknown numbers.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSDayChallengeCfg
    {
        static Dictionary<int, CSDayChallengeCfg> m_dictTextData;

        static CSDayChallengeCfg()
        {
            m_dictTextData = new Dictionary<int, CSDayChallengeCfg>();
            Load("DayTask/DayChallengeCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> tempTable = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < tempTable.Count; ++i)
            {
                CSDayChallengeCfg tempInfo = new CSDayChallengeCfg();

                tempInfo.m_uChallenge = int.Parse(tempTable[i]["序号"]);
                tempInfo.m_sChallengeName = tempTable[i]["挑战"];
                tempInfo.m_sChallengeDesc = tempTable[i]["挑战描述"];
                tempInfo.m_sChallengeUnit = tempTable[i]["量词"];
                // Goals fill indices 1 to 3 from three successive columns, so the tier number can
                // be used directly as the index.
                tempInfo.m_arrGoal[1] = int.Parse(tempTable[i]["铜牌"]);
                tempInfo.m_arrGoal[2] = int.Parse(tempTable[i]["银牌"]);
                tempInfo.m_arrGoal[3] = int.Parse(tempTable[i]["金牌"]);
                tempInfo.m_uPrompt = int.Parse(tempTable[i]["提示"]);

                m_dictTextData[tempInfo.m_uChallenge] = tempInfo;
            }
        }

        private int m_uChallenge;
        private string m_sChallengeName;

        /// <summary>
        /// Each instance gets its own four-slot array, and index 0 stays 0.
        /// </summary>
        int[] m_arrGoal = new int[4];
        public int[] f_arrGoal
        {
            get { return m_arrGoal; }
        }

        public static CSDayChallengeCfg GetData(int uChallenge)
        {
            if (m_dictTextData.ContainsKey(uChallenge))
            {
                return m_dictTextData[uChallenge];
            }
            return null;
        }

        private string m_sChallengeDesc;
        public string f_sChallengeDesc
        {
            get { return m_sChallengeDesc; }
        }
        private string m_sChallengeUnit;
        public string f_sChallengeUnit
        {
            get { return m_sChallengeUnit; }
        }
        private int m_uPrompt;
        public int f_uPrompt
        {
            get { return m_uPrompt; }
        }
    }

}
