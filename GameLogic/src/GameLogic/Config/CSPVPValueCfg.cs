/*
 * Maps keys from Fight/PVPValue to raw string values in a static dictionary filled by the static
 * constructor. Callers read either the text or a float parse of it.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config {
class CSPVPValueCfg
{
    private string m_sPVPKey;
    private string m_sPVPValue;

    private static Dictionary<string, CSPVPValueCfg> m_dictTextData;
    static CSPVPValueCfg()
    {
        m_dictTextData = new Dictionary<string, CSPVPValueCfg>();
        Load("Fight/PVPValue");
    }

    public static void Load(string fileName)
    {
        List<Dictionary<string, string>> list_dict = CSCfgLoad.LoadTxtData(fileName);
        // ignore table head
        for (int i = 1; i < list_dict.Count; i++)
        {
            CSPVPValueCfg cCfg = new CSPVPValueCfg();
            cCfg.m_sPVPKey = list_dict[i]["键值"];
            cCfg.m_sPVPValue = list_dict[i]["数值"];

            m_dictTextData[cCfg.m_sPVPKey] = cCfg;
        }
    }

    public string f_sPVPKey
    {
        get
        {
            return m_sPVPKey;
        }
    }

    public string s_sPVPValue
    {
        get
        {
            return m_sPVPValue;
        }
    }

    /// <summary>
    /// Parses on every access. A non-numeric value throws FormatException here, while s_sPVPValue
    /// still returns the text.
    /// </summary>
    public float f_fPVPValue
    {
        get
        {
            return float.Parse(m_sPVPValue);
        }
    }

    /// <summary>
    /// An unknown key returns null, with no log.
    /// </summary>
    public static CSPVPValueCfg GetData(string sName)
    {
        if (!m_dictTextData.ContainsKey(sName))
        {
            return null;
        }

        return m_dictTextData[sName];
    }
}
}
