/*
 * Keeps a static registry of heroes keyed by name, holding stage, level, experience and star
 * level, and turns every change of those values into achievement progress shared by all heroes.
 * AddHeroData must come first for a hero: its first call ever loads the achievement thresholds
 * from config, then it creates or refreshes the hero. A new instance starts at zero, so its first
 * update runs the initialization branch of the Change methods. Later changes go through
 * UpDateHeroData, UpDateHeroStage and UpDateHeroStar, which feed the same counters and also push
 * the new values to the hero's property data. ClearData empties everything and re-arms the config
 * load.
 */
using System.Collections.Generic;
using GameLogic.Scene.MainlineScene.Achievement;
using GameLogic.Config;
using GameLogic.Config.Achievement;

namespace GameLogic.InitData
{
    /// <summary>
    /// One instance per hero name, created only through AddHeroData; the static members hold every
    /// instance plus the achievement counters shared by all heroes.
    /// </summary>
    class CSHeroData
    {
        private string m_sHeroName;      //英雄名称

        private int m_uHeroStage;       //英雄阶段

        private int m_uPreHeroLevel;      //英雄前一级

        private int m_uPreHeroLevelExp;   //英雄前一级的经验
        private int m_uCurHeroLevel;        //英雄当前等级

        private int m_uCurHeroLevelExp;     //英雄当前经验

        private int m_uMaxHeroLevelExp;     //当前等级最大经验

        private int m_uHeroAddExp;     //英雄新增经验

        private int m_uStarLevel;        //英雄星级

        private bool m_bNewMark;        //英雄新手标记

        private static Dictionary<string, CSHeroData> ms_HeroData = new Dictionary<string, CSHeroData>();
        /// <summary>
        /// Counter per level threshold, keyed by the first f_lstMaxValue entry of each multi-value
        /// "兵种等级" achievement; InitAchieveData seeds each with 0 and ChangeLevel adds one for each
        /// hero that crosses it.
        /// </summary>
        private static Dictionary<int, int> ms_dictLevelNum = new Dictionary<int, int>();
        /// <summary>
        /// Same kind of counter for "兵种星级" thresholds, changed by ChangeStarLevel.
        /// </summary>
        private static Dictionary<int, int> ms_dictStarLevelNum = new Dictionary<int, int>();
        /// <summary>
        /// Same kind of counter for "兵种品质" thresholds, changed by ChangeStage.
        /// </summary>
        private static Dictionary<int, int> ms_dictStageNum = new Dictionary<int, int>();

        /// <summary>
        /// Thresholds from single-value "兵种等级" achievements; any level at or above one of them
        /// triggers an update with -1 instead of a count.
        /// </summary>
        private static List<int> ms_lstMaxLevel = new List<int>();
        private static List<int> ms_lstMaxStarLevel = new List<int>();
        private static List<int> ms_lstMaxStage = new List<int>();
        /// <summary>
        /// InitAchieveData runs on the first AddHeroData, and again on the first one after
        /// ClearData.
        /// </summary>
        private static bool ms_bFirst = true;

