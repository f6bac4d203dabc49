/*
 * Loads cartoon page rows keyed by page ID into a static dictionary on first use of the class;
 * each page keeps its type, background, text, the ID of the next page and the ID of its first
 * bubble as raw strings. GetData logs and returns null on a miss, while HasCartoon tests a key
 * silently.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 漫画页：类型、背景、文字，以及下一页和第一个气泡
    /// </summary>
    public class CSCartoonCfg
    {
        private string m_sKey;
        private string m_sCartoonType;
        private string m_sCartoonBg;
        private string m_sWorldDesc;
        private string m_sNextCartoon;
        private string m_sBubblegID;

        private static Dictionary<string, CSCartoonCfg> m_dictTextData = new Dictionary<string, CSCartoonCfg>();

        static CSCartoonCfg()
        {
            Load("Guide/CartoonCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSCartoonCfg info = new CSCartoonCfg();
                // No cell here is parsed, so Load throws only when a row lacks one of the six
                // column headers.
                info.m_sKey = oneRecord["漫画ID"];
                info.m_sCartoonType = oneRecord["类型"];
                info.m_sCartoonBg = oneRecord["背景"];
                info.m_sWorldDesc = oneRecord["文字"];
                info.m_sNextCartoon = oneRecord["下一页"];
                // Kept as text; nothing checks that a bubble row with this ID exists.
                info.m_sBubblegID = oneRecord["气泡ID"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sCartoonType
        {
            get { return m_sCartoonType; }
        }

        public string f_sCartoonBg
        {
            get { return m_sCartoonBg; }
        }

        public string f_sWorldDesc
        {
            get { return m_sWorldDesc; }
        }

        public string f_sNextCartoon
        {
            get { return m_sNextCartoon; }
        }

        public string f_sBubblegID
        {
            get { return m_sBubblegID; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSCartoonCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Guide/CartoonCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// Uses the same dictionary as GetData but writes no error log, so a caller can check an ID
        /// first; a null ID still throws ArgumentNullException.
        /// </summary>
        public static bool HasCartoon(string sCartoonID)
        {
            return m_dictTextData.ContainsKey(sCartoonID);
        }
    }
}
