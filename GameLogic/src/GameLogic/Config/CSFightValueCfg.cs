/*
 * Reads the user fight-value table into three static lookups: a row-order list of fight values, a
 * map from each fight value to the number of seats it unlocks, and a map from each fight value to
 * its row object. The static constructor runs Load on first use of the class. Load clears the two
 * public maps but not the row-object map, so a second load overwrites matching fight values and
 * keeps the others.
 */
using UnityEngine;
using System.Collections.Generic;

using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSFightValueCfg
    {
        private float m_fFightValueData;                     //战斗力数据
        private float m_fSetSeatNum;                         //增加位置数
        public static Dictionary<float, float> ms_fHeroFightData = new Dictionary<float, float>();
        public static Dictionary<float, float> ms_fHeroFightValueIndex = new Dictionary<float, float>();
        //文本数据
        private static Dictionary<float, CSFightValueCfg> m_dictTextData = new Dictionary<float, CSFightValueCfg>();

        static CSFightValueCfg()
        {
            Load("user/UserFightValueCfg");
        }

        public static void Load(string fileName)
        {
            ms_fHeroFightValueIndex.Clear();
            ms_fHeroFightData.Clear();
            // Row 0 is skipped and data starts at row 1, while num starts at 0. So fight values
            // 100 and 200 in the first two data rows become index entries 0→100 and 1→200.
            List<Dictionary<string, string>> file = CSCfgLoad.LoadTxtData(fileName);
            int num = 0;
            for (int i = 1; i < file.Count; i++)
            {
                CSFightValueCfg data = new CSFightValueCfg();

                data.m_fFightValueData = float.Parse(file[i]["战斗力值"]);
                data.m_fSetSeatNum = float.Parse(file[i]["解锁位置数"]);
                ms_fHeroFightValueIndex.Add(num, data.m_fFightValueData);
                num++;
                // Add throws on a repeated fight value, which ends the load at that row. The
                // row-object map below uses the indexer instead.
                ms_fHeroFightData.Add(data.m_fFightValueData, data.m_fSetSeatNum);
                m_dictTextData[data.m_fFightValueData] = data;
            }
        }

        public float f_fFightValueData
        {
            get { return m_fFightValueData; }
        }

        //得到设置的位置数
        public float f_fSetSeatNum
        {
            get { return m_fSetSeatNum; }
        }

        public static CSFightValueCfg GetData(float sName)
        {
            if (!m_dictTextData.ContainsKey(sName))
            {
                Debug.LogError("UserValueCfg中不存在该索引：" + sName);
                return null;
            }
            return m_dictTextData[sName];
        }
    }
}
