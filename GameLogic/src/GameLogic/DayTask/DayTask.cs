/*
 * Keeps the client-side record of daily tasks in one static dictionary keyed by task name.
 * SetDayTaskMemo fills it from server data, and callers read it back by name or as a whole for
 * display. DayTaskMemoOrder rebuilds that dictionary so that completed but unclaimed tasks come
 * first, then unfinished ones, then claimed ones. DayTaskForward routes a task name to the screen
 * where that task can be worked on, while the complete and receive calls only forward the name to
 * the server. Online-time tasks use the Tick class, a one-shot timer that asks the server to check
 * the task when it fires and then releases its handle so that a new timer can be started.
 */
using System.Collections.Generic;
using GameEngine.Tick;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Rpc;
using GameLogic.InitData;
using GameLogic.Scene.selectLevelScene.card;

namespace GameLogic.DayTask
{
    class CSDayTaskMemo
    {
        /// <summary>
        /// Pending timer for type 1 online tasks. Null, or a Tick whose handle is already cleared,
        /// means a new timer may be created.
        /// </summary>
        private static Tick m_tickOnline;
        /// <summary>
        /// Pending timer for type 2 (interval) online tasks, following the same rules as
        /// m_tickOnline.
        /// </summary>
        private static Tick m_tickTimeOnline;

        private string m_sTaskContent;                                      //任务名称
        private int m_uTaskNum;                                               //任务中的合成次数
        private int m_uCompleteNum;                                         //已经完成的合成次数
        private bool m_bComplete;                                            //是否完成
        private bool m_bReceive;		                                          //是否领取
        /// <summary>
        /// Keyed by task name and shared by all callers. New keys are added only by SetDayTaskMemo,
        /// and DayTaskMemoOrder only re-adds the existing entries.
        /// </summary>
        private static Dictionary<string, CSDayTaskMemo> m_dictDayTaskMemo;    //获取字典

        static CSDayTaskMemo()
        {
            m_dictDayTaskMemo = new Dictionary<string, CSDayTaskMemo>();
        }

        public static Dictionary<string, CSDayTaskMemo> GetDict()
        {
            return m_dictDayTaskMemo;
        }

