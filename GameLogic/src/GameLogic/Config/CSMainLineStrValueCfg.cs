/*
 * Maps names from Scene/MainLineStrValue to string values, loaded into a static dictionary by the
 * static constructor on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config {
class CSMainLineStrValueCfg
{
    private string m_sName;
    private string m_sContent;

    private static Dictionary<string, CSMainLineStrValueCfg> m_dictTextData;

    static CSMainLineStrValueCfg() {
        m_dictTextData = new Dictionary<string, CSMainLineStrValueCfg>();
        Load("Scene/MainLineStrValue");
    }

    public static void Load(string fileName) {
        List<Dictionary<string, string>> list_dict = CSCfgLoad.LoadTxtData(fileName);
        // ignore table head
        for (int i = 1; i < list_dict.Count; i++) {
            CSMainLineStrValueCfg cCfg = new CSMainLineStrValueCfg();

            cCfg.m_sName = list_dict[i]["Name"];
            cCfg.m_sContent = list_dict[i]["Value"];

            // A repeated name replaces the earlier row.
            m_dictTextData[cCfg.m_sName] = cCfg;
        }
    }

    public string SContent
    {
        get
        {
            return m_sContent;
        }
    }

    /// <summary>
    /// A missing name is logged and yields null instead of throwing, so callers must check the
    /// result before reading SContent.
    /// </summary>
    public static CSMainLineStrValueCfg GetData(string sName)
    {
        if (!m_dictTextData.ContainsKey(sName))
        {
            Debug.LogError("CSBattleValueCfg中不存在该索引：" + sName);
            return null;
        }

        return m_dictTextData[sName];
    }
}
}
