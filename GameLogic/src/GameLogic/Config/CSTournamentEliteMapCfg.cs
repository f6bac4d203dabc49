/*
 * Loads the elite tournament chapter table once, on first use, keyed by chapter number, with each
 * chapter's name, icon and level count. RetComleteLevelCount turns a total of finished levels into
 * progress inside one chapter by subtracting the level counts of every earlier chapter.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 精英赛章节：名称、图标和关卡数，章节从 1 连续编号
    /// </summary>
    public class CSTournamentEliteMapCfg
    {
        private int m_uChapter;
        private string m_sChapName;
        private string m_sColorIcon;
        private int m_uChapterLevelCount;

        private static Dictionary<int, CSTournamentEliteMapCfg> m_dictTextData = new Dictionary<int, CSTournamentEliteMapCfg>();

        static CSTournamentEliteMapCfg()
        {
            Load("Chapter/Tournament/Elite/TournamentEliteMapCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSTournamentEliteMapCfg info = new CSTournamentEliteMapCfg();
                info.m_uChapter = int.Parse(oneRecord["章节"]);
                info.m_sChapName = oneRecord["章节名"];
                info.m_sColorIcon = oneRecord["图标"];
                info.m_uChapterLevelCount = int.Parse(oneRecord["关卡数"]);

                // A repeated chapter number keeps the later row and counts once in RetChapterSum.
                m_dictTextData[info.m_uChapter] = info;
            }
        }

        public string f_sChapName
        {
            get { return m_sChapName; }
        }

        public string f_sColorIcon
        {
            get { return m_sColorIcon; }
        }

        public int f_uChapterLevelCount
        {
            get { return m_uChapterLevelCount; }
        }

        public static CSTournamentEliteMapCfg GetData(int key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Chapter/Tournament/Elite/TournamentEliteMapCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// Number of chapters; they are numbered 1 to this count.
        /// </summary>
        public static int RetChapterSum()
        {
            // Gaps in numbering make this count smaller than the highest chapter number.
            return m_dictTextData.Count;
        }

        /// <summary>
        /// How many of uChapter's levels are done when uFinishCount levels are done in all,
        /// counting chapters from 1 in order. A chapter that is fully done gives 0.
        /// </summary>
        public static int RetComleteLevelCount(int uChapter, int uFinishCount)
        {
            int uBefore = 0;
            // For chapter 1 the loop sums nothing; a missing number below uChapter adds nothing
            // rather than failing.
            for (int i = 1; i < uChapter; ++i)
            {
                if (m_dictTextData.ContainsKey(i))
                    uBefore += m_dictTextData[i].m_uChapterLevelCount;
            }
            // With chapters of 10, 12 and 8 levels and uChapter 3, uBefore is 22, so a total of 25
            // gives 3 done.
            int uDone = uFinishCount - uBefore;
            // In that example a total of 20 gives -2 and a total of 30 gives 8, equal to the
            // count, so both return 0; an unknown chapter also returns 0.
            if (uDone <= 0 || !m_dictTextData.ContainsKey(uChapter) || uDone >= m_dictTextData[uChapter].m_uChapterLevelCount)
            {
                return 0;
            }
            return uDone;
        }
    }
}
