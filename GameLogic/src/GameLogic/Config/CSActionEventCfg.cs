/*
 * Loads the game event table once, on first use, and keeps each row's name, type and parameter
 * string in a map keyed by event name. GetData returns the row, and GetLstData splits the
 * parameter into a list of strings. Both return null for an unknown name instead of throwing.
 */
using System.Collections.Generic;
using GameEngine.Loader;

/// <summary>
/// 游戏事件配置
/// </summary>
namespace GameLogic.Config
{
    /// <summary>
    /// 游戏事件配置
    /// </summary>
    class CSActionEventCfg
    {
        static CSActionEventCfg()
        {
            Load("Guide/ActionEvent");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictConent = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped; a later row with the same event name overwrites the earlier one.
            for (int i = 1; i < dictConent.Count; ++i)
            {
                CSActionEventCfg data = new CSActionEventCfg();
                data.m_sActionEventName = dictConent[i]["事件名称"];
                data.m_sActionEventType = dictConent[i]["事件类型"];
                data.m_sActionEventValue = dictConent[i]["事件参数"];

                // When the parameter contains a comma, its first and last characters are cut off,
                // so a 7-character value keeps its middle 5 characters. A value without a comma is
                // stored unchanged.
                if (data.m_sActionEventValue.Contains(",") == true)
                {
                    data.m_sActionEventValue = data.m_sActionEventValue.Substring(1, data.m_sActionEventValue.Length - 2);
                }

                m_dictTextData[data.m_sActionEventName] = data;
            }
        }

        /// <summary>
        /// f_sActionEventName
        /// 游戏事件名字
        /// </summary>
        public string f_sActionEventName
        {
            get
            {
                return m_sActionEventName;
            }
        }

        /// <summary>
        /// f_sActionEventType 
        /// 游戏事件类型
        /// </summary>
        public string f_sActionEventType
        {
            get
            {
                return m_sActionEventType;
            }
        }

        /// <summary>
        /// f_sActionEventValue 
        /// 游戏事件参数
        /// </summary>
        public string f_sActionEventValue
        {
            get
            {
                return m_sActionEventValue;
            }
        }

        public static CSActionEventCfg GetData(string sName)
        {
            if (m_dictTextData.ContainsKey(sName) == false)
            {
                return null;
            }
            return m_dictTextData[sName];
        }


        /// <summary>
        /// 获取列表型数据
        /// </summary>
        /// <param name="sName">事件名</param>
        /// <returns></returns>
        public static List<string> GetLstData(string sName)
        {
            if (m_dictTextData.ContainsKey(sName) == false)
            {
                return null;
            }
            string sValue = m_dictTextData[sName].f_sActionEventValue;
            // Split keeps empty entries, so a value with no comma gives a one-item list, and
            // "a,,b" gives three items with an empty middle one.
            string[] strcut = sValue.Split(',');
            List<string> lst = new List<string>();
            for (int i = 0; i < strcut.Length; ++i)
            {
                lst.Add(strcut[i]);
            }
            return lst;
        }

        /// <summary>
        /// 游戏事件名字
        /// </summary>
        private string m_sActionEventName;

        /// <summary>
        /// 游戏事件类型
        /// </summary>
        private string m_sActionEventType;

        /// <summary>
        /// 游戏事件参数
        /// </summary>
        private string m_sActionEventValue;

        /// <summary>
        /// Maps an event name to its row; a later duplicate name replaces the earlier row.
        /// </summary>
        private static Dictionary<string, CSActionEventCfg> m_dictTextData = new Dictionary<string, CSActionEventCfg>();
    };
}
