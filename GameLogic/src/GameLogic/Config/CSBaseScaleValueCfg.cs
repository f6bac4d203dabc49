/*
 * Loads a table that maps string indexes to scale values once, on first use. GetData returns the
 * row for an index, or logs and returns null, and f_fItemScale gives that row's scale.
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
    class CSBaseScaleValueCfg
    {
        static CSBaseScaleValueCfg()
        {
            Load("Item/BaseScaleValueCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictConent = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < dictConent.Count; ++i)
            {
                CSBaseScaleValueCfg cCfg = new CSBaseScaleValueCfg();
                cCfg.m_sIndex = dictConent[i]["字符串索引"];
                // float.Parse follows the current culture and throws on a blank cell.
                cCfg.m_fItemScale = float.Parse(dictConent[i]["缩放值"]);
                
                // Lookup is case-sensitive because the dictionary uses the default string
                // comparer, and a repeated index keeps the later row.
                m_dictTextData[cCfg.m_sIndex] = cCfg;
            }
        }

        public static CSBaseScaleValueCfg GetData(string sIndex)
        {
            if (m_dictTextData.ContainsKey(sIndex) == false)
            {
                Debug.LogError("BaseItemScaleCfg 中不存在索引为 [" + sIndex + "]的配置");
                return null;
            }

            return m_dictTextData[sIndex];
        }

        public float f_fItemScale
        {
            get { return m_fItemScale; }
        }

        private string m_sIndex;        // 字符串索引
        private float  m_fItemScale;        // 缩放值

        // <Index, CSBaseScaleValueCfg>
        private static Dictionary<string, CSBaseScaleValueCfg> m_dictTextData = new Dictionary<string, CSBaseScaleValueCfg>();

    }
}
