/*
 * Lazily created singleton holding the accumulated-login reward state from the server: which
 * entries can be collected and which are already collected. RetCollectInfo handles the reply. On
 * failure it shows the message and, for a failed claim, re-enables the window's collect button. On
 * success it rebuilds both lists from comma-separated strings, refreshes the window if it is open,
 * and turns the entry icon's effect on only when something can be collected. AddupLoginCollect
 * sends a claim, and CreateAddupLoginWnd creates the window once and re-attaches it each time.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;
using GameLogic.Rpc;
using GameLogic.InitData;


namespace GameLogic.Scene.MainlineScene.AddupLogin
{

    class CSAddupLoginMgr
    {
        static private CSAddupLoginMgr ms_instance;
        /// <summary>
        /// Both lists stay null until the first successful reply, so callers of the getters must
        /// allow for null.
        /// </summary>
        List<string> m_lstFinish;
        List<string> m_lstCanCollect;
        GameObject m_addupLoginWnd=null;
        private CSAddupLoginMgr()
        {

        }

        /// <summary>
        /// The window is created once and then reused. It is re-parented under the main-line root,
        /// reset to local zero and unit scale, and re-initialised on every call.
        /// </summary>
        public void CreateAddupLoginWnd()
        {
            if (m_addupLoginWnd == null)
            {
                m_addupLoginWnd = CSPrefabMgr.CreateGameObject("AddupLoginWnd");
            }
            m_addupLoginWnd.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            m_addupLoginWnd.transform.localPosition = Vector3.zero;
            m_addupLoginWnd.transform.localScale = Vector3.one;
            m_addupLoginWnd.GetComponent<SCR_AddupLoginMgr>().Init();
        }


        public void RetCollectInfo(bool bIsSuc, string sMsg, string sCanCollectInfo, string sFinishCollectInfo)
        {
            if (!bIsSuc)
            {
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, false, 1.0f);
                // Only the claim-failure message re-enables the collect button, so that the player
                // can try again.
                if (SCR_AddupLoginMgr.ms_instance != null && sMsg == "奖励领取失败")
                {
                    SCR_AddupLoginMgr.ms_instance._collectBtn.GetComponent<UIButton>().isEnabled = true;
                }
                return;
            }
            m_lstCanCollect = new System.Collections.Generic.List<string>();
            // Empty items are skipped here, so "1,,3," gives ["1", "3"].
            if (!string.IsNullOrEmpty(sCanCollectInfo))
            {
                string[] strlist = sCanCollectInfo.Split(',');
                for (int i = 0; i < strlist.Length; i++)
                {
                    if (!string.IsNullOrEmpty(strlist[i]))
                    {
                        m_lstCanCollect.Add(strlist[i]);
                    }
                }
            }
            m_lstFinish = new List<string>();
            // An empty string gives an empty list. Unlike the collectable list, empty items are
            // kept, so "1,,3" gives ["1", "", "3"].
            if (sFinishCollectInfo != "")
            {
                string[] strlist=sFinishCollectInfo.Split(',');
                for (int i = 0; i < strlist.Length; i++)
                {
                    m_lstFinish.Add(strlist[i]);
                }
            }
            if (SCR_AddupLoginMgr.ms_instance != null)
            {
                SCR_AddupLoginMgr.ms_instance.UpdateWnd();
            }
            if (m_lstCanCollect.Count < 1)
            {
                if (SCR_AddupLogin.f_instance != null)
                    SCR_AddupLogin.f_instance.ShowOrHideFx(false);
            }
            else
            {
                if (SCR_AddupLogin.f_instance != null)
                    SCR_AddupLogin.f_instance.ShowOrHideFx(true);
            }
        }

        public void AddupLoginCollect(string sCurCollectIndex)
        {
            CSGac2GasShellCall.AddupLoginCollect(sCurCollectIndex);
        }

        static public CSAddupLoginMgr f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSAddupLoginMgr();
                }
                return CSAddupLoginMgr.ms_instance;
            }
        }

        public List<string> f_lstFinish
        {
            get { return m_lstFinish; }
        }
        public List<string> f_lstCanCollect
        {
            get { return m_lstCanCollect; }
        }

        public GameObject f_addupLoginWnd
        {
            get { return m_addupLoginWnd; }
            // Setting this to null makes the next CreateAddupLoginWnd build a new window.
            set { m_addupLoginWnd = value; }
        }
    }
}
