/*
 * Loads a table from names to numbers once, on first use, parsing each value as a float. GetData
 * serves rows by name, and it logs and returns null for an unknown name.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

/// <summary>
/// 玩法配置
/// </summary>
namespace GameLogic.Config
{
    /// <summary>
    /// 游戏设置
    /// </summary>
    class CSActivitiesValueCfg
    {
        static CSActivitiesValueCfg()
        {
            Load("Activities/ActivitiesValueCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictConent = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < dictConent.Count; ++i)
            {
                CSActivitiesValueCfg cCfg = new CSActivitiesValueCfg();

                cCfg.m_sName        = dictConent[i]["Name"];
                // float.Parse follows the current culture and throws on a blank cell.
                cCfg.m_fContent     = float.Parse(dictConent[i]["Value"]);
                
                // A repeated name keeps the later value.
                m_dictTextData[cCfg.m_sName] = cCfg;
            }
        }

        /// <summary>
        /// f_uNum
        /// 权重
        /// </summary>
        public int f_uNum
        {
            get
            {
                // The cast truncates toward zero: 2.9 gives 2 and -1.5 gives -1.
                return (int)m_fContent;
            }
        }

        public float f_fNum
        {
            get
            {
                return m_fContent;
            }
        }

        public static CSActivitiesValueCfg GetData(string sName)
        {
            if (m_dictTextData.ContainsKey(sName) == false)
            {
                Debug.LogError("ActivitiesValueCfg中不存在该索引：" + sName);
                return null;
            }
            return m_dictTextData[sName];
        }

        private string      m_sName;
        private float       m_fContent;

        private static Dictionary<string, CSActivitiesValueCfg> m_dictTextData = new Dictionary<string, CSActivitiesValueCfg>();
    };
}
