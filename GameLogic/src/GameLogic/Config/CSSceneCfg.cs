/*
 * Turns each row of the scene table into one object keyed by model name the first time the class
 * is touched. The two comma-list cells are split into lists at load time, so callers get them
 * ready to index. GetData is the only lookup, and every property returns the loaded value
 * unchanged.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 场景模型：资源路径、光照探针、远景光照贴图和地面宽度
    /// </summary>
    public class CSSceneCfg
    {
        private string m_sKey;
        private string m_sSceneModelName;
        private string m_sScenePathName;
        private string m_sLightProbes;
        private List<string> m_lstLightmapFar;
        private string m_sGroundModel;
        private string m_sSkyModel;
        private List<float> m_lstGroudWidth;

        /// <summary>
        /// Maps each model name to its row.
        /// </summary>
        private static Dictionary<string, CSSceneCfg> m_dictTextData = new Dictionary<string, CSSceneCfg>();

        static CSSceneCfg()
        {
            Load("Scene/SceneCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSSceneCfg info = new CSSceneCfg();
                info.m_sKey = oneRecord["模型名"];
                info.m_sSceneModelName = oneRecord["场景模型"];
                info.m_sScenePathName = oneRecord["场景路径"];
                info.m_sLightProbes = oneRecord["光照探针"];
                // An empty cell gives an empty list, not a list holding one empty name. Split does
                // not trim, so spaces after commas stay in the names.
                info.m_lstLightmapFar = oneRecord["远景光照贴图"] == "" ? new List<string>() : new List<string>(oneRecord["远景光照贴图"].Split(','));
                info.m_sGroundModel = oneRecord["地面模型"];
                info.m_sSkyModel = oneRecord["天空模型"];
                // Each piece goes through float.Parse, so "10,20.5" gives [10, 20.5]. The empty
                // check matters because float.Parse throws on an empty string. A trailing comma,
                // as in "10,", leaves an empty piece that throws the same way and fails the static
                // constructor.
                info.m_lstGroudWidth = oneRecord["地面宽度"] == "" ? new List<float>() : new List<float>(System.Array.ConvertAll(oneRecord["地面宽度"].Split(','), float.Parse));

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sSceneModelName
        {
            get { return m_sSceneModelName; }
        }

        public string f_sScenePathName
        {
            get { return m_sScenePathName; }
        }

        public string f_sLightProbes
        {
            get { return m_sLightProbes; }
        }

        public List<string> f_lstLightmapFar
        {
            get { return m_lstLightmapFar; }
        }

        public string f_sGroundModel
        {
            get { return m_sGroundModel; }
        }

        public string f_sSkyModel
        {
            get { return m_sSkyModel; }
        }

        /// <summary>
        /// This is the stored list, as is f_lstLightmapFar, so a caller that changes either one
        /// changes the table.
        /// </summary>
        public List<float> f_lstGroudWidth
        {
            get { return m_lstGroudWidth; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSSceneCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Scene/SceneCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
