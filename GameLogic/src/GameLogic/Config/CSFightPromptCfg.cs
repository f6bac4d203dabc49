/*
 * Loads fight prompt entries (normal sprite, disabled sprite and text) from "Fight/FightPromptCfg"
 * once in the static constructor. The entries are keyed by name and returned by name.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSFightPromptCfg
    {
        string m_sName;           //名字
        string m_sNormalSprite;   //正常贴图
        string m_sDisableSprite;  //不可用贴图
        string m_sContent;        //文本内容

        /// <summary>
        /// Keyed by the name column. Duplicate names keep the last row.
        /// </summary>
        private static Dictionary<string, CSFightPromptCfg> m_dictTextData = new Dictionary<string, CSFightPromptCfg>();

		static CSFightPromptCfg()
		{
            Load("Fight/FightPromptCfg");
		}

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < data.Count; ++i)
            {
                CSFightPromptCfg cfg = new CSFightPromptCfg();

                cfg.m_sName = data[i]["名字"];
                cfg.m_sNormalSprite = data[i]["贴图"];
                cfg.m_sDisableSprite = data[i]["不可用贴图"];
                cfg.m_sContent = data[i]["显示文本内容"];
                
                m_dictTextData[cfg.m_sName] = cfg;
            }
        }

        // 通过配置名获取配置
        public static CSFightPromptCfg GetData(string sName)
		{
            // There is no existence check here. An unknown name throws KeyNotFoundException, while
            // several other tables in this folder return null instead.
            return m_dictTextData[sName];
		}

        //正常贴图
        public string f_sNormalSprite
        {
            get { return m_sNormalSprite;}
        }
        //不可用贴图
        public string f_sDisableSprite
        {
            get { return m_sDisableSprite ;}
        }
        //文本内容
        public string f_sContent
        {
            get { return m_sContent; }
        }
	}
}