        /// <summary>
        /// Zeroed stage, star and level make the first UpDateHero pass 0 as the previous value,
        /// which selects the initialization branch of each Change method.
        /// </summary>
        private CSHeroData()
        {
            m_uHeroStage = 0;
            m_uStarLevel = 0;
            m_uCurHeroLevel = 0;
        }
        //每个hero的信息只传一次
        private void UpDateHero(string sHeroName, int uHeroStage, int uHeroLevel, int uHeroLevelExp, int uStarLevel, bool bNewMark = false)
        {
            // The Change methods run before the fields are overwritten, so they receive the stored
            // old values; re-adding a known hero therefore takes the upgrade branch only for
            // fields that actually changed.
            if (uHeroStage != m_uHeroStage)
            {
                ChangeStage(m_uHeroStage, uHeroStage);
            }
            if (uHeroLevel != m_uCurHeroLevel)
            {
                ChangeLevel(m_uCurHeroLevel, uHeroLevel);
            }
            if (uStarLevel != m_uStarLevel)
            {
                ChangeStarLevel(m_uStarLevel, uStarLevel);
            }

            m_bNewMark = bNewMark;
            m_sHeroName = sHeroName;
            m_uHeroStage = uHeroStage;
            m_uStarLevel = uStarLevel;
            m_uCurHeroLevel = uHeroLevel;
            m_uCurHeroLevelExp = uHeroLevelExp;
            m_uPreHeroLevel = m_uCurHeroLevel;                      //初始值等于当前等级
            m_uPreHeroLevelExp = m_uCurHeroLevelExp;                //初始值等于当前经验
            // The maximum experience is read from the level table for the new level; a 0 there is
            // only logged, not rejected.
            m_uMaxHeroLevelExp = CSLevelParametersCfg.GetData(uHeroLevel).f_uExpOfCurLevelUp;  //读表获取

            if (m_uMaxHeroLevelExp == 0)
            {
                UnityEngine.Debug.LogError("最大经验为0，通知相关人员修改表");
            }
        }
        //等级信息每次升级传
        private void UpDateHeroLevel(int uPreHeroLevel, int uPreHeroLevelExp, int uCurHeroLevel, int uCurHeroLevelExp, int uAddExp)
        {
            // Unlike UpDateHero, the caller's previous level, not the stored one, decides which
            // thresholds ChangeLevel counts; passing 0 makes it take the initialization branch.
            if (uCurHeroLevel != m_uCurHeroLevel)
            {
                ChangeLevel(uPreHeroLevel, uCurHeroLevel);
            }

            // Fields are set before the property refresh at the end, which looks the hero up by
            // m_sHeroName, so the hero needs an earlier AddHeroData to have a name.
            m_uCurHeroLevel = uCurHeroLevel;
            m_uCurHeroLevelExp = uCurHeroLevelExp;
            m_uPreHeroLevel = uPreHeroLevel;
            m_uPreHeroLevelExp = uPreHeroLevelExp;
            m_uHeroAddExp = uAddExp;
            m_uMaxHeroLevelExp = CSLevelParametersCfg.GetData(uCurHeroLevel).f_uExpOfCurLevelUp;  //读表获取

            if (m_uMaxHeroLevelExp == 0)
            {
                UnityEngine.Debug.LogError("最大经验为0，通知相关人员修改表");
            }

            //升级属性
            CSHeroProperyData.GetData(m_sHeroName, true).UpDateLevelProperty();
        }



