/*
 * Loads race bond bonuses from "Hero/RaceYokePropertyCfg" into a two-level map: race name, then
 * bond count, then an instance holding property name to value. Rows with the same race and count
 * merge into one instance, each adding or overwriting one property. GetDataByRaceCount takes how
 * many units of a race are present, picks the highest configured count not above it, and returns
 * that tier's properties.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSRaceYokePropertyCfg
    {
        //种族名称 羁绊属性 属性值
        private Dictionary<string, int> m_dictYokePro = new Dictionary<string, int>();

        //得到属性－种族
        public Dictionary<string, int> f_dictYokePro
        {
            get { return m_dictYokePro; }
        }
        //key为种族名称
        private static Dictionary<string, Dictionary<int, CSRaceYokePropertyCfg>> m_dictTextData = new Dictionary<string, Dictionary<int, CSRaceYokePropertyCfg>>();
        static CSRaceYokePropertyCfg()
        {
            Load("Hero/RaceYokePropertyCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < data.Count; ++i)
            {
                string sRaceName = data[i]["种族名称"];       //种族名称
                int uYokeCount = int.Parse(data[i]["羁绊数量"]);      //羁绊数量
                string sProperty = data[i]["羁绊属性"];       //羁绊属性
                int uValue = int.Parse(data[i]["属性值"]);    //属性值

                // The inner map and the instance are created on first sight. Later rows for the
                // same race and count then add to them instead of replacing them.
                if (!m_dictTextData.ContainsKey(sRaceName))
                {
                    m_dictTextData[sRaceName] = new Dictionary<int, CSRaceYokePropertyCfg>();
                }
                if (!m_dictTextData[sRaceName].ContainsKey(uYokeCount))
                {
                    m_dictTextData[sRaceName][uYokeCount] = new CSRaceYokePropertyCfg();
                }
                CSRaceYokePropertyCfg cfg = m_dictTextData[sRaceName][uYokeCount];
                // A repeated property within one tier keeps the value from the last row.
                cfg.m_dictYokePro[sProperty] = uValue;
            }
        }

        #region 获取信息
        /// <summary>
        /// Searches downward from uRaceCount to 1 for the first configured count. With tiers 2 and
        /// 4, a count of 3 gives 2, 5 gives 4 and 1 gives 0. An unknown race, or a count below
        /// every tier (including zero or negative), also gives 0.
        /// </summary>
        public static int GetYokeCount(string sRace, int uRaceCount)
        {
            int uYokeRaceCount = 0;
            if (m_dictTextData.ContainsKey(sRace))
            {
                for (int i = uRaceCount; i >= 1; --i)
                {
                    if (m_dictTextData[sRace].ContainsKey(i))
                    {
                        uYokeRaceCount = i;
                        break;
                    }
                }
            }
            return uYokeRaceCount;
        }
        public static CSRaceYokePropertyCfg GetDataByRaceCount(string sRace, int uRaceCount)
        {
            int uYokeRaceCount = GetYokeCount(sRace, uRaceCount);
            if (uYokeRaceCount == 0)
            {
                return null;
            }
            if (m_dictTextData.ContainsKey(sRace) && m_dictTextData[sRace].ContainsKey(uYokeRaceCount))
            {
                return m_dictTextData[sRace][uYokeRaceCount];
            }
            return null;
        }
        /// <summary>
        /// Exact match only. Unlike GetDataByRaceCount, a count between two tiers returns null.
        /// </summary>
        public static CSRaceYokePropertyCfg GetDataByYokeCount(string sRace, int uYokeCount)
        {
            if (m_dictTextData.ContainsKey(sRace) && m_dictTextData[sRace].ContainsKey(uYokeCount))
            {
                return m_dictTextData[sRace][uYokeCount];
            }
            return null;
        }
        #endregion
    }
}
