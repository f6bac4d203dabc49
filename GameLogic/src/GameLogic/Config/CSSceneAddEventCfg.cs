/*
 * Loads, the first time the class is touched, the name of one extra event per level ID and returns
 * it through GetData.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 关卡附加的事件名
    /// </summary>
    public class CSSceneAddEventCfg
    {
        private string m_sKey;
        private string m_sEventName;

        /// <summary>
        /// Maps each level ID to its row, so each ID carries exactly one event name.
        /// </summary>
        private static Dictionary<string, CSSceneAddEventCfg> m_dictTextData = new Dictionary<string, CSSceneAddEventCfg>();

        static CSSceneAddEventCfg()
        {
            Load("Scene/SceneAddEventCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSSceneAddEventCfg info = new CSSceneAddEventCfg();
                info.m_sKey = oneRecord["关卡ID"];
                // The name is stored as written, with no trimming and no check that it names a
                // known event.
                info.m_sEventName = oneRecord["事件名"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sEventName
        {
            get { return m_sEventName; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSSceneAddEventCfg GetData(string key)
        {
            // A level without a row gets null, so a caller looking for an optional event checks
            // for null rather than catching an exception.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Scene/SceneAddEventCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
