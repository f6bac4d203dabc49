/*
 * Reads named numeric values for the growth fund into a dictionary keyed by their index string.
 * GetData returns a row by that string, or logs an error and returns null. Each value is kept as a
 * float and exposed both as a float and as an int.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config.Recharge
{
    /// <summary>
    /// 成长基金数值配置（#S-1029禁止改动，需求仅更改配置表orjson数据）
    /// </summary>
    class CSGrowupFundValueCfg 
    {
        /// <summary>
        /// 索引
        /// </summary>
        private string m_sIndex;
        /// <summary>
        /// 值
        /// </summary>
        private float m_fValue;

        // 文件数据字典 
        static private Dictionary<string, CSGrowupFundValueCfg> m_dictTextData;

        //  构造初始化
        static CSGrowupFundValueCfg()
        {
            m_dictTextData = new Dictionary<string, CSGrowupFundValueCfg>();

            // 文本数据载入
            Load("Recharge/GrowupFundValueCfg");
        }

        // 导入数据文件
        public static void Load(string sFileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(sFileName);
            // Skips record 0; a repeated index keeps the later value.
            for (int i = 1; i < records.Count; ++i)
            {
                // 一行数据
                Dictionary<string, string> oneRecord = records[i];

                CSGrowupFundValueCfg info = new CSGrowupFundValueCfg();

                // The index is stored as text, so "01" and "1" are different keys.
                info.m_sIndex = oneRecord["索引"];
                info.m_fValue = float.Parse(oneRecord["值"]);
                m_dictTextData[info.m_sIndex] = info;
            }
        }

        // 外部访问接口
        public static CSGrowupFundValueCfg GetData(string sIndex)
        {
            if (!m_dictTextData.ContainsKey(sIndex))
            {
                Debug.LogError("GrowupFundValueCfg中不存在该索引：" + sIndex);
                return null;
            }
            return m_dictTextData[sIndex];
        }
        // 成员属性
        public int f_uValue
        {
            // The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
            get { return (int)m_fValue; }
        }
        public float f_fValue
        {
            get { return m_fValue; }
        }
    }
}
