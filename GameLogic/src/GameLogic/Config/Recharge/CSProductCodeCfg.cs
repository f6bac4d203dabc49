/*
 * Maps each product display name to its product code string. The static constructor loads the
 * recharge product table on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config.Recharge
{
    class CSProductCodeCfg
    {
        private string m_sDisplayName;
        private string m_sProductCode;

        static Dictionary<string, CSProductCodeCfg> m_dicData = new Dictionary<string, CSProductCodeCfg>();

        static CSProductCodeCfg()
        {
            Load("Recharge/ProductCodeCfg");
        }

        /// <summary>
        /// Row 0 is skipped; each later row supplies the display-name and code columns.
        /// </summary>
        static void Load(string sFileName)
        {
            List<Dictionary<string, string>> file = CSCfgLoad.LoadTxtData(sFileName);

            for (int i = 1; i < file.Count; i++)
            {
                CSProductCodeCfg data = new CSProductCodeCfg();

                data.m_sDisplayName = file[i]["显示名"];
                data.m_sProductCode = file[i]["物品码"];

                // A repeated display name keeps the last row's code.
                m_dicData[data.m_sDisplayName] = data;
            }
        }

        //得到该物品的配置信息和对应信息的CSProductCodeCfg的实例
        public static CSProductCodeCfg GetData(string sDisplayName)
        {
            // A missing name is logged, and the indexer that follows then throws
            // KeyNotFoundException. Callers get no null to check.
            if(!m_dicData.ContainsKey(sDisplayName))
            {
                Debug.LogError("ProductCodeCfg配置表中没有该显示名:" + sDisplayName);
            }
            return m_dicData[sDisplayName];
        }

        public string f_sDisplayName
        {
            get { return m_sDisplayName; }
        }

        //得到物品码串
        public string f_sProductCode
        {
            get { return m_sProductCode; }
        }
    }
}
