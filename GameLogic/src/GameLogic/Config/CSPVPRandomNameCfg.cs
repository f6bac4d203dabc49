/*
 * Loads Fight/PVPRandomName rows, each an index with first, second and third name parts, into a
 * static dictionary keyed by index. It also appends every row's first part to PartOnelst. Because
 * the class has a static constructor, the first read of PartOnelst, GetData or GetKeys runs Load,
 * so the list is filled before any caller sees it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config {
class CSPVPRandomNameCfg
{
    private int m_sIndexKey;
    private string m_sIndexPVPFirstName;
    private string m_sIndexPVPSecondName;
    private string m_sIndexPVPThirdName;
    private static Dictionary<int, CSPVPRandomNameCfg> m_dictTextData;
    /// <summary>
    /// Keeps file order and duplicates, including the first parts of rows whose index a later row
    /// overwrote. Each extra Load call appends again.
    /// </summary>
    public static List<string> PartOnelst = new List<string>();

    static CSPVPRandomNameCfg() {
        m_dictTextData = new Dictionary<int, CSPVPRandomNameCfg>();
        Load("Fight/PVPRandomName");
    }

    public static void Load(string fileName) {
        List<Dictionary<string, string>> list_dict = CSCfgLoad.LoadTxtData(fileName);
        // ignore table head
        for (int i = 1; i < list_dict.Count; i++) {
            CSPVPRandomNameCfg cCfg = new CSPVPRandomNameCfg();
            cCfg.m_sIndexKey = int.Parse(list_dict[i]["Index"]);
            cCfg.m_sIndexPVPFirstName = list_dict[i]["FirstName"];
            cCfg.m_sIndexPVPSecondName = list_dict[i]["SecondName"];
            cCfg.m_sIndexPVPThirdName = list_dict[i]["ThirdName"];
            PartOnelst.Add(cCfg.m_sIndexPVPFirstName);
            m_dictTextData[cCfg.m_sIndexKey] = cCfg;
        }
    }

    public int f_sIndexKey
    {
        get
        {
            return m_sIndexKey;
        }
    }

    public string f_sIndexPVPFirstName
    {
        get
        {
            return m_sIndexPVPFirstName;
        }
    }

    public string f_sIndexPVPSecondName
    {
        get
        {
            return m_sIndexPVPSecondName;
        }
    }

    public string f_sIndexPVPThirdName
    {
        get
        {
            return m_sIndexPVPThirdName;
        }
    }

    /// <summary>
    /// Returns null for an unknown index instead of throwing.
    /// </summary>
    public static CSPVPRandomNameCfg GetData(int uIndex)
    {
        if (!m_dictTextData.ContainsKey(uIndex))
        {
            return null;
        }
        return m_dictTextData[uIndex];
    }
    
    /// <summary>
    /// Returns the dictionary's live key view, which changes with later Load calls; enumerating it
    /// while Load runs throws InvalidOperationException.
    /// </summary>
    public static Dictionary<int, CSPVPRandomNameCfg>.KeyCollection GetKeys() {
        return m_dictTextData.Keys;
    }
}
}
