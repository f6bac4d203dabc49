/*
 * Loads the feature unlock table once, on first use, into two static maps: one from feature name
 * to the full row, and one from unlock condition text back to feature name. GetData answers by
 * feature name and GetOpenActionName by condition, and both return null for an unknown key. Each
 * row exposes its unlock type, condition, guide, icon and description text, and f_uOpenCondition
 * reads the condition as an integer.
 */
using System.Collections.Generic;
using GameEngine.Loader;

/// <summary>
/// 所有模式配置
/// </summary>
namespace GameLogic.Config
{
    /// <summary>
    /// 所有模式配置
    /// </summary>
    class CSActionOpenCfg
    {
        static CSActionOpenCfg()
        {
            Load("Guide/ActionOpenCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictConent = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < dictConent.Count; ++i)
            {
                CSActionOpenCfg cCfg = new CSActionOpenCfg();

                cCfg.m_sActionName = dictConent[i]["功能名称"];
                cCfg.m_sOpenActionType = dictConent[i]["开启类型"];
                cCfg.m_sOpenCondition = dictConent[i]["开启条件"];
                cCfg.m_sOpenGuide = dictConent[i]["开启指引"];
                cCfg.m_sShowIcon = dictConent[i]["图标"];
                cCfg.m_sActionDesc = dictConent[i]["描述"];
                cCfg.m_sConditionDesc = dictConent[i]["条件描述"];

                // The reverse map is keyed by the raw condition string, so two features with the
                // same condition leave only the later feature name, and "5" and "05" count as
                // different keys.
                m_dictOpenActionName[cCfg.m_sOpenCondition] = cCfg.m_sActionName;

                // A repeated feature name replaces the earlier row, while the earlier row's
                // condition entry stays in the reverse map.
                m_dictTextData[cCfg.m_sActionName] = cCfg;
            }
        }

        public static CSActionOpenCfg GetData(string sActionName)
        {
            if (m_dictTextData.ContainsKey(sActionName) == false)
            {
                return null;
            }

            return m_dictTextData[sActionName];
        }

        public static string GetOpenActionName(string sOpenCondition)
        {
            if (m_dictOpenActionName.ContainsKey(sOpenCondition) == false)
            {
                return null;
            }

            return m_dictOpenActionName[sOpenCondition];
        }

        /// <summary>
        /// f_sOpenActionType
        /// 开启类型
        /// </summary>
        public string f_sOpenActionType
        {
            get
            {
                return m_sOpenActionType;
            }
        }

        /// <summary>
        /// f_sOpenGuide
        /// 开启指引
        /// </summary>
        public string f_sOpenGuide
        {
            get
            {
                return m_sOpenGuide;
            }
        }

        /// <summary>
        /// f_sOpenCondition
        /// 开启条件
        /// </summary>
        public string f_sOpenCondition
        {
            get
            {
                return m_sOpenCondition;
            }
        }

        /// <summary>
        /// f_uOpenCondition
        /// 开启条件
        /// </summary>
        public int f_uOpenCondition
        {
            get
            {
                // The condition is parsed on every read rather than at load time, so a non-numeric
                // condition only throws FormatException when this property is used;
                // f_sOpenCondition still works for such rows.
                return int.Parse(m_sOpenCondition);
            }
        }

        /// <summary>
        /// f_sShowIcon
        /// 功能图标
        /// </summary>
        public string f_sShowIcon
        {
            get
            {
                return m_sShowIcon;
            }
        }

        /// <summary>
        /// f_sActionDesc
        /// 功能描述
        /// </summary>
        public string f_sActionDesc
        {
            get
            {
                return m_sActionDesc;
            }
        }

        /// <summary>
        /// f_sConditionDesc
        /// 条件描述
        /// </summary>
        public string f_sConditionDesc
        {
            get
            {
                return m_sConditionDesc;
            }
        }


        /// <summary>
        /// Maps a feature name to its row.
        /// </summary>
        private static Dictionary<string, CSActionOpenCfg> m_dictTextData = new Dictionary<string, CSActionOpenCfg>();
        
        /// <summary>
        /// index
        /// 功能名称
        /// </summary>
        private string m_sActionName;

        /// <summary>
        /// 开启类型
        /// </summary>
        private string m_sOpenActionType;

        /// <summary>
        /// 开启条件
        /// </summary>
        private string m_sOpenCondition;

        /// <summary>
        /// 图标
        /// </summary>
        private string m_sShowIcon;

        /// <summary>
        /// 描述
        /// </summary>
        private string m_sActionDesc;

        /// <summary>
        /// 条件描述
        /// </summary>
        private string m_sConditionDesc;

        /// <summary>
        /// 开启指引
        /// </summary>
        private string m_sOpenGuide;

        /// <summary>
        /// Maps a condition string to a feature name; Load fills it alongside m_dictTextData.
        /// </summary>
        private static Dictionary<string, string> m_dictOpenActionName = new Dictionary<string, string>();
        
        
    
    }
}