        //星级变化改变成就值
        private void  ChangeStarLevel(int preLevel,int starLevel)
        {
            //初始化
            if (preLevel == 0)
            {
                // Initialization counts this hero once for every threshold at or below its star
                // level; keys are collected first because changing the dictionary inside the
                // foreach would invalidate its enumerator.
                List<int> lstRmove = new List<int>();
                foreach (var item in ms_dictStarLevelNum)
                {
                    if (item.Key <= starLevel)
                    {
                        lstRmove.Add(item.Key);
                        // The reported value already includes this hero's increment, which the
                        // loop below applies to the stored counter.
                        CSAchievementMgr.f_instance.UpdateAchievementValue("兵种星级", item.Key, item.Value + 1);
                    }
                }
                for (int i = 0; i < lstRmove.Count; i++)
                {
                    ms_dictStarLevelNum[lstRmove[i]] += 1;
                }
            }
            //星级升级
            else
            {
                // An upgrade counts only a threshold equal to the new star level; going from 3 to
                // 5 with thresholds 4 and 5 counts only 5.
                if (ms_dictStarLevelNum.ContainsKey(starLevel))
                {
                    ms_dictStarLevelNum[starLevel] += 1;
                    CSAchievementMgr.f_instance.UpdateAchievementValue("兵种星级", starLevel, ms_dictStarLevelNum[starLevel]);
                }
            }

            // Each single-value threshold at or below the new star level sends -1 for that star
            // level, once per matching threshold.
            for (int i = 0; i < ms_lstMaxStarLevel.Count; i++)
            {
                if (starLevel >= ms_lstMaxStarLevel[i])
                {
                    CSAchievementMgr.f_instance.UpdateAchievementValue("兵种星级", starLevel, -1);
                }
            }
        }
        //levelNum
        private void ChangeLevel(int preLevel,int level)
        {
            //初始化
            if (preLevel == 0)
            {
                // With thresholds 10, 20, 30 and level 25, the counters for 10 and 20 each go up
                // by one and report their new values.
                List<int> lstRmove = new List<int>();
                foreach (var item in ms_dictLevelNum)
                {
                    if (item.Key <= level)
                    {
                        lstRmove.Add(item.Key);
                        CSAchievementMgr.f_instance.UpdateAchievementValue("兵种等级", item.Key, item.Value + 1);
                    }
                }
                for (int i = 0; i < lstRmove.Count; i++)
                {
                    ms_dictLevelNum[lstRmove[i]] += 1;
                }
            }
            //升级
            else
            {
                // An upgrade counts every threshold in the range (preLevel, level]; from 15 to 35
                // with thresholds 10, 20, 30 that is 20 and 30, each reporting its new count.
                List<int> lstRmove = new List<int>();
                foreach (var item in ms_dictLevelNum)
                {
                    if (item.Key > preLevel && item.Key <= level)
                    {
                        lstRmove.Add(item.Key);
                    }
                }
                for (int i = 0; i < lstRmove.Count; i++)
                {
                    ms_dictLevelNum[lstRmove[i]] += 1;
                    CSAchievementMgr.f_instance.UpdateAchievementValue("兵种等级", lstRmove[i], ms_dictLevelNum[lstRmove[i]]);
                }
            }

            // Each single-value level threshold at or below the new level sends -1 for that level,
            // once per matching threshold.
            for (int i = 0; i < ms_lstMaxLevel.Count; i++)
            {
                if (level >= ms_lstMaxLevel[i])
                {
                    CSAchievementMgr.f_instance.UpdateAchievementValue("兵种等级", level,-1);
                }
            }
        }
        //阶段变化改变成就值
        private void ChangeStage(int preStage,int stage)
        {
            //初始化
            if (preStage == 0)
            {
                // Initialization counts this hero once for every stage threshold at or below its
                // stage, using the same collect-then-increment pattern as ChangeLevel.
                List<int> lstRmove = new List<int>();
                foreach (var item in ms_dictStageNum)
                {
                    if (item.Key <= stage)
                    {
                        lstRmove.Add(item.Key);
                        CSAchievementMgr.f_instance.UpdateAchievementValue("兵种品质", item.Key, item.Value + 1);
                    }
                }
                for (int i = 0; i < lstRmove.Count; i++)
                {
                    ms_dictStageNum[lstRmove[i]] += 1;
                }
            }
            //阶段升级
            else
            {
                // A stage upgrade counts only the threshold equal to the new stage, so stages
                // skipped over are not counted.
                if (ms_dictStageNum.ContainsKey(stage))
                {
                    ms_dictStageNum[stage] += 1;
                    CSAchievementMgr.f_instance.UpdateAchievementValue("兵种品质", stage, ms_dictStageNum[stage]);
                }
            }

            for (int i = 0; i < ms_lstMaxStage.Count; i++)
            {
                if (stage >= ms_lstMaxStage[i])
                {
                    CSAchievementMgr.f_instance.UpdateAchievementValue("兵种品质", stage, -1);
                }
            }
        }

