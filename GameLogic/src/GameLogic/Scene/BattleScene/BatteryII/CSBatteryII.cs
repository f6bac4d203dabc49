/*
 * Tracks a battery resource in battle: a count of whole batteries plus a 0–100 charge that kills
 * fill. Every full 100 of charge becomes one battery, up to a configured maximum. Each change goes
 * through SetShowBatteryData, which updates the on-screen battery and writes the count and charge
 * into CSOneVSSeven's statics. In a 1v7 field, SetBatteryData restores the values from those
 * statics. m_bOpen is set only in the constructor, and m_bUsing afterwards changes only through
 * SetBatteryState.
 */
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Guide;
using GameLogic.Scene.BattleScene.OneVSSeven;
using GameLogic.UI.Demo2Scene.BatteryII;
using UnityEngine;

namespace GameLogic.Scene.BattleScene.BatteryII
{
    class CSBatteryII
    {
        private int m_uBatteryMaxNum;
        private int m_uBatteryNum;

        private float m_fBatteryPercent;
        private float m_fAddBatteryQuotiety;//电池增加系数
        private bool m_bUsing;
        private bool m_bOpen;

        public CSBatteryII()
        {
            m_uBatteryNum = CSBattleValueCfg.GetData("电池初始使用次数").f_uNum;
            m_fBatteryPercent = 0.0f;
            // Batteries are open only when the "电池" action is open and the current field type is
            // not "玩法". Otherwise m_bUsing starts true, so CanUseBatteryII reports false.
            if (CSActionOpen.IsOpenAction("电池", false)&& CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_sFieldType != "玩法")
            {
                m_bUsing = false;
                m_bOpen = true;
            }
            else
            {
                m_bUsing = true;
                m_bOpen = false;
            }
            m_fAddBatteryQuotiety = CSBattleValueCfg.GetData("杀敌恢复电量值").f_fNum;
            m_uBatteryMaxNum = CSBattleValueCfg.GetData("电池最大个数").f_uNum;
            // This call keeps the initial count read above, or replaces it with the saved 1v7
            // values when in a 1v7 field.
            SetBatteryData(m_uBatteryNum);
        }

        public void SetBatteryData(int uBatteryNum = 0)
        {
            if (CSSceneMgr.f_sCurFieldId.Contains("OneVSSeven"))
            {
                m_uBatteryNum = CSOneVSSeven.ms_uBatteryNum;
                m_fBatteryPercent = CSOneVSSeven.ms_uBatteryPercent;
            }
            else
            {
                m_uBatteryNum = uBatteryNum;
                m_fBatteryPercent = 0.0f;
            }
            SetShowBatteryData();
        }

        private void SetShowBatteryData()
        {
            // In the PVP refresh style, outside a field whose id contains "pvp", nothing is shown
            // and the 1v7 statics are not written.
            if (CSSceneMgr.f_bPVPRefreshStyle)
            {
                if (!CSSceneMgr.f_sCurFieldId.Contains("pvp"))
                {
                    return;
                }
            }
            bool bIsOpen = false;
            if (m_uBatteryNum > 0 && m_bOpen)
            {
                bIsOpen = true;
            }
            if (SCR_BatteryII.f_Instance != null)
            {
                SCR_BatteryII.f_Instance.ShowBattery(m_uBatteryNum, m_fBatteryPercent, bIsOpen);
            }
            CSOneVSSeven.ms_uBatteryNum = m_uBatteryNum;
            // The charge is truncated to an int when saved, so 57.8 is stored as 57.
            CSOneVSSeven.ms_uBatteryPercent = (int)m_fBatteryPercent;
        }

        public void SetBatteryPercent(CSSoldierCfg soldierCfg)
        {
            if (!m_bOpen)
            {
                return;
            }
            if (CSSceneMgr.f_bPVPRefreshStyle)
            {
                if (!CSSceneMgr.f_sCurFieldId.Contains("pvp"))
                {
                    return;
                }
            }
            // The charge gained per kill is the soldier's fort MP value divided by its refresh
            // count, then divided by the configured coefficient. Example: 30 / 2 / 0.5 gives 30,
            // so a charge of 90 becomes 120, one battery is added and 20 remains.
            float fPercet = soldierCfg.f_uArmsDamageFortMP / (float)soldierCfg.f_uRefreshNum / m_fAddBatteryQuotiety;
            m_fBatteryPercent += fPercet;
            // The loop handles gains of 200 or more. Once the count is at the maximum, the extra
            // full hundreds are discarded.
            while (m_fBatteryPercent >= 100.0f)
            {
                m_fBatteryPercent -= 100.0f;
                if (m_uBatteryNum < m_uBatteryMaxNum)
                {
                    m_uBatteryNum += 1;
                }
            }
            // At the maximum count the charge is held at 100. After a battery is spent, the next
            // kill turns that held charge into a battery at once.
            if (m_uBatteryNum == m_uBatteryMaxNum)
            {
                m_fBatteryPercent = 100.0f;
            }
            SetShowBatteryData();
        }

        public void SetBatteryPercent()
        {
            // Spends one battery; at zero nothing changes and the display is not refreshed.
            if (m_uBatteryNum > 0)
            {
                m_uBatteryNum -= 1;
                SetShowBatteryData();
            }
        }

        /// <summary>
        /// True:使用中----False:无使用
        /// </summary>
        /// <returns></returns>
        public bool GetBatteryState()
        {
            return m_bUsing;
        }

        /// <summary>
        /// True:未使用且有电池----False:使用中或电池为0
        /// </summary>
        /// <returns></returns>
        public bool CanUseBatteryII()
        {
            return !m_bUsing && m_uBatteryNum > 0;
        }

        public void SetBatteryState(bool bState)
        {
            m_bUsing = bState;
        }

        private GameObject m_goBatteryTip;
        public void SetBatteryTip(GameObject batteryTip)
        {
            m_goBatteryTip = batteryTip;
        }

        public void DestroyBatteryTip()
        {
            // The reference is cleared even when the object was already null.
            if (m_goBatteryTip != null)
            {
                Object.Destroy(m_goBatteryTip);
            }
            m_goBatteryTip = null;
        }

        public bool GetBatteryIsOpen()
        {
            return m_bOpen;
        }
    }
}
