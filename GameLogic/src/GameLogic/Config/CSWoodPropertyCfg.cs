/*
 * Stores the HP of each wood piece in a two-level table, first by wood level and then by index
 * within that level, so one level can hold several pieces with different HP. Load creates the
 * inner dictionary for each new level as it first appears. GetData checks both levels and logs an
 * error and returns null when either key is missing.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 巨木血量配置
    /// </summary>
    class CSWoodPropertyCfg
    {
        /// <summary>
        /// 巨木等级
        /// </summary>
        private int m_uLevel;
        /// <summary>
        /// 巨木下标
        /// </summary>
        private int m_uIndex;
        /// <summary>
        /// 巨木血量
        /// </summary>
        private float m_fHp;
        // 成员属性
        public float f_fHp
        {
            get { return m_fHp; }
        }
     
        // 文件数据字典
        static private Dictionary<int, Dictionary<int, CSWoodPropertyCfg>> m_dictTextData;

        // 静态构造初始化
        static CSWoodPropertyCfg()
        {
            m_dictTextData = new Dictionary<int, Dictionary<int, CSWoodPropertyCfg>>();

            // 文本数据载入
            Load("Activities/WoodPropertyCfg");
        }

        // 导入数据文件
        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < records.Count; ++i)
            {
                // 一行数据
                Dictionary<string, string> oneRecord = records[i];
                CSWoodPropertyCfg info = new CSWoodPropertyCfg();
                info.m_uLevel = int.Parse(oneRecord["木头等级"]);
                info.m_uIndex = int.Parse(oneRecord["木头下标"]);
                info.m_fHp = float.Parse(oneRecord["木头血量"]);

                // 字典中没有该等级对应字典集合，则创建
                if (!m_dictTextData.ContainsKey(info.m_uLevel))
                    m_dictTextData[info.m_uLevel] = new Dictionary<int, CSWoodPropertyCfg>();
                // Rows for a level are grouped even when they are not adjacent in the file: rows
                // (2,0) and (2,1) both land in the level-2 dictionary, and a repeated (level,
                // index) pair keeps the later HP.
                m_dictTextData[info.m_uLevel][info.m_uIndex] = info;
            }
        }
        
        // 外部访问接口
        public static CSWoodPropertyCfg GetData(int uLevel,int uIndex)
        {
            if(!m_dictTextData.ContainsKey(uLevel))
            {
                Debug.LogError("WoodPropertyCfg中不存在木头等级：" + uLevel);
                return null;
            }
            // Reached only when the level exists, so this message names both the level and the
            // missing index.
            if (!m_dictTextData[uLevel].ContainsKey(uIndex))
            {
                Debug.LogError("WoodPropertyCfg中不存在木头等级：" + uLevel + "木头下标" + uIndex);
                return null;
            }
            return m_dictTextData[uLevel][uIndex];
        }
    }
}
