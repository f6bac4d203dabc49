/*
 * Maps a scene name to its UIRoot prefab value read from the "Scene/SceneUIRootPrefabCfg" table.
 * The static constructor loads the table the first time the class is used, and GetData reads the
 * shared dictionary by the "场景名" column. Calling Load again adds rows to that dictionary without
 * clearing it.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 每个场景的 UIRoot 预制体
    /// </summary>
    public class CSSceneUIRootPrefabCfg
    {
        private string m_sKey;
        private string m_sUIRootPrefab;

        private static Dictionary<string, CSSceneUIRootPrefabCfg> m_dictTextData = new Dictionary<string, CSSceneUIRootPrefabCfg>();

        static CSSceneUIRootPrefabCfg()
        {
            Load("Scene/SceneUIRootPrefabCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSSceneUIRootPrefabCfg info = new CSSceneUIRootPrefabCfg();
                // If a row lacks either column, the indexer throws KeyNotFoundException and later
                // rows are not read.
                info.m_sKey = oneRecord["场景名"];
                info.m_sUIRootPrefab = oneRecord["UIRoot预制体"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sUIRootPrefab
        {
            get { return m_sUIRootPrefab; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSSceneUIRootPrefabCfg GetData(string key)
        {
            // A null key makes ContainsKey throw ArgumentNullException.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Scene/SceneUIRootPrefabCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