        /// <summary>
        /// Read-only views of the stored state; only f_bNewMark can be set from outside.
        /// </summary>
        public string f_sHeroName { get { return m_sHeroName; } }
        public int f_uHeroStage { get { return m_uHeroStage; } }
        public int f_uCurHeroLevel { get { return m_uCurHeroLevel; } }
        public int f_uCurHeroLevelExp { get { return m_uCurHeroLevelExp; } }
        public int f_uPreHeroLevel { get { return m_uPreHeroLevel; } }
        public int f_uPreHeroLevelExp { get { return m_uPreHeroLevelExp; } }
        public int f_uMaxHeroLevelExp { get { return m_uMaxHeroLevelExp; } }
        public int f_uStarLevel { get { return m_uStarLevel; } }
        public bool f_bNewMark { get { return m_bNewMark; } set { m_bNewMark = value; } }
        //更新英雄星级
        public static Dictionary<string, string> UpDateHeroStar(string sHeroName,int uStarLevel)
        {
            // A hero missing from the registry uses 1 as the previous star level and gets no
            // achievement update, but its property data is still updated and a change set is still
            // returned.
            int preLevel = 1;
            if (ms_HeroData.ContainsKey(sHeroName))
            {
                preLevel = ms_HeroData[sHeroName].m_uStarLevel;
                // Storing first is harmless because ChangeStarLevel works only from its arguments;
                // a stored star level of 0 sends it down the initialization branch.
                ms_HeroData[sHeroName].m_uStarLevel = uStarLevel;
                if (uStarLevel != preLevel)
                {
                    ms_HeroData[sHeroName].ChangeStarLevel(preLevel, uStarLevel);
                }
            }
            CSHeroProperyData.GetData(sHeroName, true).UpDateStarLevelProperty(uStarLevel);

            // Asks the hero's property data for the differences between the old and new star
            // level, passing the "RisingStar" key.
            return CSHeroProperyData.GetData(sHeroName, true).GetChangPro(preLevel, uStarLevel, "RisingStar");
        }

        //更新英雄阶段
        public static Dictionary<string, string> UpDateHeroStage(string sHeroName, int uStage)
        {
            // Same flow as UpDateHeroStar for the stage, with 1 as the previous stage for unknown
            // heroes.
            int preLevel = 1;
            if (ms_HeroData.ContainsKey(sHeroName))
            {
                preLevel = ms_HeroData[sHeroName].m_uHeroStage;
                ms_HeroData[sHeroName].m_uHeroStage = uStage;
                if (uStage != preLevel)
                {
                    ms_HeroData[sHeroName].ChangeStage(preLevel, uStage);
                }
            }
            //阶段属性
            CSHeroProperyData.GetData(sHeroName, true).UpdateStageProperty(uStage);

            // The returned change set comes from the stage property config, not from the hero's
            // property data.
            return CSHeroStagePropertyCfg.GetUpGradeStageChangePro(sHeroName, preLevel, uStage);
        }

        //更新英雄等级数据
        public static void UpDateHeroData(string sHeroName, int uPreHeroLevel, int uPreHeroLevelExp, int uCurHeroLevel, int uCurHeroLevelExp,int uAddExp)
        {
            // Names not in the registry are ignored without any update or error.
            if (ms_HeroData.ContainsKey(sHeroName))
            {
                ms_HeroData[sHeroName].UpDateHeroLevel(uPreHeroLevel, uPreHeroLevelExp, uCurHeroLevel, uCurHeroLevelExp, uAddExp);
            }
        }

        public static void AddHeroData(string sHeroName, int uHeroStage, int uHeroLevel, int uHeroLevelExp,int uStarLevel, bool bNewMark = false)
        {
            // Thresholds must be loaded before the first hero's initialization pass, or the
            // counters it walks would be empty.
            if (ms_bFirst)
            {
                InitAchieveData();
                ms_bFirst = false;
            }
            // A known name keeps its instance and is refreshed in place, so its stored values act
            // as the previous ones.
            if (!ms_HeroData.ContainsKey(sHeroName))
            {
                CSHeroData heroData = new CSHeroData();
                ms_HeroData[sHeroName] = heroData;
            }
            ms_HeroData[sHeroName].UpDateHero(sHeroName, uHeroStage, uHeroLevel, uHeroLevelExp,uStarLevel, bNewMark);
            // The skill key is the hero name followed by the digit 1.
            CSHeroSkillProperty.UpdatePlayerHeroSkillInfo(sHeroName + 1, 1);
        }

