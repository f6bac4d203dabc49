/*
 * Manages a single shop window. CreateShopWnd spawns it once and reuses it on later calls,
 * reattaching it under the main-line UI parent and initializing it for the requested shop type.
 * Purchases go to the server through DoBuyItem, and the reply arrives in DoBuyItemFinished, which
 * updates the open window. DestroyWnd drops both references, so the next open builds a new window.
 */
using System;
using GameLogic.Common;
using UnityEngine;
using GameLogic.Rpc;
using GameLogic.InitData;

namespace GameLogic.Scene.MainlineScene.Shop
{
    class CSShopMgr
    {
        static CSShopMgr ms_instance;
        GameObject m_shopWndObj;
        SCR_ShopWndMgr m_csShopWndMgr;

        public static CSShopMgr f_instance
        {
            get 
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSShopMgr();
                }
                return ms_instance;
            }
        }

        private CSShopMgr()
        {

        }

        public void CreateShopWnd(string sType)
        {
            if (m_shopWndObj == null)
            {
                m_shopWndObj = CSPrefabMgr.CreateGameObject("ShopWnd");
            }

            Transform trans = m_shopWndObj.transform;
            // Position and scale are reset after reparenting, so a reused window sits where a new
            // one would.
            trans.parent = SCR_MainLineRoot.GetTransformParent();
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;

            m_csShopWndMgr = m_shopWndObj.GetComponent<SCR_ShopWndMgr>();
            m_csShopWndMgr.InitWnd(sType);
        }

        public void DoBuyItem(string sType, int uIndex)
        {
            CSGac2GasShellCall.DoBuyItem(sType, uIndex);
        }

        public void DoBuyItemFinished(bool bSuccess, string sMsg, string sType, int uIndex)
        {
            // The bought slot is refreshed and the message shown whether or not the purchase
            // succeeded. The whole window is redrawn only on success.
            if (m_csShopWndMgr != null)
                m_csShopWndMgr.RefreshState(uIndex);
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, false, 1.0f);
            if (!bSuccess) return;
            if (m_csShopWndMgr != null)
            {
                m_csShopWndMgr.RefreshWnd(sType);
            }
        }
        public void DestroyWnd()
        {
            UnityEngine.Object.Destroy(m_shopWndObj);
            m_shopWndObj = null;
            m_csShopWndMgr = null;
        }
    }
}
