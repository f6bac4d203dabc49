/*
 * Holds the client-side state of the daily tasks. CSDayTaskAward keeps the complete and received
 * flags of each extra award in a static dictionary keyed by award number, while task entries live
 * in CSDayTaskMemo, keyed by task name. CSDayTask fills both stores during initialization. From
 * them it recomputes whether anything is claimable and which award items to show as bubbles, and
 * it passes the results to the SCR_DayTask and SCR_DayTaskMgr screens when they exist. Requests to
 * the server go out through CSGac2GasShellCall.
 */
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Rpc;

namespace GameLogic.DayTask
{
    class CSDayTaskAward
    {
        private bool m_bComplete = false;
        private bool m_bReceive = false;

        /// <summary>
        /// Shared by all callers for the whole run; entries are added or updated here, never
        /// removed.
        /// </summary>
        static Dictionary<int, CSDayTaskAward> m_dictDayTaskAward;

        static CSDayTaskAward()
        {
            m_dictDayTaskAward = new Dictionary<int, CSDayTaskAward>();
        }

        public static Dictionary<int, CSDayTaskAward> GetDict()
        {
            return m_dictDayTaskAward;
        }

        public static void SetDayTaskAward(int uTaskNum, bool bComplete, bool bReceive)
        {
            CSDayTaskAward dTaskMemo;
            //加入一个任务
            if (m_dictDayTaskAward.ContainsKey(uTaskNum))
            {
                // An existing entry is updated in place, so any reference already handed out by
                // GetDayTaskAward sees the new flags.
                dTaskMemo = m_dictDayTaskAward[uTaskNum];
                dTaskMemo.m_bComplete = bComplete;
                dTaskMemo.m_bReceive = bReceive;
            }
            else
            {
                // A new entry is created for an award number not seen before.
                CSDayTaskAward dTaskAward = new CSDayTaskAward();
                dTaskAward.m_bComplete = bComplete;
                dTaskAward.m_bReceive = bReceive;
                m_dictDayTaskAward.Add(uTaskNum, dTaskAward);
            }
        }

        public static CSDayTaskAward GetDayTaskAward(int uTaskNum)
        {
            if (!m_dictDayTaskAward.ContainsKey(uTaskNum))
            {
                UnityEngine.Debug.Log("没有这个任务数：" + uTaskNum);
                // A missing number gives null with an info log, not an error.
                return null;
            }
            CSDayTaskAward dayTaskMemo = m_dictDayTaskAward[uTaskNum];
            return dayTaskMemo;
        }

