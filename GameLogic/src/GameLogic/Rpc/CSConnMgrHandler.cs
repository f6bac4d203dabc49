/*
 * Handles connection events for one shared instance. A drop records the connection's endpoint and
 * starts one repeating retry tick. Each connect that succeeds during retry removes its id, and the
 * tick stops once no ids remain. Outside retry, successes and failures go to the login manager, or
 * to per-connection test units when stress testing is on. The disconnect panel and the "waiting
 * for a stable connection" panel are made under the UI root and later found or destroyed by name.
 * The waiting panel is reference-counted, opens after a delay, and is held back while the retry
 * tick exists.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using GameEngine.NetWork.TCP;
using GameEngine.Tick;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using System.Net;
using GameLogic.Scene.LoginScene;
using GameLogic.Framework;
using GameEngine;
using UnityEngine;
using GameLogic.StressTest;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.DayTask;

namespace GameLogic.Rpc
{
    /// <summary>
    /// Singleton that reacts to connect, connect-failure and disconnect events, drives automatic
    /// reconnection and shows the connection status panels.
    /// </summary>
    public class CSConnMgrHandler : IConnMgrHandler
    {
        /// <summary>
        /// Created on the first read of f_Inst; the constructor is private, so that is the only way
        /// to get an instance.
        /// </summary>
        private static CSConnMgrHandler m_Inst;

        /// <summary>
        /// Set while a retry is running and cleared by UnRegisterReConnTick; its being non-null
        /// also holds back the waiting panel.
        /// </summary>
        private CSTick m_reConnTick;
        private CSTick m_delayLogoutTick;
        /// <summary>
        /// Endpoints of dropped connections, keyed by connection id, still waiting to be restored;
        /// ReConnectToServer retries every entry.
        /// </summary>
        private Dictionary<ushort, EndPoint> m_dicDisConnServerList;

        /// <summary>
        /// The pending delayed open of the waiting panel; at most one exists at a time.
        /// </summary>
        private CSTick m_DelayOpenPanelTick;
        /// <summary>
        /// Open waiting-panel requests that have not yet been closed.
        /// </summary>
        private int m_TotalCount;

        private CSConnMgrHandler()
        {
            this.m_dicDisConnServerList = new Dictionary<ushort, EndPoint>();
        }

        public static CSConnMgrHandler f_Inst
        {
            get
            {
                if (m_Inst == null)
                {
                    m_Inst = new CSConnMgrHandler();
                }

                return m_Inst;
            }
        }

        #region IConnMgrHandler 成员

        public void OnConnected(ushort eConnID, object userToken)
        {
            // Runs on every connect, before the reconnect and first-connect cases split.
            SCR_AsyncConnClient.TellServerBeTesting();

            // During reconnection each restored connection is removed from the pending list; the
            // retry tick stops only when all are back.
            if (SCR_AsyncConnClient.g_bIsReConnecting)
            {
                if (CSGacConfig.f_Inst.f_bStressTest)
                {
                    // In stress mode the test unit set is looked up by connection id, so an id
                    // with no entry throws here.
                    CSTestUnitSetMgr.f_Inst.f_dicTestUnitSet[eConnID].GetTestUnit<CSLoginTestUnit>().OnReConnSuccess();
                }
                else
                {
                    CSLoginMgr.f_instance.OnReConnSuccess(eConnID);
                }

                // Removing an id that is not in the list does nothing, yet the empty check below
                // still runs and can stop the tick.
                this.m_dicDisConnServerList.Remove(eConnID);
                if (this.m_dicDisConnServerList.Count == 0)
                {
                    UnRegisterReConnTick();
                }
            }
            else
            {
                if (CSGacConfig.f_Inst.f_bStressTest)
                {
                    CSTestUnitSetMgr.f_Inst.f_dicTestUnitSet[eConnID].GetTestUnit<CSLoginTestUnit>().OnConnectedSuccess();
                }
                else if (eConnID == (ushort)EConnClient.eCC_Battle)
                {
                    // A first connect to the battle server only logs; no handler is told.
                    Debug.Log("战斗服连接成功，不做处理，暂时测试！");
                }
                else
                {
                    // The auth-success message is shown before the per-connection success handler
                    // runs.
                    CSLoginMgr.f_instance.OnAuthSuccess("连接成功");
                    CSLoginMgr.f_instance.OnConnectedSuccess(eConnID);
                }
            }
        }

        public void OnConnectedFailed(ushort eConnID, object userToken)
        {
            Debug.Log("OnConnectedFailed, 原因：" + userToken);
            // Failures during reconnection are ignored so the retry tick keeps trying without
            // showing error boxes.
            if (SCR_AsyncConnClient.g_bIsReConnecting)
            {
                return;
            }

            if (!CSGacConfig.f_Inst.f_bStressTest)
            {
                if (eConnID == (ushort)EConnClient.eCC_Main)
                {
                    if (SCR_InitGame.LoadedLevelName == "loginScene")
                    {
                        // Only a main-connection failure in the login scene shows the reason;
                        // every other case only logs it.
                        string strErrorResult = userToken.ToString();
                        CSLoginMgr.f_instance.SetMessageBox(strErrorResult);
                    }
                }
            }
        }

        public void OnDisConnected(ushort eConnID, object userToken)
        {
            if (CSGacConfig.f_Inst.f_uPlatformID == 1)   // DC平台
            {
                // Platform 1 logs out of its account before the connection cleanup below.
                DCAccount.logout();
            }

            // These two calls run on every disconnect, whatever the scene.
            SCR_AsyncConnClient.ShutDownPingServer();
            CSDayTaskMemo.ClearTick();

            // Which panels open depends on the loaded scene; the login scene only hides its
            // connecting panel and does not retry.
            switch (SCR_InitGame.LoadedLevelName)
            {
                case "loginScene":

                    GameObject goConnecting = GameObject.Find("ConnectingPanel");
                    if (goConnecting != null && goConnecting.activeSelf)
                    {
                        goConnecting.SetActive(false);
                    }

                    break;

                case "battleScene":

                    DoOnDisConnIfNotLoginScene(eConnID, userToken);

                    // In battle the disconnect panel appears only once the game is over; otherwise
                    // reconnection runs silently.
                    if (CSBattleMgr.f_instance.f_bGameOver)
                    {
                        OpenDisConnPanel();
                    }

                    break;

                case "mainlineScene":

                    // The mainline scene also resets its card-draw, race, guide and PVP states,
                    // and it always shows the panel.
                    DoOnDisConnIfNotLoginScene(eConnID, userToken);
                    OpenDisConnPanel();

                    {
                        CSDll2Unity.DrawCardDisconnection();
                        CSDll2Unity.RaceDisconnection();

                        SCR_GuideMgr.DestroyGuideMark();
                        SCR_GuideMgr.m_sCurGuide = "";

                        if (SCR_PVPBtn.ms_Instance != null)
                        {
                            SCR_PVPBtn.ms_Instance.PVPDisconnection();
                        }
                    }

                    break;

                case "selectLevelScene":

                    DoOnDisConnIfNotLoginScene(eConnID, userToken);
                    OpenDisConnPanel();

                    break;

                default:

                    // Any other scene records the drop and retries without opening a panel.
                    DoOnDisConnIfNotLoginScene(eConnID, userToken);

                    break;
            }
        }

        #endregion

        /// <summary>
        /// 断线重连
        /// </summary>
        private void ReConnectToServer()
        {
            // Retries every endpoint that dropped, splitting its text form at the last ':' into
            // host and port.
            foreach (KeyValuePair<ushort, EndPoint> kv in m_dicDisConnServerList)
            {
                ushort id = kv.Key;
                string sEP = kv.Value.ToString();
                int nSep = sEP.LastIndexOf(':');
                string sIP = sEP.Substring(0, nSep).Trim('[', ']');
                int nPort = int.Parse(sEP.Substring(nSep + 1));

                if (CSGacConfig.f_Inst.f_bStressTest)
                {
                    // Stress mode builds a raw client for the id, while normal play goes through
                    // the login manager with the id cast to EConnClient.
                    SCR_AsyncConnClient.CreateConnClient(id, sIP, nPort);
                }
                else
                {
                    CSLoginMgr.f_instance.ConnectToServer((EConnClient)id, sIP, nPort);
                }
            }
        }

        /// <summary>
        /// The pending endpoint list is left as it is, so a later retry also covers any ids still
        /// in it.
        /// </summary>
        public void UnRegisterReConnTick()
        {
            SCR_AsyncConnClient.g_bIsReConnecting = false;
            SCR_TickMgr.UnRegisterTick(this.m_reConnTick);
            this.m_reConnTick = null;
        }

        private void DelayLogout()
        {
            // Connections are shut and the tick removed before the scene change, so the tick does
            // not fire again.
            SCR_AsyncConnClient.ShutDownAllConn();
            SCR_TickMgr.UnRegisterTick(this.m_delayLogoutTick);
            this.m_delayLogoutTick = null;

            CSSceneMgr.LoadLoginSceneOnForcedLogout();
        }

        public void ForcedLogout(string msg)
        {
            Debug.Log(msg);
            // Logout is delayed 2 seconds, and the tick unregisters itself when it fires.
            this.m_delayLogoutTick = SCR_TickMgr.RegisterTick(DelayLogout, 2 * 1000);
        }

        private void DoOnDisConnIfNotLoginScene(ushort eConnID, object userToken)
        {
            // The endpoint is recorded once per connection id; a second drop of the same id keeps
            // the first address.
            if (!m_dicDisConnServerList.ContainsKey(eConnID))
            {
                // Here userToken must be an EndPoint; any other type makes the cast throw.
                this.m_dicDisConnServerList.Add(eConnID, (EndPoint)userToken);
            }

            // 自动重连
            if (!SCR_AsyncConnClient.g_bIsReConnecting)
            {
                Debug.Log("已断线，自动重连中......");
                // The flag is set before the tick is registered; OnConnected and OnConnectedFailed
                // read it to tell a retry from a first connect.
                SCR_AsyncConnClient.g_bIsReConnecting = true;
                // Only one retry tick is ever registered, firing every 3 seconds until every
                // connection is back.
                this.m_reConnTick = SCR_TickMgr.RegisterTick(ReConnectToServer, 3 * 1000);
            }
        }

        private void OpenConnPanel(string PanelName)
        {
            // The panel goes under the object tagged "PVP" if one exists, else under "UIRoot"; if
            // neither is found, nothing is made.
            GameObject goTemp = GameObject.FindGameObjectWithTag("PVP");

            if (goTemp == null)
            {
                goTemp = GameObject.FindGameObjectWithTag("UIRoot");
            }

            if (goTemp != null)
            {
                if (GameObject.Find(PanelName) == null)
                {
                    GameObject goPanel = CSPrefabMgr.CreateGameObject(PanelName);
                    goPanel.transform.parent = goTemp.transform;
                    goPanel.transform.localPosition = Vector3.zero;
                    goPanel.transform.localScale = new Vector3(1, 1, 1);

                    // Renamed to PanelName so later lookups by that name, in this method and in
                    // CloseConnPanel, find it.
                    goPanel.transform.name = PanelName;
                }
            }
        }

        public void CloseConnPanel(string PanelName)
        {
            // Destroys only the first object found with that name; no match does nothing.
            GameObject goPanel = GameObject.Find(PanelName);
            if (goPanel != null)
            {
                GameObject.Destroy(goPanel);
            }
        }

        private void OpenDisConnPanel()
        {
            OpenConnPanel("DisConnectionPromptWnd");

            // The disconnect panel supersedes the waiting panel, so any pending waiting requests
            // are cleared.
            if (m_TotalCount>0)
            {
                ForceCloseWaitForStableConnPanel();
            }
        }

        /// <summary>
        /// Waiting requests are reference-counted; while reconnecting they are not counted and no
        /// panel is scheduled.
        /// </summary>
        private void RegisterOpenWaitForStableConnPanelTick()
        {
            // While retrying, the count is not raised, so later close calls only lower it toward
            // zero.
            if (this.m_reConnTick != null)
            {
                return;
            }

            this.m_TotalCount++;
            // Further requests while a delayed open is pending only raise the count.
            if (this.m_DelayOpenPanelTick==null)
            {
                // The waiting panel opens only after 1 second, so brief waits never show it.
                this.m_DelayOpenPanelTick = SCR_TickMgr.RegisterTick(OnOpenWaitForStableConnPanel, 1 * 1000);
            }
        }

        private void OnOpenWaitForStableConnPanel()
        {
            // The tick is removed first, so the delayed open fires once.
            this.UnRegisterOpenWaitForStableConnPanelTick();

            if (this.m_reConnTick != null)
            {
                // If a retry began during the delay, the panel is skipped but the count is kept.
                return;
            }
            OpenConnPanel("WaitForStableConnWnd");
        }

        private void UnRegisterOpenWaitForStableConnPanelTick()
        {
            if (this.m_DelayOpenPanelTick != null)
            {
                SCR_TickMgr.UnRegisterTick(this.m_DelayOpenPanelTick);
                this.m_DelayOpenPanelTick = null;
            }
        }

        public void OpenWaitForStableConnPanel()
        {
            RegisterOpenWaitForStableConnPanelTick();
        }

        public void CloseWaitForStableConnPanel()
        {
            // The decrement stops at zero, so an extra close keeps the count at 0 and repeats the
            // close below. Example: two opens give 2; the first close leaves 1 and the panel
            // stays; the second reaches 0 and removes the tick and the panel.
            if (this.m_TotalCount>0)
            {
                this.m_TotalCount--;
            }

            // The panel closes only when every open request has been closed.
            if (this.m_TotalCount == 0)
            {
                UnRegisterOpenWaitForStableConnPanelTick();
                CloseConnPanel("WaitForStableConnWnd");
            }
        }

        private void ForceCloseWaitForStableConnPanel()
        {
            UnRegisterOpenWaitForStableConnPanelTick();
            CloseConnPanel("WaitForStableConnWnd");
            // The count is set to zero however many requests were open, so their later closes find
            // nothing left to lower.
            m_TotalCount = 0;
        }
    }
}
