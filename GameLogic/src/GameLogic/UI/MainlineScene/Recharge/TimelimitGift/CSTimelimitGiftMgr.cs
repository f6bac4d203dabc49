/*
 * Keeps the current time-limited gift name and its remaining seconds in a singleton created on
 * first access, and counts the seconds down through a tick registered with SCR_TickMgr.
 * ChangeCurGiftInfo sets the gift, replaces any running tick and refreshes SCR_TimelimitGiftWnd
 * and SCR_OpenTimelimitGift when they exist. Each tick decrements the seconds and pushes
 * GetTimeFormat text to the window; at zero it stops the tick and asks the server for the next
 * gift. Separately, SaveTimelimit queues award strings, and ShowResumeAwardWnd later turns them
 * into reward windows and clears the queue.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;using UnityEngine;using GameLogic.Rpc;using GameEngine.Tick;using GameLogic.Common;

namespace GameLogic.UI.MainlineScene.Recharge.TimelimitGift
{
    /// <summary>
    /// 限时礼包管理
    /// </summary>
    class CSTimelimitGiftMgr
    {
        public string f_sCurGiftName
        {
            get { return m_sCurGiftName; }
        }
        private string m_sCurGiftName = "";

        private static CSTimelimitGiftMgr ms_instance;

        private int m_uSeconds;
        /// <summary>
        /// Handle of the countdown tick, set to null when the countdown runs out.
        /// </summary>
        private GameEngine.Tick.CSTick m_dicTick = null;

        /// <summary>
        /// Award strings kept by SaveTimelimit; created on the first save and emptied by
        /// ShowResumeAwardWnd.
        /// </summary>
        private List<string> m_awardlst = null;

        // 改变限时礼包
        public void ChangeCurGiftInfo(string sGiftName, int uSeconds)
        {
            m_sCurGiftName = sGiftName;
            m_uSeconds = uSeconds;

            // The old tick is removed first so two countdowns never decrement m_uSeconds at once.
            if (m_dicTick != null)
            {
                SCR_TickMgr.UnRegisterTick(m_dicTick);
            }

            if (!string.IsNullOrEmpty(m_sCurGiftName))
            {
                m_dicTick = SCR_TickMgr.RegisterTick(TimelimitOnTick, 1000);
                // Running one tick right away shows the time immediately instead of after the
                // first interval.
                TimelimitOnTick();
            }

            if (SCR_TimelimitGiftWnd.f_instance != null)
            {
                // 刷新时限礼包窗口
                SCR_TimelimitGiftWnd.f_instance.OpenTimelimitGiftWnd();
            }

            if (SCR_OpenTimelimitGift.f_instance != null)
            {
                // 刷新时限礼包显示状态
                SCR_OpenTimelimitGift.f_instance.RefreshState();
            }
        }

        // 限时礼包倒计时刷新
        private void TimelimitOnTick()
        {
            if (m_uSeconds <= 0)
            {
                // 移除倒计时
                SCR_TickMgr.UnRegisterTick(m_dicTick);
                m_dicTick = null;

                // 通知服务器获得下一个限时礼包
                CSGac2GasShellCall.GetCurGiftInfo();
            }

            --m_uSeconds;
            
            if (SCR_TimelimitGiftWnd.f_instance != null)
            {
                SCR_TimelimitGiftWnd.f_instance.SetTime(GetTimeFormat());
            }
        }

        // 获取显示时间
        public string GetTimeFormat()
        {
            // Whole days and leftover whole hours, with minutes dropped; e.g. 97200 seconds gives
            // day 1 and hour 27 - 24 = 3, so "1天3小时", while 1800 seconds gives day 0 and hour 0,
            // so "<1小时".
            int day = m_uSeconds / 60 / 60 / 24;
            int hour = m_uSeconds / 60 / 60 - day * 24;
            string strFormat = "";
            if (day > 0)
                strFormat = hour > 0 ? day + "天" + hour + "小时" : day + "天";
            else
                strFormat = hour > 0 ? hour + "小时" : "<1小时";
            return strFormat;
        }

        /// <summary>
        /// 保存获得的限时礼包
        /// </summary>
        /// <param name="bIsSuccess"></param>
        /// <param name="sTotalAwardStr"></param>
        public void SaveTimelimit(bool bIsSuccess, string sTotalAwardStr)
        {
            Debug.Log("SaveTimelimit: " + bIsSuccess + ", " + sTotalAwardStr);
            // The list is created even for a failed result, but only successful award strings are
            // stored.
            if(m_awardlst == null)
                m_awardlst = new List<string>();

            if (bIsSuccess)
                m_awardlst.Add(sTotalAwardStr);
        }

        /// <summary>
        /// 显示补返的奖励
        /// </summary>
        public void ShowResumeAwardWnd()
        {
            if(m_awardlst != null && m_awardlst.Count > 0)
            {
                Debug.Log("ShowResumeAwardWnd count : " + m_awardlst.Count);
                for (int i = 0; i < m_awardlst.Count; i++)
                {
                    // One reward window is created per stored string, even when the string is
                    // empty and nothing is shown in it.
                    GameObject go = CSPrefabMgr.CreateGameObject("RewardWnd");
                    go.transform.parent = SCR_MainLineRoot.GetTransformParent();
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;

                    Dictionary<string, int> awardItemDic = new Dictionary<string, int>();
                    if(m_awardlst[i] != null && m_awardlst[i] != "")
                    {
                        // Each string holds '&'-separated items of name,count,type; e.g.
                        // "A,2,X&B,1,兵种" yields {A:2, "B&Solider":1}, and a repeated name keeps
                        // the last count.
                        string[] gooerarr = m_awardlst[i].Split('&');
                        for (int j = 0; j < gooerarr.Length; j++)
                        {
                            string[] gooeritemarr = gooerarr[j].Split(',');
                            string strName = gooeritemarr[0];
                            int uCount = int.Parse(gooeritemarr[1]);
                            string strType = gooeritemarr[2];
                            if (strType == "兵种")
                                strName = strName + "&Solider";
                            awardItemDic[strName] = uCount;
                        }

                        SCR_RewardMgr scrRewardMgr = go.GetComponent<SCR_RewardMgr>();
                        scrRewardMgr.ShowReward(awardItemDic);
                    }
                }
                // Cleared after display so the same awards are not shown twice.
                m_awardlst.Clear();
            }
        }

        public static CSTimelimitGiftMgr f_instance
        {
            get
            {
                // Created on first access.
                if (ms_instance == null)
                    ms_instance = new CSTimelimitGiftMgr();
                return ms_instance;
            }
        }
    }
}
