using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// The connections by id, owned by the network thread. MainFrame, run on every pass of that
    /// thread, waits up to 10 ms for a socket to become readable and receives from it.
    /// </summary>
    public class CSSyncConnClientMgr
    {
        private const int ms_uWaitMicroSeconds = 10000;

        private static CSSyncConnClientMgr ms_Inst = new CSSyncConnClientMgr();

        private Dictionary<ushort, CSSyncConnClient> m_dicSyncConnClient = new Dictionary<ushort, CSSyncConnClient>();
        private IConnMgrHandler m_IConnMgrHandler;
        private List<Socket> m_lstReadSocket = new List<Socket>();
        private List<CSSyncConnClient> m_lstReadClient = new List<CSSyncConnClient>();

        public static CSSyncConnClientMgr f_Inst
        {
            get { return ms_Inst; }
        }

        public Dictionary<ushort, CSSyncConnClient> f_dicSyncConnClient
        {
            get { return m_dicSyncConnClient; }
        }

        /// <summary>
        /// Gets the connection events; set by SCR_AsyncConnClient.StartNetwork.
        /// </summary>
        public IConnMgrHandler f_IConnMgrHandler
        {
            get { return m_IConnMgrHandler; }
            set { m_IConnMgrHandler = value; }
        }

        /// <summary>
        /// A new connection under the id; one still open under it is closed first, without
        /// telling the logic.
        /// </summary>
        public void CreateConnClient(ushort eConnID, string sIP, int uPort)
        {
            CSSyncConnClient client;
            if (m_dicSyncConnClient.TryGetValue(eConnID, out client))
            {
                client.ShutDown("重新连接。", false);
            }

            client = new CSSyncConnClient(eConnID);
            m_dicSyncConnClient[eConnID] = client;
            client.Connect(sIP, uPort);
        }

        public void MainFrame()
        {
            m_lstReadSocket.Clear();
            m_lstReadClient.Clear();
            foreach (CSSyncConnClient client in m_dicSyncConnClient.Values)
            {
                if (client.f_bConnected)
                {
                    m_lstReadSocket.Add(client.f_Socket);
                    m_lstReadClient.Add(client);
                }
            }

            if (m_lstReadSocket.Count == 0)
            {
                Thread.Sleep(ms_uWaitMicroSeconds / 1000);
                return;
            }

            Socket.Select(m_lstReadSocket, null, null, ms_uWaitMicroSeconds);
            for (int i = 0; i < m_lstReadClient.Count; ++i)
            {
                CSSyncConnClient client = m_lstReadClient[i];
                if (client.f_bConnected && m_lstReadSocket.Contains(client.f_Socket))
                {
                    client.OnRecv();
                }
            }
        }
    }
}
