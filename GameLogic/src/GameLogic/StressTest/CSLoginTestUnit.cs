/*
 * Simulated login step: Start opens a connection, and the login command is sent on connect or
 * reconnect. On entering or resuming the game, a one-shot tick is scheduled to drop the connection
 * after a random interval. End then passes control to the next unit, and each resume picks a new
 * interval.
 */
using GameEngine.NetWork.TCP;
using GameEngine.Tick;
using UnityEngine;

namespace GameLogic.StressTest
{
    /// <summary>
    /// 登录测试单元
    /// </summary>
    public class CSLoginTestUnit : CSBaseTestUnit
    {
        static CSLoginTestUnit()
        {
            ms_DeviceID = SystemInfo.deviceUniqueIdentifier;
        }

        public CSLoginTestUnit()
        {
            // Random.Range with integers excludes the upper bound, so the interval is 1 to 999.
            m_uDisConnIntervalTime = Random.Range(1, 1000);
        }

        private static string ms_DeviceID;
        private int m_uDisConnIntervalTime;

        /// <summary>
        /// 开始.
        /// </summary>
        public override void Start()
        {
            SCR_AsyncConnClient.CreateConnClient(f_eConnID, CSStressTestApp.f_Inst.f_ip, CSStressTestApp.f_Inst.f_port);
        }

        /// <summary>
        /// 玩家登录.
        /// </summary>
        public void OnConnectedSuccess()
        {
            // Account names combine the device id with the connection id, so device D on
            // connection 7 logs in as "test_D_7" and each connection gets its own account; true
            // marks a first login, while the reconnect path sends false.
            CSGac2GasStressShellCall.LoginGame(f_eConnID, "stress_test_server", "test_" + ms_DeviceID + "_" + f_eConnID, "12345", true, 1);
        }

        public void OnReConnSuccess()
        {
            CSGac2GasStressShellCall.LoginGame(f_eConnID, "stress_test_server", "test_" + ms_DeviceID + "_" + f_eConnID, "12345", false, 1);
        }

        /// <summary>
        /// 进入游戏.
        /// </summary>
        public void OnEnterGame()
        {
            m_DisConnTick = SCR_TickMgr.RegisterTick(new TickDelegate(ClientDoShutDownNetwork), m_uDisConnIntervalTime);

            End();
        }

        /// <summary>
        /// 恢复游戏.
        /// </summary>
        public void OnResumeGame()
        {
            m_uDisConnIntervalTime = Random.Range(1, 1000);
            m_DisConnTick = SCR_TickMgr.RegisterTick(new TickDelegate(ClientDoShutDownNetwork), m_uDisConnIntervalTime);

            End();
        }

        private void ClientDoShutDownNetwork()
        {
            SCR_AsyncConnClient.ShutDownConn(f_eConnID, "压测主动断线 这不是bug. Conn: " + f_eConnID);
            // Unregistering right after the shutdown makes the disconnect happen once per
            // scheduled tick.
            SCR_TickMgr.UnRegisterTick(m_DisConnTick);
            m_DisConnTick = null;
        }

        protected override void OnError(string errMsg)
        {
        }

        private CSTick m_DisConnTick = null;
    }
}
