/*
 * Loads the action limit table once, on first use, and groups rows by limit name, so one name can
 * carry several type, condition and parameter entries. GetLstData hands back the whole group, or
 * null for a name with no rows.
 */
using System.Collections.Generic;
using GameEngine.Loader;

/// <summary>
/// 游戏触发功能配置
/// </summary>
namespace GameLogic.Config
{
    /// <summary>
    /// 游戏限制型配置
    /// </summary>
    class CSActionLimitCfg
    {
        static CSActionLimitCfg()
        {
            Load("Fight/ActionLimitCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictConent = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < dictConent.Count; ++i)
            {
                CSActionLimitCfg data = new CSActionLimitCfg();
                data.m_sLimitName = dictConent[i]["限制名称"];
                data.m_sLimitType = dictConent[i]["限制类型"];
                // Condition and parameter are parsed with float.Parse, which follows the current
                // culture's decimal separator; a blank cell throws FormatException.
                data.m_sLimitCondition = float.Parse(dictConent[i]["限制条件"]);
                data.m_sLimitValue = float.Parse(dictConent[i]["限制参数"]);

                // A new name gets an empty list first, and rows then append in file order, so a
                // row's list position follows the file.
                if (m_dictTextData.ContainsKey(data.m_sLimitName) == false)
                {
                    m_dictTextData[data.m_sLimitName] = new List<CSActionLimitCfg>();
                }

                m_dictTextData[data.m_sLimitName].Add(data);
            }
        }

        /// <summary>
        /// f_sLimitName
        /// 限制名称
        /// </summary>
        public string f_sLimitName
        {
            get
            {
                return m_sLimitName;
            }
        }

        /// <summary>
        /// f_sLimitType
        /// 限制类型
        /// </summary>
        public string f_sLimitType
        {
            get
            {
                return m_sLimitType;
            }
        }

        /// <summary>
        /// f_sLimitCondition
        /// 限制条件
        /// </summary>
        public float f_sLimitCondition
        {
            get
            {
                return m_sLimitCondition;
            }
        }

        /// <summary>
        /// 限制参数
        /// </summary>
        public float f_sLimitValue
        {
            get
            {
                return m_sLimitValue;
            }
        }

        /// <summary>
        /// 获取列表型数据
        /// </summary>
        /// <param name="sName">限制名称</param>
        /// <returns></returns>
        public static List<CSActionLimitCfg> GetLstData(string sName)
        {
            if (m_dictTextData.ContainsKey(sName) == false)
            {
                return null;
            }

            // Returns the stored list itself, so a caller that adds or removes items changes what
            // later callers see.
            return m_dictTextData[sName];
        }

        /// <summary>
        /// 限制名称
        /// </summary>
        private string m_sLimitName;

        /// <summary>
        /// 限制类型
        /// </summary>
        private string m_sLimitType;

        /// <summary>
        /// 限制条件
        /// </summary>
        private float m_sLimitCondition;

        /// <summary>
        /// 限制参数
        /// </summary>
        private float m_sLimitValue;

        /// <summary>
        /// Maps a limit name to every row bearing that name.
        /// </summary>
        private static Dictionary<string, List<CSActionLimitCfg>> m_dictTextData = new Dictionary<string, List<CSActionLimitCfg>>();
    }
}
