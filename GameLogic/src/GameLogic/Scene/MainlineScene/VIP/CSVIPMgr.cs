/*
 * Opens the VIP window and the VIP level-up window. Each is spawned once and kept in a field, so
 * later calls reuse the same object. Every call reattaches the object under the main-line UI
 * parent, resets its position and scale, then hands control to the window's own script. If an
 * object is destroyed elsewhere, its field compares equal to null and a new one is spawned.
 */
using GameLogic.Common;
using GameLogic.ConcretEntity.Character;
using GameLogic.InitData;
using GameLogic.Item.Equip;
using GameLogic.Rpc;
using UnityEngine;

namespace GameLogic.Scene.MainlineScene.VIP
{
    class CSVIPMgr
    {
        static CSVIPMgr ms_instance;

        GameObject m_vipWndObj;
        GameObject m_vipUpgradeObj;
        public static CSVIPMgr f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSVIPMgr();
                }
                return ms_instance;
            }
        }

        private CSVIPMgr()
        {
        }

        public void OpenVIPWnd()
        {
            if (m_vipWndObj == null)
            {
                m_vipWndObj = CSPrefabMgr.CreateGameObject("VIPWnd");
            }

            m_vipWndObj.transform.parent = SCR_MainLineRoot.GetTransformParent();
            m_vipWndObj.transform.localPosition = Vector3.zero;
            m_vipWndObj.transform.localScale = Vector3.one;

            SCR_VIPWndMgr scrVIPWndMgr = m_vipWndObj.GetComponent<SCR_VIPWndMgr>();
            scrVIPWndMgr.OpenVIPWnd();
        }

        public void ShowVIPUpgradeWnd(int uNewLevel, int uOldLevel)
        {
            if (m_vipUpgradeObj == null)
            {
                m_vipUpgradeObj = CSPrefabMgr.CreateGameObject("VIPUpgradeWnd");
            }

            m_vipUpgradeObj.transform.parent = SCR_MainLineRoot.GetTransformParent();
            m_vipUpgradeObj.transform.localPosition = Vector3.zero;
            m_vipUpgradeObj.transform.localScale = Vector3.one;

            SCR_VIPUpgradeWnd scrVIPUpgradeWnd = m_vipUpgradeObj.GetComponent<SCR_VIPUpgradeWnd>();
            // Passes the new level before the old one, and the window script receives them in that
            // order.
            scrVIPUpgradeWnd.ShowUpgrade(uNewLevel, uOldLevel);
        }
    }
}
