/*
 * Maps a loading-screen name to a background value read from the "Scene/LoadingCfg" table. The
 * static constructor fills the shared dictionary the first time the class is used, and GetData
 * then looks rows up by their "名称" column. Calling Load again adds to that dictionary without
 * clearing it.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 加载界面的背景图
    /// </summary>
    public class CSLoadingCfg
    {
        private string m_sKey;
        private string m_sBackGround;

        private static Dictionary<string, CSLoadingCfg> m_dictTextData = new Dictionary<string, CSLoadingCfg>();

        static CSLoadingCfg()
        {
            Load("Scene/LoadingCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSLoadingCfg info = new CSLoadingCfg();
                // If a row lacks either column, the dictionary indexer throws KeyNotFoundException
                // and the load stops; rows read before it stay stored.
                info.m_sKey = oneRecord["名称"];
                info.m_sBackGround = oneRecord["背景图"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sBackGround
        {
            get { return m_sBackGround; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSLoadingCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Scene/LoadingCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
