/*
 * Reads Hero/HeroFetterCfg into a static dictionary keyed by hero name, with one object per data
 * row holding four fetter values, a leadership value and a raw get-way string. The static
 * constructor runs Load the first time the class is used, so GetData and the properties see only
 * what that load, or a later explicit Load call, put in the dictionary. While each row is read,
 * GetLoadWay splits the get-way string into the array returned by f_ArrsGetLoadWay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config {
class CSHeroFetterCfg {
    private string m_sHeroName;
    private int m_uTwoFetterValue;
    private int m_uThreeFetterValue;
    private int m_uFourFetterValue;
    private int m_uFiveFetterValue;
    private int m_uHeroLeaderShipValue;
    private string m_sHeroGetWay;
    private string[] m_ArrsGetLoadWay;


    private static Dictionary<string, CSHeroFetterCfg> m_dictTextData;
    static CSHeroFetterCfg() {
        m_dictTextData = new Dictionary<string, CSHeroFetterCfg>();
        Load("Hero/HeroFetterCfg");
    }

    public static void Load(string fileName) {
        List<Dictionary<string, string>> list_dict = CSCfgLoad.LoadTxtData(fileName);
        // ignore table head
        for (int i = 1; i < list_dict.Count; i++) {
            CSHeroFetterCfg cCfg = new CSHeroFetterCfg();
            cCfg.m_sHeroName = list_dict[i]["兵种名字"];
            // int.Parse throws FormatException on an empty or non-numeric cell, which stops the
            // load partway and leaves the earlier rows in the dictionary.
            cCfg.m_uTwoFetterValue = int.Parse(list_dict[i]["二人羁绊关系"]);
            cCfg.m_uThreeFetterValue = int.Parse(list_dict[i]["三人羁绊关系"]);
            cCfg.m_uFourFetterValue = int.Parse(list_dict[i]["四人羁绊关系"]);
            cCfg.m_uFiveFetterValue = int.Parse(list_dict[i]["五人羁绊关系"]);
            cCfg.m_uHeroLeaderShipValue = int.Parse(list_dict[i]["兵种领导力"]);
            cCfg.m_sHeroGetWay = list_dict[i]["兵种获取路径"];
            //解析兵种获取路径组
            cCfg.GetLoadWay(cCfg.m_sHeroGetWay);

            // A later row with the same hero name replaces the earlier one.
            m_dictTextData[cCfg.m_sHeroName] = cCfg;
        }
    }

    /// <summary>
    /// Example: for (a,b,) the first and last characters are cut off, the rest splits into a, b and
    /// an empty last piece, and that piece is dropped, giving two entries. Only the last piece is
    /// checked, so empty pieces elsewhere stay. A value with no comma is kept whole, with nothing
    /// stripped.
    /// </summary>
    private void GetLoadWay(string sGetLoadWay) {
        if (sGetLoadWay.Contains(",")) {
            sGetLoadWay = sGetLoadWay.Substring(1, sGetLoadWay.Length - 2);
            string[] loadWayArray = sGetLoadWay.Split(new char[] { ',' });
            int iLength = loadWayArray[loadWayArray.Length - 1].Length == 0 ?
                loadWayArray.Length - 1:loadWayArray.Length ;
            m_ArrsGetLoadWay = new string[iLength];
            for (int i = 0; i < iLength; i++) {
                m_ArrsGetLoadWay[i] = loadWayArray[i];
            }
            return;
        } else
            m_ArrsGetLoadWay = new string[] { sGetLoadWay };
    }

    /// <summary>
    /// Indexes directly, so an unknown name throws KeyNotFoundException.
    /// </summary>
    public static CSHeroFetterCfg GetData(string sHeroName) {
            return m_dictTextData[sHeroName];
    }

    public string[] f_ArrsGetLoadWay
    {
        get
        {
            return m_ArrsGetLoadWay;

        }
    }

    public int f_uTwoFetterValue
    {
        get
        {
            return m_uTwoFetterValue;
        }
    }

    public int f_uHeroLeaderShipValue
    {
        get
        {
            return m_uHeroLeaderShipValue;
        }
    }

    public string f_sHeroName
    {
        get
        {
            return m_sHeroName;
        }
    }

    public int f_uThreeFetterValue
    {
        get
        {
            return m_uThreeFetterValue;
        }
    }

    public int f_uFourFetterValue
    {
        get
        {
            return m_uFourFetterValue;
        }
    }

    public int f_uFiveFetterValue
    {
        get
        {
            return m_uFiveFetterValue;
        }
    }

    public string f_sHeroGetWay
    {
        get
        {
            return m_sHeroGetWay;
        }
    }
}
}
