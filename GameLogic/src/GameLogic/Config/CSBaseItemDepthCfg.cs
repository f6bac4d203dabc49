/*
 * Loads a table that maps depth gear numbers to layer depth values once, on first use. GetData
 * returns the row for a gear, or logs and returns null, and f_uDepth gives that row's depth.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

/// <summary>
/// 所有道具名称索引配置
/// </summary>
namespace GameLogic.Config
{
    /// <summary>
    /// 游戏设置
    /// </summary>
    class CSBaseItemDepthCfg
    {
        static CSBaseItemDepthCfg()
        {
            Load("Item/BaseItemDepthCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictConent = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < dictConent.Count; ++i)
            {
                CSBaseItemDepthCfg cCfg = new CSBaseItemDepthCfg();
                // Both columns use int.Parse, so a blank or non-integer cell throws
                // FormatException.
                cCfg.m_uDepthGears = int.Parse(dictConent[i]["档位"]);
                cCfg.m_uDepth = int.Parse(dictConent[i]["层级深度"]);
                
                // A repeated gear keeps the later row.
                m_dictTextData[cCfg.m_uDepthGears] = cCfg;
            }
        }

        public static CSBaseItemDepthCfg GetData(int sIndex)
        {
            if (m_dictTextData.ContainsKey(sIndex) == false)
            {
                Debug.LogError("BaseItemScaleCfg 中不存在索引为 [" + sIndex + "]的配置");
                // Callers must check for null here before reading f_uDepth.
                return null;
            }

            return m_dictTextData[sIndex];
        }

        public int f_uDepth
        {
            get { return m_uDepth; }
        }

        /// <summary>
        /// 深度档位
        /// </summary>
        private int m_uDepthGears;

        /// <summary>
        /// 深度
        /// </summary>
        private int m_uDepth;

        // <DepthGears, CSBaseItemDepthCfg>
        private static Dictionary<int, CSBaseItemDepthCfg> m_dictTextData = new Dictionary<int, CSBaseItemDepthCfg>();

    }
}