        /// <summary>
        /// 每日任务排序
        /// </summary>
        public static void DayTaskMemoOrder()
        {
            // Three buckets collect the entries by state before the shared dictionary is cleared
            // and refilled.
            var bCompleteDic = new Dictionary<string, CSDayTaskMemo>();
            var bNoCompleteDic = new Dictionary<string, CSDayTaskMemo>();
            var bReceiveDic = new Dictionary<string, CSDayTaskMemo>();

            CSDayTaskMemo tempDay;
            foreach (var pair in m_dictDayTaskMemo)
            {
                tempDay = pair.Value;
                // Received is tested first, so a task that is both complete and received lands in
                // the received bucket, not the completed one.
                if (tempDay.f_bReceive)
                {
                    bReceiveDic.Add(pair.Key, pair.Value);
                }
                else if (tempDay.f_bComplete)
                {
                    bCompleteDic.Add(pair.Key, pair.Value);
                }
                else
                {
                    bNoCompleteDic.Add(pair.Key, pair.Value);
                }
            }
            // The same keys and objects go back in the order completed-unclaimed, unfinished,
            // claimed, so the entry count does not change.
            m_dictDayTaskMemo.Clear();

            foreach (KeyValuePair<string, CSDayTaskMemo> item in bCompleteDic)
            {
                m_dictDayTaskMemo.Add(item.Key, item.Value);
            }

            foreach (KeyValuePair<string, CSDayTaskMemo> item in bNoCompleteDic)
            {
                m_dictDayTaskMemo.Add(item.Key, item.Value);
            }

            foreach (KeyValuePair<string, CSDayTaskMemo> item in bReceiveDic)
            {
                m_dictDayTaskMemo.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// 设置每日任务信息
        /// </summary>
        /// <param name="sTaskName">任务名称</param>
        /// <param name="uCompleteNum">任务完成次数</param>
        /// <param name="bComplete">任务是否完成</param>
        /// <param name="bReceive">任务是否领取</param>
        public static void SetDayTaskMemo(string sTaskName, int uCompleteNum, bool bComplete, bool bReceive)
        {
            CSDayTaskMemo dayTaskMemo;
            // An existing entry keeps its content and target count; only the progress and the two
            // flags are overwritten.
            if (m_dictDayTaskMemo.ContainsKey(sTaskName) == true)
            {
                dayTaskMemo = m_dictDayTaskMemo[sTaskName];
                dayTaskMemo.m_uCompleteNum = uCompleteNum;
                dayTaskMemo.m_bComplete = bComplete;
                dayTaskMemo.m_bReceive = bReceive;
            }
            else
            {
                // New entries take their content and target count from CSDayTaskCfg, so the name
                // must exist in that config.
                CSDayTaskMemo csDayTaskMemo = new CSDayTaskMemo();
                csDayTaskMemo.m_sTaskContent = CSDayTaskCfg.GetData(sTaskName).f_sTaskContent;
                csDayTaskMemo.m_uTaskNum = CSDayTaskCfg.GetData(sTaskName).f_uTaskNum;
                csDayTaskMemo.m_uCompleteNum = uCompleteNum;
                csDayTaskMemo.m_bComplete = bComplete;
                csDayTaskMemo.m_bReceive = bReceive;
                m_dictDayTaskMemo.Add(sTaskName, csDayTaskMemo);
            }
        }

        public static CSDayTaskMemo GetDayTaskMemo(string sTaskName)
        {
            // A missing name is logged and gives null, so callers must check the result before
            // using it.
            if (m_dictDayTaskMemo.ContainsKey(sTaskName) == false)
            {
                Debug.Log("没有这个任务：" + sTaskName);
                return null;
            }

            CSDayTaskMemo dayTaskMemo = m_dictDayTaskMemo[sTaskName];
            return dayTaskMemo;
        }

        /// <summary>
        /// 根据任务进度，页面跳转
        /// </summary>
        /// <param name="sTaskName"></param>
        public static void DayTaskForward(string sTaskName)
        {
            // Names not listed below fall to the default case and do nothing.
            switch (sTaskName)
            {
                //（下面村庄）跳转到副本界面
                case "副本勇者":
                case "士兵升级":
                case "精英副本":
                    {
                        SCR_MainlineBtn.f_instance.OpenMainLineLevel();
                    }
                    break;
                //（名人馆数据面板）跳转到名人馆界面
                case "技能升级":
                case "强化进阶":
                case "士兵进化":
                    {
                        SCR_HeroBtn.f_instance.OpenHeroListWnd();
                    }
                    break;
                //（城堡大门）跳转到pvp界面
                case "对战王者":
                    {
                        // While the guide is running, PVP stays blocked until the prerequisite
                        // step of the PVP entry guide has finished. Until then the player gets an
                        // error sound and a notice instead of entering PVP.
                        if (
                            SCR_GuideMgr.m_bGuideState
                            && (!I_Unity2Dll.CheckFinished(CSGuideCfg.GuideInfoDict["进入PVP"].f_sPreGuideName))
                        )
                        {
                            I_Unity2Dll.PlaySound("点击界面错误反馈");
                            CSShowWaveLabel.ShowWaveLabel("该功能暂时未开启", Vector3.zero, false);
                        }
                        else
                        {
                            // The daily task window is destroyed before entering PVP.
                            SCR_DayTask.f_instance.DestroyDayTask(true);
                            I_Unity2Dll.PlaySound("点击确认");
                            I_Unity2Dll.EnterPVP();
                        }
                    }
                    break;
                case "深海捞宝":
                    {
                        CSCardMgr.f_instance.OpenCardWnd();
                    }
                    break;
                case "限时杀敌":
                    {
                        SCR_ActivityMgr.f_instance.SetClickActivity("threeMinutes");
                    }
                    break;
                case "夺金矿":
                    {
                        SCR_ActivityMgr.f_instance.SetClickActivity("FightGoldHill");
                    }
                    break;
                case "三头龙":
                    {
                        SCR_ActivityMgr.f_instance.SetClickActivity("NewGamingType");
                    }
                    break;
                // Online-time tasks have no screen to open, so they only play a feedback sound.
                case "在线0分钟":
                case "在线15分钟":
                case "在线30分钟":
                case "在线45分钟":
                case "固定时间在线任务一":
                case "固定时间在线任务二":
                    {
                        I_Unity2Dll.PlaySound("点击界面正确响应");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 向服务器发送每日任务完成请求
        /// </summary>
        /// <param name="sTaskName"></param>
        public static void DayTaskComplete(string sTaskName)
        {
            CSGac2GasShellCall.DayTaskComplete(sTaskName);
        }

        /// <summary>
        /// 向服务器发送每日任务领取请求
        /// </summary>
        /// <param name="sTaskName"></param>
        public static void DayTaskReceive(string sTaskName)
        {
            CSGac2GasShellCall.DayTaskReceive(sTaskName);
        }

        /// <summary>
        /// 设置每日任务定时领取时间
        /// </summary>
        /// <param name="sTaskName"></param>
        /// <param name="uRestTime"></param>
        public static void RetOnlineRestTime(string sTaskName, int uRestTime)
        {
            // A timer is started only when none exists or the previous one has already fired and
            // cleared its handle. Calls made while a timer is pending are ignored, even with a
            // different task name or time.
            if (m_tickOnline == null || (m_tickOnline != null && m_tickOnline.f_tickOnline == null))
            {
                // Type 1 makes the timer call CheckOnlineTask on the server. uRestTime is
                // multiplied by 1000 in Tick, so 30 becomes an interval of 30000.
                m_tickOnline = new Tick(sTaskName, 1, uRestTime);
            }
        }

        /// <summary>
        /// 设置领取奖励时间间隔
        /// </summary>
        /// <param name="sTaskName"></param>
        /// <param name="uRestTime"></param>
        public static void RetRestTime(string sTaskName, int uRestTime)
        {
            if (m_tickTimeOnline == null || (m_tickTimeOnline != null && m_tickTimeOnline.f_tickOnline == null))
            {
                // Type 2 makes the timer call CheckTimeOnlineTask on the server when it fires.
                m_tickTimeOnline = new Tick(sTaskName, 2, uRestTime);
            }
        }

        /// <summary>
        /// 清除tick控件
        /// </summary>
        public static void ClearTick()
        {
            // Only pending timers are unregistered here. A timer that already fired stays in its
            // field, but the Ret methods treat it as free anyway.
            if (m_tickOnline != null && m_tickOnline.f_tickOnline != null)
            {
                SCR_TickMgr.UnRegisterTick(m_tickOnline.f_tickOnline);
                m_tickOnline = null;
            }

            if (m_tickTimeOnline != null && m_tickTimeOnline.f_tickOnline != null)
            {
                SCR_TickMgr.UnRegisterTick(m_tickTimeOnline.f_tickOnline);
                m_tickTimeOnline = null;
            }
        }

        public string f_sTaskContent
        {
            get
            {
                return m_sTaskContent;
            }
        }

        public int f_uTaskNum
        {
            get
            {
                return m_uTaskNum;
            }
        }

        public int f_uCompleteNum
        {
            get
            {
                return m_uCompleteNum;
            }
        }

        public bool f_bComplete
        {
            get
            {
                return m_bComplete;
            }
        }

        public bool f_bReceive
        {
            get
            {
                return m_bReceive;
            }
        }
    }

    /// <summary>
    /// 创建定时器
    /// </summary>
    class Tick
    {
        /// <summary>
        /// Handle from SCR_TickMgr. It is set to null after the first firing, which is how
        /// CSDayTaskMemo tells that the timer is spent.
        /// </summary>
        private CSTick m_tickOnline;
        private string m_sTaskName;
        private int m_uType;//1,定时领取的奖励，2,领取时间间隔的奖励

        public Tick(string sTaskName,int uType,int uTickInterval)
        {
            this.m_sTaskName = sTaskName;
            this.m_uType = uType;
            // The interval is the given value times 1000; for example, 15 becomes 15000.
            this.m_tickOnline = SCR_TickMgr.RegisterTick(CheckOnlineTask, uTickInterval * 1000);
        }

        /// <summary>
        /// 检查领取在线任务
        /// </summary>
        private void CheckOnlineTask()
        {
            // Any type other than 1 or 2 sends nothing to the server, but the timer is still
            // unregistered.
            if (m_uType == 1)
            {
                CSGac2GasShellCall.CheckOnlineTask(m_sTaskName);
            }
            else if(m_uType == 2)
            {
                CSGac2GasShellCall.CheckTimeOnlineTask(m_sTaskName);
            }
            // Unregistering after the first call makes the timer fire only once.
            SCR_TickMgr.UnRegisterTick(m_tickOnline);
            m_tickOnline = null;
        }

        public CSTick f_tickOnline
        {
            get
            {
                return m_tickOnline;
            }
        }
    }
}
