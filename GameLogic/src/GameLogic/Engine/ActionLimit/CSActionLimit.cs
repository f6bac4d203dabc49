/*
 * Maps a soldier count to an action value through threshold tables read from CSActionLimitCfg. The
 * manager loads a named table, sorts it by ascending condition, wraps it in a CSActionLimit and
 * keeps that object in a static list. The static CheckActionLimit then re-evaluates every
 * registered limit whose first entry has the given type and fires each one's callback. Callers
 * keep the returned object to read f_fActionValue and to unregister it later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using GameLogic;
using GameLogic.Config;

namespace GameLogic.Engine.ActionLimit
{
    /// <summary>
    /// 行动力限制
    /// </summary>
    class CSActionLimit
    {
        //行动力项目
        public List<CSActionLimitCfg> m_LstActionLimitCfg;
        //行动力限制回调代理
        private ActionLimitDelegate m_Func;
        //当前行动力
        private float m_fActionValue;

        public CSActionLimit(List<CSActionLimitCfg> lstActionLimitCfg, ActionLimitDelegate func = null)
        {
            m_LstActionLimitCfg = lstActionLimitCfg;
            // This runs before m_Func is set, so the callback does not fire during construction.
            // The initial value is the result for a count of zero.
            CheckActionLimit(0);
            m_Func = func;
        }

        /// <summary>
        /// 检查行动力限制
        /// </summary>
        public void CheckActionLimit(float uSoldierNum)
        {
            int len = m_LstActionLimitCfg.Count;
            // The value starts at -1 and stays there when no threshold is reached.
            m_fActionValue = -1;
            // Because the list is sorted ascending, the last matching entry wins, which is the
            // highest condition not above the count. For example, conditions 0, 10 and 20 with
            // values 5, 3 and 1 give 3 for a count of 15 and 1 for a count of 25.
            for (int i = 0; i < len; i++)
            {
                if (uSoldierNum >= m_LstActionLimitCfg[i].f_sLimitCondition)
                {
                    m_fActionValue = m_LstActionLimitCfg[i].f_sLimitValue;
                }
            }

            // The callback runs on every check, whether or not the value changed.
            if (m_Func != null)
            {
                m_Func();
            }
        }

        public float f_fActionValue
        {
            get { return m_fActionValue; }
        }
    }

    /// <summary>
    /// 行动力限制管理器
    /// </summary>
    class CSActionLimitMgr
    {
        //行动力限制链表
        static private List<CSActionLimit> m_lstActionLimit = new List<CSActionLimit>();

        /// <summary>
        /// 注册一个行动力限制
        /// </summary>
        public static CSActionLimit RegisterActionLimit(string sLimitName, ActionLimitDelegate func = null)
        {
            List<CSActionLimitCfg> lstActionLimitCfg = CSActionLimitCfg.GetLstData(sLimitName);

            int nCnt = lstActionLimitCfg.Count();

            // A bubble sort puts the config list in ascending order of condition, in place.
            // CSActionLimit.CheckActionLimit relies on this order to pick the highest threshold
            // reached.
            for (int i = 0; i < nCnt - 1; ++i)
            {
                for (int j = 0; j < nCnt - 1 - i; ++j)
                {
                    if (lstActionLimitCfg[j].f_sLimitCondition > lstActionLimitCfg[j + 1].f_sLimitCondition) //交换两数位置
                    {
                        CSActionLimitCfg temp = lstActionLimitCfg[j];
                        lstActionLimitCfg[j] = lstActionLimitCfg[j + 1];
                        lstActionLimitCfg[j + 1] = temp;
                    }
                }
            }

            CSActionLimit actionLimit = new CSActionLimit(lstActionLimitCfg, func);
            if(!m_lstActionLimit.Contains(actionLimit))
            {
                m_lstActionLimit.Add(actionLimit);
            }
            return actionLimit;
        }

        /// <summary>
        /// 注销一个行动力限制
        /// </summary>
        public static void UnRegisterActionLimit(CSActionLimit actionLimit)
        {
            if(m_lstActionLimit.Contains(actionLimit))
            {
                m_lstActionLimit.Remove(actionLimit);
            }
        }

        /// <summary>
        /// 检查行动力限制
        /// </summary>
        public static void CheckActionLimit(string sLimitType, float uSoldierNum)
        {
            int len = m_lstActionLimit.Count();
            for(int i = 0; i < len; i++)
            {
                // Each limit is matched by the type of its first config entry, so every registered
                // limit needs at least one entry or this indexing throws.
                if(m_lstActionLimit[i].m_LstActionLimitCfg[0].f_sLimitType == sLimitType)
                {
                    m_lstActionLimit[i].CheckActionLimit(uSoldierNum);
                }
            }
        }
    }
}
