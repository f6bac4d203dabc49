/*
 * Loads per-level base stats from Hero/HeroLevelBasePropertyCfg into two static dictionaries keyed
 * by level. Each row yields one object for the player side and one for the enemy side, each filled
 * from its own three columns. Values are kept as raw strings and parsed to float only when
 * GetProperty asks for them, and GetData and GetEnemyData pick which of the two objects a caller
 * gets.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;
using GameLogic.ConcretEntity.Character.Property;

namespace GameLogic.Config {
class CSHeroLevelBasePropertyCfg
{
    private int m_uLevel;

    /// <summary>
    /// Keyed by EProperty cast to int, this holds the raw cell text for MaxHp, ATK and Avoid.
    /// </summary>
    private Dictionary<int, string> m_dicProperty = new Dictionary<int, string>();
    private Dictionary<int, string> m_dicEnemyProperty = new Dictionary<int, string>();

    private static Dictionary<int, CSHeroLevelBasePropertyCfg> m_dictTextData;
    private static Dictionary<int, CSHeroLevelBasePropertyCfg> m_dictEnemyTextData;

    static CSHeroLevelBasePropertyCfg() {
        m_dictTextData = new Dictionary<int, CSHeroLevelBasePropertyCfg>();
        m_dictEnemyTextData = new Dictionary<int, CSHeroLevelBasePropertyCfg>();
        Load("Hero/HeroLevelBasePropertyCfg");
    }

    public static void Load(string fileName) {
        List<Dictionary<string, string>> list_dict = CSCfgLoad.LoadTxtData(fileName);
        // ignore table head
        for (int i = 1; i < list_dict.Count; i++) {
            CSHeroLevelBasePropertyCfg cCfg = new CSHeroLevelBasePropertyCfg();

            cCfg.m_uLevel = int.Parse(list_dict[i]["等级"]);
            cCfg.m_dicProperty.Add((int)EProperty.eP_MaxHp, list_dict[i]["生命"]);
            cCfg.m_dicProperty.Add((int)EProperty.eP_ATK, list_dict[i]["攻击"]);
            cCfg.m_dicProperty.Add((int)EProperty.eP_Avoid, list_dict[i]["防御"]);

            CSHeroLevelBasePropertyCfg cCfgEnemy = new CSHeroLevelBasePropertyCfg();
            cCfgEnemy.m_uLevel = cCfg.m_uLevel;
            // The enemy values also go into m_dicProperty, on their own object, so GetProperty
            // reads them the same way as the player ones.
            cCfgEnemy.m_dicProperty.Add((int)EProperty.eP_MaxHp, list_dict[i]["敌方生命"]);
            cCfgEnemy.m_dicProperty.Add((int)EProperty.eP_ATK, list_dict[i]["敌方攻击"]);
            cCfgEnemy.m_dicProperty.Add((int)EProperty.eP_Avoid, list_dict[i]["敌方防御"]);

            // A repeated level replaces the earlier entry in both dictionaries.
            m_dictTextData[cCfg.m_uLevel] = cCfg;
            m_dictEnemyTextData[cCfg.m_uLevel] = cCfgEnemy;
        }
    }

    /// <summary>
    /// A property outside the three stored ones returns 0. A stored cell that is not a number
    /// throws FormatException here, not at load.
    /// </summary>
    public float GetProperty(EProperty ePro) {
        if (m_dicProperty.ContainsKey((int)ePro))
            return float.Parse(m_dicProperty[(int)ePro]);
        return 0;
    }

    /// <summary>
    /// A missing level is logged, and the indexer after it then throws KeyNotFoundException;
    /// GetEnemyData behaves the same way.
    /// </summary>
    public static CSHeroLevelBasePropertyCfg GetData(int uLevel) {
        if (!m_dictTextData.ContainsKey(uLevel))
        {
            Debug.LogError("Hero/HeroLevelBasePropertyCfg : " + uLevel + " 没有配置");
        }

        return m_dictTextData[uLevel];
    }

    public static CSHeroLevelBasePropertyCfg GetEnemyData(int uLevel) {
        if (!m_dictEnemyTextData.ContainsKey(uLevel))
        {
            Debug.LogError("Hero/HeroLevelBasePropertyCfg : " + uLevel + " 没有配置");
        }

        return m_dictEnemyTextData[uLevel];
    }
}
}
