/*
 * Loads grid-count thresholds and their coefficients from Hero/SoldierGearsCoefficientCfg, keeping
 * a dictionary for lookup and a list of grid counts in file order. GetCfgCoefficient maps an
 * actual grid count to the coefficient of the nearest configured threshold not above it, and falls
 * back to 1 otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config {
//槽数量系数 配置
class CSSoldierGearsCoefficientCfg {
    private int m_uGridCount;
    private float m_fCoefficient;
    private static Dictionary<int, CSSoldierGearsCoefficientCfg> m_dictTextData;
    private static List<int> m_lstGrid;

    static CSSoldierGearsCoefficientCfg() {
        m_dictTextData = new Dictionary<int, CSSoldierGearsCoefficientCfg>();
        m_lstGrid = new List<int>();
        Load("Hero/SoldierGearsCoefficientCfg");
    }

    private static void Load(string fileName) {
        List<Dictionary<string, string>> list_dict = CSCfgLoad.LoadTxtData(fileName);
        // ignore table head
        for (int i = 1; i < list_dict.Count; i++) {
            CSSoldierGearsCoefficientCfg cCfg = new CSSoldierGearsCoefficientCfg();
            cCfg.m_uGridCount=int.Parse(list_dict[i]["格子数"]);
            cCfg.m_fCoefficient = float.Parse(list_dict[i]["系数"]);
            m_dictTextData[cCfg.m_uGridCount] = cCfg;
            m_lstGrid.Add(cCfg.m_uGridCount);
        }
    }

    /// <summary>
    /// 获取配置的系数
    /// </summary>
    public static float GetCfgCoefficient(int uRealGridCount) {
        if (uRealGridCount < 0)
            return 1;

        int value = 0;
        // Scans from the end of the list, so rows are expected in ascending grid count. Example
        // with 2, 4, 6: input 5 skips 6, matches 4 and returns its coefficient, while input 1
        // matches nothing and returns 1. A matched threshold of 0 also falls back to 1.
        for (int i = m_lstGrid.Count - 1; i >= 0; i--) {
            if (uRealGridCount >= m_lstGrid[i]) {
                value = m_lstGrid[i];
                break;
            }
        }
        if (value != 0)
            return GetData(value).f_fCoefficient;
        else
            return 1;
    }

    public static CSSoldierGearsCoefficientCfg GetData(int uDistance) {
        return m_dictTextData[uDistance];
    }

    public float f_fCoefficient
    {
        get
        {
            return m_fCoefficient;
        }
    }
}
}
