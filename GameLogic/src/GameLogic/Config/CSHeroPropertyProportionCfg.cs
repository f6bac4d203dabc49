/*
 * Loads per-hero attack, HP and avoid ratios plus five star-rising ratios from
 * Hero/HeroPropertyProportionCfg into a static dictionary keyed by hero name; the static
 * constructor fills it on first use. Callers fetch a row with GetData and read the ratios through
 * the properties or GetRisingStarRadio.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config {
class CSHeroPropertyProportionCfg {
    private string m_sName;

    private float m_fAtkRadio;

    private float m_fHpRadio;

    private float m_fAvdioRadio;

    /// <summary>
    /// Always holds five entries, and index 0 holds the column whose name starts with 1.
    /// </summary>
    private float[] m_arrRisingStarRadio;

    private static Dictionary<string, CSHeroPropertyProportionCfg> m_dictTextData;

    static CSHeroPropertyProportionCfg() {
        m_dictTextData = new Dictionary<string, CSHeroPropertyProportionCfg>();
        Load("Hero/HeroPropertyProportionCfg");
    }

    public static void Load(string fileName) {
        List<Dictionary<string, string>> list_dict = CSCfgLoad.LoadTxtData(fileName);
        // ignore table head
        for (int i = 1; i < list_dict.Count; i++) {
            CSHeroPropertyProportionCfg cCfg = new CSHeroPropertyProportionCfg();

            cCfg.m_sName = list_dict[i]["英雄名"];
            cCfg.m_fAtkRadio = float.Parse(list_dict[i]["攻击系数"]);
            cCfg.m_fHpRadio = float.Parse(list_dict[i]["生命系数"]);
            cCfg.m_fAvdioRadio = float.Parse(list_dict[i]["防御系数"]);

            float[] tempArr = new float[5];
            for (int num = 0; num < 5; num++) {
                // Column names are built from a 1-based prefix, so num 0 reads the column prefixed
                // 1 and num 4 reads the one prefixed 5. A missing column throws
                // KeyNotFoundException.
                string rising = System.String.Format("{0}升星比例", (num + 1));
                tempArr[num] = float.Parse(list_dict[i][rising]);
            }

            cCfg.m_arrRisingStarRadio = tempArr;

            m_dictTextData[cCfg.m_sName] = cCfg;
        }
    }

    public float f_fAtkRadio
    {
        get
        {
            return m_fAtkRadio;
        }
    }

    public float f_fHpRadio
    {
        get
        {
            return m_fHpRadio;
        }
    }

    public float f_fAvdioRadio
    {
        get
        {
            return m_fAvdioRadio;
        }
    }

    /// <summary>
    /// 根据星级读取该星级对应的成长系数
    /// 升1星，uStarLevel = 1，对应 m_arrRisingStarRadio[0], 升2星，uStarLevel = 2，对应m_arrRisingStarRadio[1], 以此类推；
    /// </summary>
    /// <param name="uStarLevel"> 升星星级</param>
    public float GetRisingStarRadio(int uStarLevel) {
        // Valid only for 1 to 5; for example, 3 reads index 2, while 0 or 6 throws
        // IndexOutOfRangeException.
        return m_arrRisingStarRadio[uStarLevel - 1];
    }

    /// <summary>
    /// An unknown name is logged and then throws KeyNotFoundException on the lookup below.
    /// </summary>
    public static CSHeroPropertyProportionCfg GetData(string sName) {
        if (!m_dictTextData.ContainsKey(sName)) {
            Debug.LogError("Hero/HeroPropertyProportionCfg : " + sName + " 没有配置");
        }
        return m_dictTextData[sName];
    }
}
}
