/*
 * Loads dialog triggers per level from "Guide/DialogTriggerCfg" in the static constructor, keyed
 * by level name. It answers whether a level has a storyline, a start dialog or an end dialog.
 * Level-end dialog entries go into a separate static list in row order, one per row, with no link
 * back to the level they came from.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSDialogTriggerCfg
    {
        string m_sFieldName;        // 关卡名
        string m_sStartDialog;      // 开始对话
        string m_sEndDialog;        // 结束对话
        /// <summary>
        /// One entry per level name. A repeated name overwrites the earlier row.
        /// </summary>
        private static Dictionary<string, CSDialogTriggerCfg> m_dictTextData = new Dictionary<string, CSDialogTriggerCfg>();
        /// <summary>
        /// Gets one entry for every data row, including empty cells and repeated levels. Its count
        /// follows the row count, not the dictionary count.
        /// </summary>
        static List<string> m_lstEndCommunication = new List<string>();

        static CSDialogTriggerCfg()
		{
            Load("Guide/DialogTriggerCfg");
		}

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < data.Count; ++i)
            {
                CSDialogTriggerCfg cfg = new CSDialogTriggerCfg();

                cfg.m_sFieldName = data[i]["关卡"];
                cfg.m_sStartDialog = data[i]["开始对话"];
                cfg.m_sEndDialog = data[i]["结束对话"];

                m_lstEndCommunication.Add(data[i]["关卡结束对话"]);
                m_dictTextData[cfg.m_sFieldName] = cfg;
            }
        }

        // 通过配置名获取配置
        public static CSDialogTriggerCfg GetData(string sName)
		{
			if (!m_dictTextData.ContainsKey(sName))
			{
				return null;
			}

			return m_dictTextData[sName];
		}

        public static bool HasStoryLine(string sFieldName)
        {
            return m_dictTextData.ContainsKey(sFieldName);
        }

        /// <summary>
        /// True only when the level is known and its start dialog text is non-empty. An unknown
        /// level gives false rather than throwing.
        /// </summary>
        public static bool HasStartDialog(string sFieldName)
        {
            if(m_dictTextData.ContainsKey(sFieldName) && m_dictTextData[sFieldName].m_sStartDialog != "")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reads through the f_sEndDialog property, so a value assigned through its setter at
        /// runtime is what this check sees.
        /// </summary>
        public static bool HasEndDialog(string sFieldName)
        {
            if(m_dictTextData.ContainsKey(sFieldName) && m_dictTextData[sFieldName].f_sEndDialog != "")
            {
                return true;
            }
            return false;
        }

        //关卡结束对话可能有多条所以，添加新的属性
        public static List<string> f_lstEndCommunication
        {
            get { return m_lstEndCommunication; }
        }
        public string f_sStartDialog
        {
            get { return m_sStartDialog; }
            set { m_sStartDialog = value; }
        }
        public string f_sEndDialog
        {
            get { return m_sEndDialog; }
            set { m_sEndDialog = value; }
        }
	}
}
