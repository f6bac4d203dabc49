using GameEngine.Threading;
using GameLogic.Config;
using UnityEngine;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// The game's side of the network. The static calls queue jobs for the network thread
    /// (CSSyncConnClientMgr owns the sockets there); what that thread reports (connection events,
    /// received messages) is queued back and run on the main thread by Update, once a frame. Update
    /// also sends the heartbeat once the server has set its interval.
    /// </summary>
    public class SCR_AsyncConnClient : MonoBehaviour
    {
        /// <summary>
        /// Set by the logic while it reconnects dropped connections.
        /// </summary>
        public static bool g_bIsReConnecting = false;

        private static TThread<CSConnClientJob, CSConnClientResult> ms_thread;

        /// <summary>
        /// Heartbeat interval in seconds; 0 while no heartbeat runs.
        /// </summary>
        private static float ms_fPingInterval = 0f;
        private static float ms_fLastPingTime = 0f;

        /// <summary>
        /// Runs the network thread's results and sends the heartbeat when due.
        /// </summary>
        public void Update()
        {
            TThreadMsgMgr<CSConnClientResult>.f_Inst.HandleMsg();

            if (ms_fPingInterval > 0f && Time.realtimeSinceStartup - ms_fLastPingTime >= ms_fPingInterval)
            {
                ms_fLastPingTime = Time.realtimeSinceStartup;
                CSGac2GasCoreCall.Gac2GasPingServer();
            }
        }

        /// <summary>
        /// Starts the network thread; handler gets the connection events. A second call only
        /// changes the handler.
        /// </summary>
        public static void StartNetwork(IConnMgrHandler handler)
        {
            CSSyncConnClientMgr.f_Inst.f_IConnMgrHandler = handler;
            if (ms_thread != null)
            {
                return;
            }
            ms_thread = new TThread<CSConnClientJob, CSConnClientResult>(CSSyncConnClientMgr.f_Inst.MainFrame, EThreadType.eTT_NonBlock);
        }

        /// <summary>
        /// Closes every connection, releases the shared buffers and stops the network thread, after
        /// the jobs already queued. Meant for the end of the game: the shell RPC buffers are not
        /// made again.
        /// </summary>
        public static void ShutDownNetwork()
        {
            if (ms_thread == null)
            {
                return;
            }
            ShutDownPingServer();
            AddJob(new CSShutDownAllConnJob(null));
            AddJob(new CSDisposeJob());
            ms_thread.StopThread();
            ms_thread = null;
        }

        public static void CreateConnClient(ushort eConnID, string sIP, int uPort)
        {
            AddJob(new CSCreateConnClientJob(eConnID, sIP, uPort));
        }

        public static void CreateConnClient(EConnClient eConnID, string sIP, int uPort)
        {
            CreateConnClient((ushort)eConnID, sIP, uPort);
        }

        /// <summary>
        /// Closes one connection; the logic gets OnDisConnected.
        /// </summary>
        public static void ShutDownConn(ushort eConnID, string errmsg)
        {
            AddJob(new CSShutDownConnJob(eConnID, errmsg, true));
        }

        public static void ShutDownConn(EConnClient eConnID, string errmsg)
        {
            ShutDownConn((ushort)eConnID, errmsg);
        }

        /// <summary>
        /// Closes every connection without telling the logic.
        /// </summary>
        public static void ShutDownAllConn(string errmsg = null)
        {
            AddJob(new CSShutDownAllConnJob(errmsg));
        }

        /// <summary>
        /// The packer of a client-to-server shell RPC, ready for its arguments.
        /// </summary>
        public static CSDataTypePack GetDataTypePack(string sName)
        {
            return CSDataTypePack.GetPacker(sName);
        }

        public static CSDataTypeUnPack GetDataTypeUnPack(ushort uId)
        {
            return CSDataTypeUnPack.GetUnPacker(uId);
        }

        /// <summary>
        /// Sends the arguments written to the pack as one shell RPC (in a ShellRpcCmd).
        /// </summary>
        public static void SendShellCmd(ushort eConnID, CSDataTypePack pack)
        {
            AddJob(new CSSendShellCmdJob(eConnID, pack.ToArray(), pack.f_uId));
        }

        public static void SendShellCmd(EConnClient eConnID, CSDataTypePack pack)
        {
            SendShellCmd((ushort)eConnID, pack);
        }

        /// <summary>
        /// A core message to fill and pass to SendCoreCmd, which takes it back into the pool.
        /// </summary>
        public static T CreateCoreCmd<T>() where T : new()
        {
            return CSSendMsgPool<T>.f_Inst.Pop();
        }

        public static void SendCoreCmd<T>(ushort eConnID, T cmd) where T : new()
        {
            AddJob(new CSSendCoreCmdJob<T>(eConnID, cmd));
        }

        public static void SendCoreCmd<T>(EConnClient eConnID, T cmd) where T : new()
        {
            SendCoreCmd<T>((ushort)eConnID, cmd);
        }

        /// <summary>
        /// Starts the heartbeat: a ping every fTime seconds, the first one fTime from now.
        /// </summary>
        public static void StartUpPingServer(float fTime)
        {
            ms_fPingInterval = fTime;
            ms_fLastPingTime = Time.realtimeSinceStartup;
        }

        public static void ShutDownPingServer()
        {
            ms_fPingInterval = 0f;
        }

        /// <summary>
        /// A test client (TestClient in GacConfig) tells the server so on the main connection.
        /// </summary>
        public static void TellServerBeTesting()
        {
            if (CSGacConfig.f_Inst.f_bIsTestClient)
            {
                Gac2GasGC_Tell_BeTesting msg = CreateCoreCmd<Gac2GasGC_Tell_BeTesting>();
                SendCoreCmd<Gac2GasGC_Tell_BeTesting>(EConnClient.eCC_Main, msg);
            }
        }

        private static void AddJob(CSConnClientJob job)
        {
            TThreadMsgMgr<CSConnClientJob>.f_Inst.AddMsg(job);
        }
    }
}
