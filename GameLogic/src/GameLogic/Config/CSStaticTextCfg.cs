/*
 * Loads the static text table when the class is first used, into a map from integer id to text and
 * description, and serves entries by id.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config
{
    /// <summary>
    /// 静态文本表配置信息类
    /// </summary>
    class CSStaticTextCfg
    {
        #region 配置表读取数据
        /// <summary>
        /// 静态文本表数据集合。
        /// </summary>
        static Dictionary<int, CSStaticTextCfg> m_dictTextData;

        /// <summary>
        /// 静态文本Id
        /// </summary>
        private int m_uId;
        /// <summary>
        /// 静态文本
        /// </summary>
        private string m_sStaticText;
        /// <summary>
        /// 静态描述
        /// </summary>
        private string m_sStaticDesc;
        #endregion

        /// <summary>
        /// 初始化静态数据。
        /// </summary>
        static CSStaticTextCfg()
        {
            m_dictTextData = new Dictionary<int, CSStaticTextCfg>();
            // The default table is loaded here; Load can be called again with another file to add
            // entries or replace those with matching ids.
            Load("Msg/StaticTextCfg");
        }

        /// <summary>
        /// 读取文件。
        /// </summary>
        /// <param name="fileName">文件名。</param>
        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> lstData = CSCfgLoad.LoadTxtData(fileName);

            // Index 0 of the returned list is skipped; records start at index 1.
            for (int i = 1; i < lstData.Count; i++)
            {
                CSStaticTextCfg data = new CSStaticTextCfg();
                // Id must be integer text, and a repeated id replaces the earlier row.
                data.m_uId = int.Parse(lstData[i]["Id"]);
                data.m_sStaticText = lstData[i]["文本信息"];
                data.m_sStaticDesc = lstData[i]["文本描述"];
                m_dictTextData[data.m_uId] = data;
            }
        }

        /// <summary>
        /// 获取数据。
        /// </summary>
        /// <param name="uId">静态文本ID</param>
        public static CSStaticTextCfg GetData(int uId)
        {
            // Uses the indexer, so an unknown id throws KeyNotFoundException rather than returning
            // null.
            return m_dictTextData[uId];
        }
        /// <summary>
        /// 静态文本
        /// </summary>
        public string f_sStaticText
        {
            get { return m_sStaticText; }
        }
    }
}
