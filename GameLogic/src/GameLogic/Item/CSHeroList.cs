/*
 * Builds the hero list panel by sorting every soldier name from config into three groups, sending
 * them to the Unity side in that order between BeginAddShowHeroList and EndAddShowHeroList. The
 * three groups are heroes without hero data but with enough soul stones, heroes with hero data
 * (ranked by level, then stage, then star) and the rest. One shared instance holds the guide
 * state: SetGuideHreoName or SetGetNewHero picks the hero to highlight before ShowHeroList runs,
 * and the build stores that hero's position for GetGuideHeroIndex. A static map from display index
 * to name lets GetHeroNameByShowIndex resolve entries whose UI item was not created yet.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.InitData;

namespace GameLogic.Item
{
    class CSHeroList
    {
        #region 数据
        /// <summary>
        /// Passed to BeginAddShowHeroList unless a new-hero display is pending; when false,
        /// ShowAllHero clears the guide hero after one build, and ResetGuideHeroName sets it back
        /// to true.
        /// </summary>
        private bool m_bIsGuide = true;         //开启新手引导
        /// <summary>
        /// Refilled on each build with the names that have hero data, in config order; CSHeroMain
        /// reads it for its hero strip.
        /// </summary>
        private List<string> m_lstsunmmonHeroList = new List<string>();
        private static CSHeroList ms_instance;
        /// <summary>
        /// Covers every entry of the last build, including entries beyond the cut-off that ShowList
        /// did not instantiate.
        /// </summary>
        private static Dictionary<int, string> ms_dictHeroName = new Dictionary<int, string>();//武将名<由控件显示的index，武将名>
        /// <summary>
        /// Reset to 0 before each build and advanced by ShowList across all three groups, so
        /// afterwards it equals the total entry count.
        /// </summary>
        private static int ms_uHeroIndex;//武将名
        private string m_sGuideHeroName;
        /// <summary>
        /// Guide hero's display index plus one, or -1 when no guide hero was set for the last
        /// build.
        /// </summary>
        private int m_uGuideHeroIndex;
        /// <summary>
        /// Set by SetGetNewHero; lasts for one build, which passes false as the guide flag.
        /// </summary>
        private bool m_bShowNewHero;
        #endregion

        #region 测试
        private void ShowAllHero(GameObject goContent)
        {
            #region 初始化

            //所有武将数据
            List<string> lstHeroOwn = new List<string>();
            List<string> lstHeroUnlocked = new List<string>();
            List<string> lstHeroLocked = new List<string>();                

            // The names come as one comma-separated string, and its order sets the order within
            // the first and third groups.
            string sAllHeroName = CSSoldierCfg.GetAllSoldiersName();
            string[] arrHeroName =  sAllHeroName.Split(',');
            
            m_lstsunmmonHeroList.Clear();
            //显示被截取的位置
            Boolean bIsShow = false;         //是否有引导武将
            // Stays 1 if the guide name is not among the soldiers, so the index search below then
            // scans the first group.
            int iShowcountneeded = 1;       //引导武将所在列表：1可召唤 2已拥有 3未拥有
            //如果未开启引导，无需截取
            if (m_sGuideHeroName != null && m_sGuideHeroName.Length > 0)
            {
                bIsShow = true;
            }
            #endregion
            
            #region 显示名称
            for (int i = 0; i < arrHeroName.Length; i++)
            {
                //如果为武将
                CSHeroData csHeroData = CSHeroData.GetHeroData(arrHeroName[i]);                
                // No hero data means the hero is not owned, so soul stones decide between the
                // first and third groups.
                if (csHeroData == null)
                {
                    int iAddSoulStone = 0;
                    CSHeroSoulStoneCfg csHeroSoulStoneCfg = CSHeroSoulStoneCfg.GetData(arrHeroName[i], 1);
                    if (csHeroSoulStoneCfg != null)
                        iAddSoulStone = CSBagItemData.GetItemCount(csHeroSoulStoneCfg.f_sRisingStarNeedStoneName);

                    // Without a star-1 soul-stone config both values are 0, and 0 >= 0 puts the
                    // hero in the first group.
                    int iSoulStoneNeeded =  csHeroSoulStoneCfg!=null? csHeroSoulStoneCfg.f_uSummonStoneNum : 0;
                    if (iAddSoulStone >= iSoulStoneNeeded)
                    {
                        if (bIsShow && m_sGuideHeroName == arrHeroName[i])
                        {
                            iShowcountneeded = 1;
                        }
                        lstHeroOwn.Add(arrHeroName[i]);
                    }
                    else
                    {
                        if (bIsShow && m_sGuideHeroName == arrHeroName[i])
                        {
                            iShowcountneeded = 3;
                        }
                        lstHeroLocked.Add(arrHeroName[i]);
                    }
                }                
                else if (csHeroData != null)
                {
                    if (bIsShow && m_sGuideHeroName == arrHeroName[i])
                    {
                        iShowcountneeded = 2;
                    }
                    lstHeroUnlocked.Add(arrHeroName[i]);
                    // Added here, before the sort below, so this list keeps config order rather
                    // than level order.
                    m_lstsunmmonHeroList.Add(arrHeroName[i]);
                }
                
            }
            #region 排序(根据等级)
            // For each slot i, any later hero that ranks higher (higher level; equal level and
            // higher stage; equal level and stage and higher star) is swapped in, and s1/heroData1
            // follow the new occupant so later comparisons use it. Example: levels 5, 8, 9 become
            // 9, 5, 8 after slot 0, then 9, 8, 5. Equal keys are never swapped.
            for (int i = 0; i < lstHeroUnlocked.Count - 1; i++)
            {
                string s1 = lstHeroUnlocked[i];
                CSHeroData heroData1 = CSHeroData.GetHeroData(s1);

                for (int j = i + 1; j < lstHeroUnlocked.Count; j++)
                {
                    string s2 = lstHeroUnlocked[j];
                    CSHeroData heroData2 = CSHeroData.GetHeroData(s2);
                    if (heroData2.f_uCurHeroLevel > heroData1.f_uCurHeroLevel
                        || (heroData2.f_uCurHeroLevel == heroData1.f_uCurHeroLevel
                        && heroData2.f_uHeroStage > heroData1.f_uHeroStage)
                        || (heroData2.f_uCurHeroLevel == heroData1.f_uCurHeroLevel
                        && heroData2.f_uHeroStage == heroData1.f_uHeroStage
                        && heroData2.f_uStarLevel > heroData1.f_uStarLevel))
                    {
                        lstHeroUnlocked[i] = s2;
                        lstHeroUnlocked[j] = s1;
                        s1 = s2;
                        heroData1 = heroData2;
                    }                    
                }
            }
            #endregion

            

            // Computed by counting: start at the size of the groups displayed before the guide
            // hero's group, then add one per entry up to and including the guide hero.
            int uGuideIndex = -1;
            if (bIsShow)
            {
                List<string> lstType = null;  
                if (iShowcountneeded == 1)
                {
                    uGuideIndex = 0;
                    lstType = lstHeroOwn;
                }
                else if (iShowcountneeded == 2)
                {
                    // Example: 3 heroes in the first group and the guide hero at zero-based
                    // position 2 of the owned group give 3 + 3 = 6, while its display index is 5.
                    uGuideIndex = lstHeroOwn.Count;
                    lstType = lstHeroUnlocked;
                }
                else
                {
                    uGuideIndex = lstHeroOwn.Count;
                    uGuideIndex += lstHeroUnlocked.Count;
                    lstType = lstHeroLocked;
                }

                for (int i = 0; i < lstType.Count; i++)
                {
                    uGuideIndex++;
                    if (lstType[i] == m_sGuideHeroName)
                        break;
                }
            }   
            //记录引导属性
            m_uGuideHeroIndex = uGuideIndex;
        
            ms_uHeroIndex = 0;
            ms_dictHeroName.Clear();
            // A pending new-hero display forces the guide flag to false whatever m_bIsGuide holds.
            if (m_bShowNewHero)
            {
                CSDll2Unity.BeginAddShowHeroList(goContent,uGuideIndex,false);
            }
            else
            {
                CSDll2Unity.BeginAddShowHeroList(goContent, uGuideIndex, m_bIsGuide);
            }
            //获得的武将
            ShowList(goContent, lstHeroOwn, false);
            //已有
            ShowList(goContent, lstHeroUnlocked, true);
            //未有
            ShowList(goContent, lstHeroLocked, false);
            // Receives the total entry count, including entries not yet instantiated.
            CSDll2Unity.EndAddShowHeroList(goContent, ms_uHeroIndex);

            // Cleared only after the build, so new-hero mode affects exactly one build.
            m_bShowNewHero = false;
            //初始化及时清除引导状态
            if(!m_bIsGuide)
                ResetGuideHeroName();
            
            #endregion
        }
               
        /// <summary>
        /// Only entries whose display index is below max(guide index + 2, 10) get a UI item now.
        /// Example: guide index 14 builds indices 0 to 15; with no guide (-1) the limit is 10, so
        /// indices 0 to 9 are built.
        /// </summary>
        private void ShowList(GameObject goContent, List<string> lstHeroName, bool bSunmmon)
        {
            //取大截断位置
            int iClosedIndex = Mathf.Max(m_uGuideHeroIndex + 2, 10); // 引导+1 or+2
                        
            //需截断显示引导位置
            for (int i = 0; i < lstHeroName.Count; i++)
            {
                //最大截断位置 以批次放置ui节点 大幅减少加载  再减轻后续文件初始化
                if (ms_uHeroIndex < iClosedIndex)
                    CSHeroListItem.ShowItem(ms_uHeroIndex, lstHeroName[i], goContent, bSunmmon);
                // Recorded even when no item is built, so lookups by display index still resolve
                // later.
                ms_dictHeroName[ms_uHeroIndex] = lstHeroName[i];
                ms_uHeroIndex++;
            }
        }
              
        #endregion
                
        #region 外部接口        
        public void ShowHeroList(GameObject goHeroContent)
        {
            ShowAllHero(goHeroContent);
        }
        /// <summary>
        /// Returns an empty string for any index outside the last build, including negative ones.
        /// </summary>
        public static string GetHeroNameByShowIndex(int uIndex)
        {
            if (ms_dictHeroName.ContainsKey(uIndex))
                return ms_dictHeroName[uIndex];

            return "";
        }
        /// <summary>
        /// Created on first access; this class never resets it.
        /// </summary>
        public static CSHeroList f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSHeroList();
                }

                return ms_instance;
            }
        }

        public List<string> f_lstsunmmonHeroList
        {
            get { return m_lstsunmmonHeroList; }
        }
        /// <summary>
        /// Takes effect on the next ShowHeroList; passing false makes that build clear the guide
        /// name afterwards.
        /// </summary>
        public void SetGuideHreoName(string sName,bool bIsGuide=true)
        {
            m_sGuideHeroName = sName;
            m_bIsGuide = bIsGuide;
        }

        /// <summary>
        /// Leaves m_bIsGuide as it is; the name still fixes the guide index, but the next build
        /// passes false as the guide flag.
        /// </summary>
        public void SetGetNewHero( string sName,  bool ShowNewHero)
        {
            m_sGuideHeroName = sName;
            m_bShowNewHero = ShowNewHero;

        }

        public void ResetGuideHeroName()
        {
            m_sGuideHeroName = "";
            m_uGuideHeroIndex = -1;
            m_bIsGuide = true;
        }
        public int GetGuideHeroIndex()
        {
            return m_uGuideHeroIndex;
        }
        #endregion INTFC
    }
}
