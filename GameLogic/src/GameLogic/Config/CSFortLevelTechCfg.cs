/*
 * Loads fort tech rows from "Fight/Fort/FortLevelTechCfg" in the static constructor into two maps.
 * One maps tech name to its settings, the other maps row index to tech name. Callers can walk
 * techs by position with GetTechName and then fetch each one's details with GetData.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
	class CSFortLevelTechCfg
	{
        string m_sTechName;      //科技名   
        int m_uFortLevel;        //开启的基地等级
        int m_uStudyConsume;     //消耗魔法值
        string m_sTechIcon;      //小图标
        string m_sTips;          //Tips
        int m_uCD;               //研究CD时间

        private static Dictionary<string, CSFortLevelTechCfg> m_dictTextData = new Dictionary<string, CSFortLevelTechCfg>();
        /// <summary>
        /// Keyed by the loop index, so the first data row is 1, not 0, and indexes follow table
        /// order.
        /// </summary>
        private static Dictionary<int, string> m_dicTechName = new Dictionary<int, string>();
        static CSFortLevelTechCfg()
        {
            Load("Fight/Fort/FortLevelTechCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < data.Count; ++i)
            {
                CSFortLevelTechCfg cfg = new CSFortLevelTechCfg();

                cfg.m_sTechName = data[i]["科技名"];
                cfg.m_uFortLevel = int.Parse(data[i]["开启的基地等级"]);
                cfg.m_uStudyConsume = int.Parse(data[i]["消耗魔法值"]);
                cfg.m_sTechIcon = data[i]["小图标"];
                cfg.m_sTips = data[i]["描述Tips"];
                cfg.m_uCD = int.Parse(data[i]["研究CD时间"]);

                m_dictTextData[cfg.m_sTechName] = cfg;
                // The index always grows, so a repeated tech name still gets its own index. Its
                // details in m_dictTextData come from the last such row.
                m_dicTechName[i] = cfg.m_sTechName;
            }
        }

        public static CSFortLevelTechCfg GetData(string sName)
        {
            // Throws KeyNotFoundException for an unknown tech name.
            return m_dictTextData[sName];
        }
        public static string GetTechName(int uIndex)
        {
            // Valid indexes run from 1 up to the number of data rows. Index 0 or any index past
            // the end throws KeyNotFoundException.
            return m_dicTechName[uIndex];
        }
        public int f_uFortLevel
        {
            get { return m_uFortLevel; }
        }
        public int f_uStudyConsume
        {
            get { return m_uStudyConsume; }
        }
        public string f_sTechIcon
        {
            get { return m_sTechIcon; }
        }
        public string f_sTips
        {
            get { return m_sTips; }
        }
        public int f_uCD
        {
            get { return m_uCD; }
        }
    }
}
