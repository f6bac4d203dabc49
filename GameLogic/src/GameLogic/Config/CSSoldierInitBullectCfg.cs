/*
 * Groups bullet type and mount point rows by unit name, read from the
 * "Fight/SoldierInitBullectCfg" table, so one name can have several entries. The static
 * constructor loads the table the first time the class is used. GetData returns the whole list for
 * a name, and unlike the other lookups it does not log an unknown key. Calling Load again appends
 * to the existing lists.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 兵种或建筑发射的子弹和挂点，多行时轮流使用
    /// </summary>
    public class CSSoldierInitBullectCfg
    {
        private string m_sName;
        private string m_sButtleType;
        private string m_sButtleInModel;

        /// <summary>
        /// Each list is created for the first row of its key, so no stored list is empty.
        /// </summary>
        private static Dictionary<string, List<CSSoldierInitBullectCfg>> m_dictTextData = new Dictionary<string, List<CSSoldierInitBullectCfg>>();

        static CSSoldierInitBullectCfg()
        {
            Load("Fight/SoldierInitBullectCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSSoldierInitBullectCfg info = new CSSoldierInitBullectCfg();
                info.m_sName = oneRecord["兵种名"];
                info.m_sButtleType = oneRecord["子弹类型"];
                info.m_sButtleInModel = oneRecord["子弹挂点"];

                // Rows with the same key are appended in file order.
                if (!m_dictTextData.ContainsKey(info.m_sName))
                    m_dictTextData[info.m_sName] = new List<CSSoldierInitBullectCfg>();
                // For example, rows named A, A, B give A two entries in file order and B one.
                m_dictTextData[info.m_sName].Add(info);
            }
        }

        public string f_sButtleType
        {
            get { return m_sButtleType; }
        }

        public string f_sButtleInModel
        {
            get { return m_sButtleInModel; }
        }

        /// <summary>
        /// The rows of one key in file order; null for an unknown key.
        /// </summary>
        public static List<CSSoldierInitBullectCfg> GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                return null;
            }
            // This is the stored list itself, so a caller that changes it changes the table for
            // every later lookup.
            return m_dictTextData[key];
        }
    }
}
