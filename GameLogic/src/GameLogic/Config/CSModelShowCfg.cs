/*
 * Loads four animation names per model once, via the static constructor, from Hero/ModelShowCfg,
 * keyed by 模型名: the inlay-success, birth, click and standby animations. GetData returns a model's
 * row and logs and returns null for an unknown model. The four properties return the names exactly
 * as they appear in the file.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 模型展示：镶嵌成功动作
    /// </summary>
    public class CSModelShowCfg
    {
        private string m_sKey;
        private string m_sInlaySucAni;
        private string m_sBirthAni;
        private string m_sOnclickAni;
        private string m_sStandbyAni;

        private static Dictionary<string, CSModelShowCfg> m_dictTextData = new Dictionary<string, CSModelShowCfg>();

        static CSModelShowCfg()
        {
            Load("Hero/ModelShowCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSModelShowCfg info = new CSModelShowCfg();
                // Cells are kept as text with no parsing or checks, so this loop throws only when
                // a column is missing from a row.
                info.m_sKey = oneRecord["模型名"];
                info.m_sInlaySucAni = oneRecord["镶嵌成功动作"];
                info.m_sBirthAni = oneRecord["出生动作"];
                info.m_sOnclickAni = oneRecord["点击动作"];
                info.m_sStandbyAni = oneRecord["待机动作"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sInlaySucAni
        {
            get { return m_sInlaySucAni; }
        }

        public string f_sBirthAni
        {
            get { return m_sBirthAni; }
        }

        public string f_sOnclickAni
        {
            get { return m_sOnclickAni; }
        }

        public string f_sStandbyAni
        {
            get { return m_sStandbyAni; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSModelShowCfg GetData(string key)
        {
            // The dictionary uses the default string comparer, so a lookup must match 模型名 exactly,
            // including case and spaces.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Hero/ModelShowCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
