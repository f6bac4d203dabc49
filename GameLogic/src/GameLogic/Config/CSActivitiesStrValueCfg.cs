/*
 * Loads a key/value string table once, on first use, and serves rows by key through GetData, which
 * logs and returns null for an unknown key.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

/// <summary>
/// 各种字符串例如OBJ名，路径名配置
/// </summary>
namespace GameLogic.Config
{
    /// <summary>
    /// 所有活动、模式配置
    /// </summary>
    class CSActivitiesStrValueCfg
    {
        static CSActivitiesStrValueCfg()
        {
            Load("Activities/ActivitiesStrValue");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictConent = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < dictConent.Count; ++i)
            {
                CSActivitiesStrValueCfg cCfg = new CSActivitiesStrValueCfg();

                cCfg.m_sKey = dictConent[i]["key"];
                cCfg.m_sValue = dictConent[i]["value"];

                // A repeated key replaces the earlier row.
                m_dictTextData[cCfg.m_sKey] = cCfg;
            }
        }
        public string f_sValue
        {
            get
            {
                // Trimming happens on every read: a value that contains a comma loses its first
                // and last characters, so a 7-character value returns its middle 5, while other
                // values return unchanged.
                if (m_sValue.Contains(",") == true)
                {
                    return m_sValue.Substring(1, m_sValue.Length - 2);
                }
                return m_sValue;
            }
        }

        public static CSActivitiesStrValueCfg GetData(string sName)
        {
            if (m_dictTextData.ContainsKey(sName) == false)
            {
                Debug.LogError("ActivitiesStrValue中不存在该索引：" + sName);
                return null;
            }
            return m_dictTextData[sName];
        }

        /// <summary>
        /// Maps a key to its row; only Load fills it.
        /// </summary>
        private static Dictionary<string, CSActivitiesStrValueCfg> m_dictTextData = new Dictionary<string, CSActivitiesStrValueCfg>();


        #region 数据结构

        private string m_sKey;
        private string m_sValue;
        #endregion
    };
}
