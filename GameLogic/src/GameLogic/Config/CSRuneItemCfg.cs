/*
 * Loads rune items from "Item/Rune/RuneItemCfg" in the static constructor, keyed by rune part
 * number, and returns one by part.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config
{
    public class CSRuneItemCfg
    {
        static Dictionary<int, CSRuneItemCfg> m_dictTextData = new Dictionary<int, CSRuneItemCfg>();
        public static Dictionary<int, string> ms_dicRuneItem = new Dictionary<int, string>();
        string m_sRuneName;
        int m_uPart;

        static CSRuneItemCfg()
        {
            Load("Item/Rune/RuneItemCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < data.Count; ++i)
            {
                CSRuneItemCfg cfg = new CSRuneItemCfg();
                cfg.m_uPart = int.Parse(data[i]["符文部位"]);
                cfg.m_sRuneName = data[i]["符文名称"];
                
                // A repeated part number keeps only the last row.
                m_dictTextData[cfg.m_uPart] = cfg;
            }
        }

        public string f_sRuneName
        {
            get { return m_sRuneName; }
        }
        public int f_uRunePart
        {
            get { return m_uPart; }
        }

        public static CSRuneItemCfg GetData(int uPart)
        {
            // A missing part is logged with Debug.LogError, and the indexer below then throws
            // KeyNotFoundException. Callers never receive null.
            if (!m_dictTextData.ContainsKey(uPart))
            {
                Debug.LogError("CSRuneItemCfg 表 没有" + uPart + " 信息");
            }
            return m_dictTextData[uPart];
        }
    }
}
