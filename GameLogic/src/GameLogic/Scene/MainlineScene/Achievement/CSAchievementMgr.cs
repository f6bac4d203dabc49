/*
 * Holds the player's achievement state in a singleton created on first access: the names of
 * finished achievements, the names ready to claim, and the latest recorded values for one-value
 * and two-value achievement types. UpdateAchievementValue stores a new value, tests it against the
 * configured thresholds of each unfinished achievement of that type, adds those met to the
 * claimable list, and turns on prompts in whichever of two UI panels currently exist.
 * RetFinishedAchievement fills the finished list without duplicates, and UpdateAchievement removes
 * a claimed name, switches the prompts off when nothing is left to claim, and shows the reward.
 * ClearData empties all four collections in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Collection;
using ProtoBuf;
using GameLogic.Config.Achievement;

namespace GameLogic.Scene.MainlineScene.Achievement
{
    /// <summary>
    /// 成就管理器
    /// </summary>
    class CSAchievementMgr
    {
        #region 成就系统相关数据

        /// <summary>
        /// 已完成成就名
        /// </summary>
        List<string> ms_lstFinishAchievement;
        /// <summary>
        /// 可领取成就名
        /// </summary>
        List<string> ms_lstCanGetAchievement;

        /// <summary>
        /// 只有一个参数的成就数据字典
        /// </summary>
        public Dictionary<string, int> m_dicOneValueType;

        /// <summary>
        /// 拥有两个参数的成就数据字典
        /// </summary>
        public Dictionary<string, Dictionary<int, int>> m_dicTwoValeType;

        #endregion

        #region 成就系统相关方法
        #region 构造方法

        /// <summary>
        /// Private, so instances only come from f_instance; all collections start empty, so none of
        /// the scans below meets a null list.
        /// </summary>
        private CSAchievementMgr()
        {
            ms_lstFinishAchievement = new List<string>();
            ms_lstCanGetAchievement = new List<string>();
            m_dicOneValueType = new Dictionary<string, int>();
            m_dicTwoValeType = new Dictionary<string, Dictionary<int, int>>();
        }
        #endregion


        #region 成就系统-返回数据,每一类数据添加相应判别数据

        /// <summary>
        /// 返回已完成的成就数据
        /// </summary>
        /// <param name="sAchievement"></param>
        public void RetFinishedAchievement(string sAchievement)
        {
            // A linear scan keeps the finished list free of duplicates; a repeated name is
            // ignored.
            bool bIsOwn = false;
            for (int i = 0; i < ms_lstFinishAchievement.Count; i++)
            {
                if (ms_lstFinishAchievement[i] == sAchievement)
                {
                    bIsOwn = true;
                    break;
                }
            }
            if (bIsOwn == false)
            {
                ms_lstFinishAchievement.Add(sAchievement);
            }
            
        }

        /// <summary>
        /// 返回已完成成就，结束
        /// </summary>
        public void RetFinishedAchievementEnd()
        {
        }


        /// <summary>
        /// 更新成就值
        /// (成就一般分为两种结构，一种是只有一个数值，另一种拥有两个数值)
        /// </summary>
        /// <param name="sAchievementType">成就类型</param>
        /// <param name="uOneValue">成就数值一</param>
        /// <param name="uTwoValue">成就数值二</param>
        public void UpdateAchievementValue(string sAchievementType, int uOneValue, int uTwoValue = -1)
        {
            // Every configured achievement sharing this type is tested; a second value of -1
            // selects the one-value path, so -1 cannot be recorded as a real second value.
            List<string> lstName = CSAchievementCfg.GetSameTypeAchieve(sAchievementType);
            for (int i = 0; i < lstName.Count; i++)
            {
                // Finished achievements are skipped; values are only stored inside this check, so
                // if every achievement of the type is finished, or the type has none, nothing is
                // recorded.
                bool bIsOwn = CheckIsOwnAchievement(lstName[i]); //该成就是否已经领取过了
                if (bIsOwn == false)
                {
                    if (uTwoValue == -1)
                    {                        
                        // The value is overwritten, not accumulated, so the latest call wins.
                        m_dicOneValueType[sAchievementType] = uOneValue;
                        List<int> lstNum = CSAchievementCfg.GetData(lstName[i]).f_lstMaxValue;
                        // For this type a lower value is better: a threshold of 10 is met by rank
                        // 7 but not by rank 12, while every other type is met when the value is at
                        // or above the first threshold.
                        if (sAchievementType == "PVP的最高排名")                        
                        {
                            if (uOneValue <= lstNum[0])
                            {
                                // Guards against adding the same claimable name twice when values
                                // keep arriving.
                                bool bIsAdd = CheckIsAddtoCanReceive(lstName[i]);
                                if (bIsAdd == false)
                                {
                                    ms_lstCanGetAchievement.Add(lstName[i]);
                                }
                                // The UI singletons can be null when their panels are not loaded,
                                // so each is checked before its prompt is switched on.
                                if (SCR_OpenAchievement.f_instance != null)
                                {
                                    SCR_OpenAchievement.f_instance.SetPromptState(true);
                                }
                                if (SCR_BelowChapterBtn.f_instance != null)
                                {
                                    SCR_BelowChapterBtn.f_instance.SetAchievementTipsState(true);
                                }
                            }
                        }
                        else if (uOneValue >= lstNum[0])
                        {
                            bool bIsAdd = CheckIsAddtoCanReceive(lstName[i]);
                            if (bIsAdd == false)
                            {
                                ms_lstCanGetAchievement.Add(lstName[i]);
                            }
                            if (SCR_OpenAchievement.f_instance != null)
                            {
                                SCR_OpenAchievement.f_instance.SetPromptState(true);
                            }
                            if (SCR_BelowChapterBtn.f_instance != null)
                            {
                                SCR_BelowChapterBtn.f_instance.SetAchievementTipsState(true);
                            }
                        }
                    }
                    else
                    {
                        // The second value is stored under the first value within this type's
                        // inner dictionary, so a repeated first value replaces its earlier second
                        // value.
                        Dictionary<int, int> two;
                        if (!m_dicTwoValeType.ContainsKey(sAchievementType))
                        {
                            two = new Dictionary<int, int>();
                            two[uOneValue] = uTwoValue;
                            m_dicTwoValeType[sAchievementType] = two;
                        }
                        else
                        {
                            m_dicTwoValeType[sAchievementType][uOneValue] = uTwoValue;
                        }

                        List<int> lstTwo = CSAchievementCfg.GetData(lstName[i]).f_lstMaxValue;
                        // Both thresholds must be met: with config [3, 50], the values (3, 60)
                        // qualify but (2, 60) do not.
                        if (uOneValue >= lstTwo[0] && uTwoValue >= lstTwo[1])
                        {
                            bool bIsAdd = CheckIsAddtoCanReceive(lstName[i]);
                            if (bIsAdd == false)
                            {
                                ms_lstCanGetAchievement.Add(lstName[i]);
                            }
                            if (SCR_OpenAchievement.f_instance != null)
                            {
                                SCR_OpenAchievement.f_instance.SetPromptState(true);
                            }
                            if (SCR_BelowChapterBtn.f_instance != null)
                            {
                                SCR_BelowChapterBtn.f_instance.SetAchievementTipsState(true);
                            }
                        }
                    }
                }
            }                       
        }
        
        /// <summary>
        /// 检查该成就是否已经领取过了
        /// </summary>
        /// <param name="sName">成就名</param>
        /// <returns></returns>
        public bool CheckIsOwnAchievement(string sName)
        {
            // Returns true when the name is in the finished list, which is what
            // UpdateAchievementValue uses to skip finished achievements.
            for (int i = 0; i < ms_lstFinishAchievement.Count; i++)
            {
                if (sName == ms_lstFinishAchievement[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 检测该成就是否满足并可领取
        /// </summary>
        /// <param name="sName">成就名</param>
        /// <returns></returns>
        public bool CheckIsCanReceive(string sName)
        {
            // Scans the claimable list and returns true on the first exact match.
            for (int i = 0; i < ms_lstCanGetAchievement.Count; i++)
            {
                if (sName == ms_lstCanGetAchievement[i])
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 检查该成就是否添加到可领取成就列表中
        /// </summary>
        /// <param name="sName">成就名</param>
        /// <returns></returns>
        public bool CheckIsAddtoCanReceive(string sName)
        {
            // Gives the same result as CheckIsCanReceive over the same list.
            for (int i = 0; i < ms_lstCanGetAchievement.Count; i++)
            {
                if (ms_lstCanGetAchievement[i] == sName)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 更新成就在领取后消失
        /// </summary>
        /// <param name="bIsSuccess">是否领取成功</param>
        /// <param name="sAchievement">领取后成就</param>
        public void UpdateAchievement(bool bIsSuccess, string sAchievement)
        {
            if (bIsSuccess)
            {
                // The prompts are only switched off once the last claimable name is gone; while
                // others remain they stay on.
                ms_lstCanGetAchievement.Remove(sAchievement);
                if (ms_lstCanGetAchievement.Count <= 0)
                {
                    if (SCR_OpenAchievement.f_instance != null)
                    {
                        SCR_OpenAchievement.f_instance.SetPromptState(false);
                    }
                    if (SCR_BelowChapterBtn.f_instance != null)
                    {
                        SCR_BelowChapterBtn.f_instance.SetAchievementTipsState(false);
                    }
                }
                // The reward is shown for the claimed name whether or not it was still in the
                // claimable list.
                SCR_AchievementMgr.f_instance.ShowReward(sAchievement);
            }
            else
            { 
                Debug.Log("成就领取物品失败");
            }
        }

        /// <summary>
        /// 判断主菜单门板上是否显示响应按钮提示
        /// </summary>
        /// <returns></returns>
        public bool IsShowPrompt()
        {
            // True while at least one achievement is waiting to be claimed.
            if (ms_lstCanGetAchievement != null && ms_lstCanGetAchievement.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 清除存储的相关数据
        /// </summary>
        public void ClearData()
        {
            // Each collection is cleared in place rather than replaced, so the singleton keeps its
            // same lists across resets.
            if (ms_lstFinishAchievement != null)
            {
                ms_lstFinishAchievement.Clear();
            }
            if (ms_lstCanGetAchievement != null)
            {
                ms_lstCanGetAchievement.Clear();
            }
            if (m_dicOneValueType != null)
            {
                m_dicOneValueType.Clear();
            }
            if (m_dicTwoValeType != null)
            {
                m_dicTwoValeType.Clear();
            }           
        }
        #endregion
        #endregion

        #region 属性

        public ReadOnlyDictionary<string, int> f_dicOneValueType
        {
            // Each read wraps the live dictionary in a new ReadOnlyDictionary.
            get { return new ReadOnlyDictionary<string, int>(m_dicOneValueType); }
        }

        public ReadOnlyDictionary<string, Dictionary<int,int>> f_dicTwoValeType
        {
            get { return new ReadOnlyDictionary<string, Dictionary<int,int>>(m_dicTwoValeType); }
        }

        #endregion

        #region 单例

        private static CSAchievementMgr ms_instance;

        public static CSAchievementMgr f_instance
        {
            get
            {
                // The instance is created on first access and reused afterwards.
                if (ms_instance == null)
                {
                    ms_instance = new CSAchievementMgr();
                }
                return ms_instance;
            }
        }
        #endregion
    }
}