        /// <summary>
        /// 领取额外奖励
        /// </summary>
        public static void DayTaskAwardReceive(int uTaskNum)
        {
            // Only sends the request; the local flags stay unchanged until SetDayTaskAward is
            // called again.
            CSGac2GasShellCall.DayTaskAwardReceive(uTaskNum);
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


    class CSDayTask
    {
        /// <summary>
        /// Set to true by NeedUpdateTaskInfo; nothing in this class sets it back to false.
        /// </summary>
        static public bool ms_bNeesUpdate = false;
        static public int ms_uCompleteNum = 0;
        /// <summary>
        /// Rebuilt from scratch each time RetReceiveAwardBubble runs.
        /// </summary>
        static public List<string> ms_lstAward = new List<string>();
        public static void InitDayTaskMemo(string sTaskName, int uCompleteNum, bool bComplete, bool bReceive)
        {
            CSDayTaskMemo.SetDayTaskMemo(sTaskName, uCompleteNum, bComplete, bReceive);
        }

        /// <summary>
        /// The bubble list is rebuilt before the reorder. Both read every stored memo, so this
        /// should run only after the last InitDayTaskMemo call, or the missing tasks are left out.
        /// </summary>
        public static void InitDayTaskMemoEnd()
        {
            //今日任务简略信息初始化完成处理
            RetReceiveAwardBubble();
            DayTaskMemoOrder();
        }

        public static void InitDayTaskAward(int uAwardNum, bool bComplete, bool bReceive)
        {
            CSDayTaskAward.SetDayTaskAward(uAwardNum, bComplete, bReceive);
        }


        /// <summary>
        /// 排序
        /// </summary>
        public static void DayTaskMemoOrder()
        {
            CSDayTaskMemo.DayTaskMemoOrder();
        }

        /// <summary>
        /// 更新今日任务进度
        /// </summary>
        public static void RetCompleteTaskCount(int uCount)
        {
            ms_uCompleteNum = uCount;
        }

        //需要更新今日任务
        public static void NeedUpdateTaskInfo()
        {
            ms_bNeesUpdate = true;
        }

        public static void NeedGetTaskInfo()
        {
            // Always passes true to the server call.
            CSGac2GasShellCall.NeedGetTaskInfo(true);
        }

        /// <summary>
        /// 界面回调
        /// </summary>
        public static void RetUpdateTaskInfo()
        {
            SCR_DayTaskMgr.RetUpdateTaskInfo();
        }

        /// <summary>
        /// 今日任务是否有可领取的奖励
        /// </summary>
        public static void RetCanReceiveAward()
        {
            // Reads the stored flags as they stand and does not change them, so both stores must
            // already hold the latest state when this runs.
            bool bCanReceive = false;
            //查找额外奖励
            Dictionary<int, CSDayTaskAward> dicAward = CSDayTaskAward.GetDict();
            foreach(KeyValuePair<int, CSDayTaskAward> _pair in dicAward)
            {
                if (_pair.Value.f_bComplete && !_pair.Value.f_bReceive)
                {
                    bCanReceive = true;
                    break;
                }
            }

            // Skipped once an extra award already qualifies, since one claimable entry is enough.
            if (!bCanReceive)
            {
                //查找任务奖励
                Dictionary<string, CSDayTaskMemo> dicCompleteMemo = CSDayTaskMemo.GetDict();
                foreach (KeyValuePair<string, CSDayTaskMemo> _pair in dicCompleteMemo)
                {
                    if (_pair.Value.f_bComplete && !_pair.Value.f_bReceive)
                    {
                        bCanReceive = true;
                        break;
                    }
                }
            }

            // The screen is told only when its instance check passes; otherwise the result is
            // dropped.
            if (SCR_DayTask.f_instance)
            {
                SCR_DayTask.f_instance.RetCanReceiveAward(bCanReceive);
            }
        }

        /// <summary>
        /// 今日任务完成，但未领取的奖励
        /// </summary>
        public static void RetReceiveAwardBubble()
        {
            // Cleared first so that items from tasks claimed since the last run do not linger.
            ms_lstAward.Clear();
            //查找任务奖励
            Dictionary<string, CSDayTaskMemo> dicCompleteMemo = CSDayTaskMemo.GetDict();
            foreach (KeyValuePair<string, CSDayTaskMemo> _pair in dicCompleteMemo)
            {
                // A task qualifies only when all three hold: its config asks for a bubble, it is
                // complete, and it is not yet received. The memo key is the task name used for the
                // config lookup.
                if (CSDayTaskCfg.GetData(_pair.Key).f_bShowBubble 
                    && _pair.Value.f_bComplete 
                    && !_pair.Value.f_bReceive)
                {
                    // GetAwardItem receives the list built so far, and its return value replaces
                    // ms_lstAward, which is passed in again for the next qualifying task.
                    ms_lstAward = CSDayTaskCfg.GetAwardItem(ms_lstAward, _pair.Key);
                }
            }
            if (SCR_DayTask.f_instance)
            {
                SCR_DayTask.f_instance.ResetItemBubble();
            }
        }

        /// <summary>
        /// 当日任务完成
        /// </summary>
        public static void RetDayTaskComplete(bool bSuc, string sTaskName)
        {
            // A failed reply changes nothing.
            if (bSuc)
            {
                RetCanReceiveAward();
                DayTaskMemoOrder();
                // The bubble list only includes tasks whose config shows bubbles, so it is rebuilt
                // only when this task is one of them.
                if (CSDayTaskCfg.GetData(sTaskName).f_bShowBubble)
                {
                    RetReceiveAwardBubble();
                }
            }
        }

        /// <summary>
        /// 任务奖励领取
        /// </summary>
        public static void RetDayTaskReceive(bool bSuc, string sTaskName)
        {
            if (bSuc)
            {
                // The claimable state is recomputed before the reorder and the bubble rebuild, in
                // the same order as RetDayTaskComplete.
                RetCanReceiveAward();
                DayTaskMemoOrder();
                if (CSDayTaskCfg.GetData(sTaskName).f_bShowBubble)
                {
                    RetReceiveAwardBubble();
                }
                // As with SCR_DayTask, the manager screen may not exist.
                if (SCR_DayTaskMgr.f_instance != null)
                {
                    SCR_DayTaskMgr.f_instance.ResetMemo(sTaskName);
                }
            }
        }

        /// <summary>
        /// 额外奖励领取
        /// </summary>
        public static void RetTaskAwardReceive(bool bSuc, int uAwardNum)
        {
            if (bSuc)
            {
                // Only the claimable flag and the matching award item are refreshed; the memo
                // order and bubbles are left alone.
                RetCanReceiveAward();
                // The manager screen may not exist here either.
                if (SCR_DayTaskMgr.f_instance != null)
                {
                    SCR_DayTaskMgr.f_instance.ResetTaskItem(uAwardNum);
                }
            }
        }
    }
}
