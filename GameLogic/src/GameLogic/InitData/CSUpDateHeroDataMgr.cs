/*
 * A lazily created singleton that relays hero level and experience updates. It writes each update
 * into CSHeroData, notifies the upgrade UI manager when one exists, and records the name of each
 * hero updated since the last begin call. The expected sequence is UpDateHeroMsgBegin, one
 * UpDateHeroMsg per hero, then RetHeroUpgradeInfoEnd.
 */
using UnityEngine;
using GameLogic.Config;
using System.Collections.Generic;

namespace GameLogic.InitData
{
    public class CSUpDateHeroDataMgr
    {
        /// <summary>
        /// The private constructor means the only instance is the one created by f_Instacne.
        /// </summary>
        private CSUpDateHeroDataMgr()
        {
            m_UpDateHeros = new List<string>();
        }

        private static CSUpDateHeroDataMgr ms_instance;
        /// <summary>
        /// 更新武将外部接口
        /// </summary>
        public static CSUpDateHeroDataMgr f_Instacne
        {
            get
            {
                if(ms_instance == null)
                {
                    ms_instance = new CSUpDateHeroDataMgr();
                }
                return ms_instance;
            }
        }

        /// <summary>
        /// UpDateHeroMsgBegin clears this list and UpDateHeroMsg appends to it.
        /// RetHeroUpgradeInfoEnd leaves it as it is.
        /// </summary>
        private List<string> m_UpDateHeros;

        public void UpDateHeroMsgBegin()
        {
            m_UpDateHeros.Clear();
        }

        public void UpDateHeroMsg(string sHeroName, int uPreLevel, int uPreExp, int uCurLevel, int uCurExp, int uAddExp)
        {
            m_UpDateHeros.Add(sHeroName);
            // CSHeroData is updated before the UI manager is notified. With no UI instance, only
            // the data changes.
            CSHeroData.UpDateHeroData(sHeroName, uPreLevel, uPreExp, uCurLevel, uCurExp, uAddExp);

            if(SCR_UpgradeHeroMgr.f_instance != null)
            {
                SCR_UpgradeHeroMgr.f_instance.RetHeroUpgradeInfo(sHeroName, uPreLevel, uPreExp, uCurLevel, uCurExp, uAddExp);
            }
        }

        /// <summary>
        /// Only signals the UI manager, if one exists. It does not touch the recorded hero list.
        /// </summary>
        public void RetHeroUpgradeInfoEnd()
        {
            if (SCR_UpgradeHeroMgr.f_instance != null)
            {
                SCR_UpgradeHeroMgr.f_instance.RetHeroUpgradeInfoEnd();
            }
        }
    }
}
