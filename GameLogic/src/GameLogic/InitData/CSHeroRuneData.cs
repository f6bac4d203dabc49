/*
 * Keeps, for each hero name, the rune in each part, how many of it there are, and how many of the
 * hero's runes belong to each suit. A refresh calls UpdateHeroRuneDataBegin first and then
 * UpdateRuneData once per part. The part maps are overwritten key by key, but suit counts only
 * ever increase, so skipping the clear would count a rune again on every refresh. Readers get the
 * data through GetData, which returns null for a hero never updated.
 */
using System.Collections.Generic;

namespace GameLogic.InitData
{
    class CSHeroRuneData
    {
        /// <summary>
        /// 英雄身上的符文的信息集合
        /// </summary>
        static private Dictionary<string, CSHeroRuneData> ms_HeroRuneData = new Dictionary<string, CSHeroRuneData>();

        /// <summary>
        /// Rune name per part; the name none marks an empty part.
        /// </summary>
        private Dictionary<int, string> m_dictRunePartName  = new Dictionary<int, string>();

        private Dictionary<int, int> m_dictRuneCount  = new Dictionary<int, int>();

        /// <summary>
        /// Suit name to the number of updated parts whose rune belongs to that suit; two parts
        /// holding runes of one suit give that suit 2.
        /// </summary>
        private Dictionary<string, int> m_dictSuitCount = new Dictionary<string,int>();

        /// <summary>
        /// 根据部位取出符文的名字
        /// </summary>
        public string GetRuneNameByPart(int uPart)
        {
            if (m_dictRunePartName.ContainsKey(uPart))
                return m_dictRunePartName[uPart];
            return "none";
        }

        /// <summary>
        /// 根据部位取出符文的数量
        /// </summary>
        public int GetRuneCountByPart(int uPart)
        {
            if (m_dictRuneCount.ContainsKey(uPart))
                return m_dictRuneCount[uPart];
            return 0;
        }

        /// <summary>
        /// 获取此英雄身上的套装信息
        /// </summary>
        public Dictionary<string, int> GetSuitInfo()
        {
            // Returns the stored dictionary itself, so callers see later updates and any change
            // they make alters the stored counts.
            return m_dictSuitCount;
        }

        /// <summary>
        /// 清除英雄的符文信息
        /// </summary>
        public static void ClearHeroRuneData(string sHeroName)
        {
            if (ms_HeroRuneData.ContainsKey(sHeroName))
                ms_HeroRuneData.Remove(sHeroName);
        }

        /// <summary>
        /// 更新英雄符文信息开始
        /// </summary>
        public static void UpdateHeroRuneDataBegin(string sHeroName)
        {
            // Clears only an existing entry; a hero with no entry is created by its first
            // UpdateRuneData.
            if (ms_HeroRuneData.ContainsKey(sHeroName))
            {
                ms_HeroRuneData[sHeroName].m_dictRunePartName.Clear();
                ms_HeroRuneData[sHeroName].m_dictRuneCount.Clear();
                ms_HeroRuneData[sHeroName].m_dictSuitCount.Clear();
            }
        }

        /// <summary>
        /// 更新英雄的符文信息
        /// </summary>
        /// <param name="sHeroName">英雄名字</param>
        /// <param name="uPart">符文部位</param>
        /// <param name="sRuneName">符文名字</param>
        /// <param name="uRuneCount">符文数量</param>
        public static void UpdateRuneData(string sHeroName, int uPart, string sRuneName, int uRuneCount)
        {
            if (!ms_HeroRuneData.ContainsKey(sHeroName))
            {
                CSHeroRuneData heroRuneData = new CSHeroRuneData();
                ms_HeroRuneData.Add(sHeroName, heroRuneData);
            }

            ms_HeroRuneData[sHeroName].m_dictRunePartName[uPart] = sRuneName;
            ms_HeroRuneData[sHeroName].m_dictRuneCount[uPart] = uRuneCount;

            // Empty parts add nothing to the suit counts; any other name is looked up in the suit
            // config by rune name.
            if (sRuneName != "none")
            {
                var cfg = Config.CSRuneSuitCfg.GetDataByRuneName(sRuneName);

                if (!ms_HeroRuneData[sHeroName].m_dictSuitCount.ContainsKey(cfg.f_sSuitName))
                {
                    ms_HeroRuneData[sHeroName].m_dictSuitCount[cfg.f_sSuitName] = 0;
                }
                ms_HeroRuneData[sHeroName].m_dictSuitCount[cfg.f_sSuitName] ++;
            }
        }

        /// <summary>
        /// 根据英雄名获取其符文信息
        /// </summary>
        public static CSHeroRuneData GetData(string sHeroName)
        {
            if (ms_HeroRuneData.ContainsKey(sHeroName))
                return ms_HeroRuneData[sHeroName];
            return null;
        }

        /// <summary>
        /// 清除所有数据
        /// </summary>
        public static void ClearData()
        {
            if (ms_HeroRuneData != null)
            {
                ms_HeroRuneData.Clear();
            }
        }
    }
}
