/*
 * Loads the chapter table once, on first use, keyed by map ID, with each row's description and
 * level count. RetChapterSum, RetLevelSum and RetComleteLevelCount read those counts. The last two
 * treat IDs as running from 1 with no gaps.
 */
using System.Collections.Generic;
using GameEngine.Loader;

/// <summary>
/// 动漫版——章节配置
/// 章节id,章节描述,章节关卡数
/// </summary>
namespace GameLogic.Config
{
    /// <summary>
    /// 动漫版——章节配置
    /// </summary>
    class CSAntiChapterCfg
    {
        static CSAntiChapterCfg()
        {
            Load("Chapter/Anti/AntiChapterCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictContent = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < dictContent.Count; ++i)
            {
                CSAntiChapterCfg cCfg = new CSAntiChapterCfg();

                cCfg.m_uMapId = int.Parse(dictContent[i]["地图ID"]);
                cCfg.m_sDescription = dictContent[i]["地图描述"];
                cCfg.m_uChapterLevelCount = int.Parse(dictContent[i]["关卡数"]);

                m_dictTextData[cCfg.m_uMapId] = cCfg;
            }
        }

        public static CSAntiChapterCfg GetData(int uMapId)
        {
            // There is no key check, so an unknown ID throws KeyNotFoundException.
            return m_dictTextData[uMapId];
        }

        public static int RetChapterSum()
        {
            return m_dictTextData.Count;
        }

        public static int RetLevelSum()
        {
            int nTemp = 0;
            // Walks IDs 1 to Count, so the IDs must be exactly 1..N. With level counts 5, 6 and 7
            // the sum is 18.
            for (int i = 1; i <= m_dictTextData.Count; ++i )
            {
                nTemp += m_dictTextData[i].f_uChapterLevelCount;
            }
            return nTemp;
        }

        public static int RetComleteLevelCount(int uChapter, int ComplevelCount)
        {
            // Subtracts every earlier chapter's level count from the total completed count to get
            // the count inside uChapter. With counts 5, 6, 7 and chapter 3, 15 completed gives 4.
            for (int i = 1; i < uChapter; ++i)
            {
                ComplevelCount -= GetData(i).f_uChapterLevelCount;
            }
            // A result equal to the chapter's full count becomes 0, so with the counts above 18
            // completed gives 0.
            if (ComplevelCount == GetData(uChapter).f_uChapterLevelCount)
            {
                ComplevelCount = 0;
            }
            return ComplevelCount;
        }

        /// <summary>
        /// f_sDescription
        /// 描述
        /// </summary>
        public string f_sDescription
        {
            get
            {
                return m_sDescription;
            }
        }

        /// <summary>
        /// m_uChapterLevelCount
        /// 关卡数
        /// </summary>
        public int f_uChapterLevelCount
        {
            get
            {
                return m_uChapterLevelCount;
            }
        }

        private static Dictionary<int, CSAntiChapterCfg> m_dictTextData = new Dictionary<int, CSAntiChapterCfg>();

        /// <summary>
        /// m_uMapId
        /// id
        /// </summary>
        private int m_uMapId;

        /// <summary>
        /// m_sDescription
        /// 描述
        /// </summary>
        private string m_sDescription;

        /// <summary>
        /// 关卡数
        /// </summary>
        private int m_uChapterLevelCount;
    
    }
}