        public static CSHeroData GetHeroData(string sHeroName)
        {
            if (ms_HeroData.ContainsKey(sHeroName))
            {
                return ms_HeroData[sHeroName];
            }
            else
            {
                // Fallback: a soldier whose config names a property-follow soldier is looked up
                // under that name; with an empty name the original name is retried, which then
                // fails again.
                CSSoldierCfg cfg = CSSoldierCfg.GetData(sHeroName);
                if (cfg != null)
                {
                    string followName = cfg.f_sPropertyFollowSolider;
                    if (followName.Length != 0)
                    {
                        sHeroName = followName;
                    }

                    if (ms_HeroData.ContainsKey(sHeroName))
                    {
                        return ms_HeroData[sHeroName];
                    }
                }
            }
            return null;
        }

        private static void InitAchieveData()
        {
            //成就
            List<string> lstAchieve = CSAchievementCfg.GetSameTypeAchieve("兵种等级");
            for (int i = 0; i < lstAchieve.Count; i++)
            {
                string strID = lstAchieve[i];
                CSAchievementCfg cfg = CSAchievementCfg.GetData(strID);
                List<int> lst = cfg.f_lstMaxValue;
                // Achievements with several values become counters keyed by their first value;
                // those with one value become plain thresholds.
                if (lst.Count > 1)
                {
                    ms_dictLevelNum[lst[0]] = 0;
                }
                else
                {
                    ms_lstMaxLevel.Add(lst[0]);
                }
            }

            lstAchieve = CSAchievementCfg.GetSameTypeAchieve("兵种品质");
            for (int i = 0; i < lstAchieve.Count; i++)
            {
                string strID = lstAchieve[i];
                CSAchievementCfg cfg = CSAchievementCfg.GetData(strID);
                List<int> lst = cfg.f_lstMaxValue;
                if (lst.Count > 1)
                {
                    ms_dictStageNum[lst[0]] = 0;
                }
                else
                {
                    ms_lstMaxStage.Add(lst[0]);
                }
            }

            lstAchieve = CSAchievementCfg.GetSameTypeAchieve("兵种星级");
            for (int i = 0; i < lstAchieve.Count; i++)
            {
                string strID = lstAchieve[i];
                CSAchievementCfg cfg = CSAchievementCfg.GetData(strID);
                List<int> lst = cfg.f_lstMaxValue;
                if (lst.Count > 1)
                {
                    ms_dictStarLevelNum[lst[0]] = 0;
                }
                else
                {
                    ms_lstMaxStarLevel.Add(lst[0]);
                }
            }
        }



        /// <summary>
        /// Returns the registry dictionary itself, so changes made by callers affect the stored
        /// heroes.
        /// </summary>
        public static Dictionary<string, CSHeroData> f_AllHeroData
        {
            get { return ms_HeroData; }
        }

        /// <summary>
        /// Clears the counters and thresholds; the next AddHeroData reads them again.
        /// </summary>
        public static void ClearData()
        {
            if (ms_HeroData != null)
            {
                ms_HeroData.Clear();
            }
            if (ms_dictLevelNum != null)
            {
                ms_dictLevelNum.Clear();
            }
            if (ms_dictStarLevelNum != null)
            {
                ms_dictStarLevelNum.Clear();
            }
            if (ms_dictStageNum != null)
            {
                ms_dictStageNum.Clear();
            }
            // The threshold lists must be emptied because the next InitAchieveData appends to
            // them; otherwise each threshold would be present twice and send -1 twice.
            ms_lstMaxLevel.Clear();
            ms_lstMaxStarLevel.Clear();
            ms_lstMaxStage.Clear();
            ms_bFirst = true;
        }








    }
}
