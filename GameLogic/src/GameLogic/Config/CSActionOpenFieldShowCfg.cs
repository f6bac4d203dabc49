/*
 * Loads a text table once, in the static constructor, into a map from a field-open key to its
 * description string. GetActionOpenDesc returns null for unknown keys.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSActionOpenFieldShowCfg
    {
        private static Dictionary<string, string> m_dictTextData;

        static CSActionOpenFieldShowCfg()
        {
            m_dictTextData = new Dictionary<string, string>();
            Load("Guide/ActionOpenFieldShowCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> tempTable = CSCfgLoad.LoadTxtData(fileName);

            int len = tempTable.Count;
            // Row 0 is skipped, so data starts at row 1. A repeated key keeps the last row's
            // description.
            for (int i = 1; i < len; ++i)
            {
                CSActionOpenFieldShowCfg tempInfo = new CSActionOpenFieldShowCfg();

                tempInfo.m_sActionOpenField = tempTable[i]["关卡显示开启"];
                tempInfo.m_sActionDesc = tempTable[i]["显示描述"];

                m_dictTextData[tempInfo.m_sActionOpenField] = tempInfo.m_sActionDesc;
            }
        }

        private string m_sActionOpenField;
        private string m_sActionDesc;
        public static string GetActionOpenDesc(string sFieldID)
        {
            if (!m_dictTextData.ContainsKey(sFieldID))
            {
                return null;
            }
            return m_dictTextData[sFieldID];
        }

    }

}
