/*
 * Loads rune suits from "Item/Rune/RuneSuitCfg" in the static constructor and builds two maps. One
 * maps suit name to suit, the other maps each of the four part rune names to its suit name.
 * GetDataByRuneName goes through both maps to find the suit a rune belongs to.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    public class CSRuneSuitCfg
    {
        static Dictionary<string, CSRuneSuitCfg> m_dictTextData = new Dictionary<string, CSRuneSuitCfg>();
        static Dictionary<string, string> ms_dictRuneSuitName = new Dictionary<string, string>();
        string m_sSuitName;
        string m_sDisPlayName;
        string m_sDes;

        static CSRuneSuitCfg()
        {
            Load("Item/Rune/RuneSuitCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < data.Count; ++i)
            {
                CSRuneSuitCfg cfg = new CSRuneSuitCfg();
                cfg.m_sSuitName = data[i]["套装名称"];
                cfg.m_sDisPlayName = data[i]["显示名称"];
                cfg.m_sDes = data[i]["套装描述"];

                // All four part columns must exist, or the row lookup throws. A rune listed in two
                // suits ends up mapped to the later one.
                for (int j = 1; j <= 4; ++j)
                {
                    string sRuneName = data[i]["部位" + j];
                    ms_dictRuneSuitName[sRuneName] = cfg.m_sSuitName;
                }
                m_dictTextData[cfg.m_sSuitName] = cfg;
            }
        }

        public string f_sSuitName
        {
            get { return m_sSuitName; }
        }
        public string f_sDisPlayName
        {
            get { return m_sDisPlayName; }
        }
        public string f_sDes
        {
            get { return m_sDes; }
        }
        public static CSRuneSuitCfg GetData(string sName)
        {
            if (!m_dictTextData.ContainsKey(sName))
            {
                Debug.LogError("CSRuneSuitCfg 表 没有" + sName + " 信息");
            }
            // A missing name is logged, and the indexer then throws KeyNotFoundException.
            return m_dictTextData[sName];
        }
        public static CSRuneSuitCfg GetDataByRuneName(string sName)
        {
            if (!ms_dictRuneSuitName.ContainsKey(sName))
            {
                Debug.LogError("CSRuneSuitCfg 表 没有套装使用" + sName);
            }
            // An unknown rune is logged and then throws the same way. The suit name found is
            // always a key of m_dictTextData, because both maps are filled from the same row.
            string sSuitName = ms_dictRuneSuitName[sName];
            return m_dictTextData[sSuitName];
        }
    }
}
