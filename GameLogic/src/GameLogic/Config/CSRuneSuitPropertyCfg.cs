/*
 * Loads rune suit bonuses from "Item/Rune/RuneSuitPropertyCfg": one property type and four effect
 * values per suit name. GetProValue sums those values for a given number of equipped pieces.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSRuneSuitPropertyCfg
    {
        static Dictionary<string, CSRuneSuitPropertyCfg> m_dictTextData = new Dictionary<string, CSRuneSuitPropertyCfg>();
        string m_sSuitName;
        string m_sProType;
        float[] m_arrProValue;

        static CSRuneSuitPropertyCfg()
        {
            Load("Item/Rune/RuneSuitPropertyCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < data.Count; ++i)
            {
                CSRuneSuitPropertyCfg cfg = new CSRuneSuitPropertyCfg();
                cfg.m_sSuitName = data[i]["套装名称"];
                cfg.m_sProType = data[i]["属性"];

                // Always four values, read from effect columns 1 to 4. A missing or non-numeric
                // cell throws.
                float[] arrProValue = new float[4];
                for (int j = 0; j < 4; ++j)
                {
                    arrProValue[j] = float.Parse(data[i]["效果" + (j + 1)]);
                }
                cfg.m_arrProValue = arrProValue;
                // A repeated suit name keeps only the last row's property and values.
                m_dictTextData[cfg.m_sSuitName] = cfg;
            }
        }
        public string f_sRuneName
        {
            get { return m_sSuitName; }
        }
        public string f_sProType
        {
            get { return m_sProType; }
        }
        public float[] f_arrProValue
        {
            get { return m_arrProValue; }
        }
        /// <summary>
        /// Adds the first uCount values. With [10,5,5,20], a count of 2 gives 15 and 4 gives 40.
        /// Zero or a negative count gives 0, and a count above 4 sums all four.
        /// </summary>
        public float GetProValue(int uCount)
        {
            float fProValue = 0;
            for (int i = 0; i < m_arrProValue.Length; ++i)
            {
                if (i < uCount)
                {
                    fProValue += m_arrProValue[i];
                }
            }
            return fProValue;
        }
        public static CSRuneSuitPropertyCfg GetData(string sSuitName)
        {
            // An unknown suit name throws KeyNotFoundException.
            return m_dictTextData[sSuitName];
        }
    }
}
