using System;
using System.Net;
using System.Net.Sockets;
using GameEngine.Threading;
using UnityEngine;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// One TCP connection, used only on the network thread: connecting and sending block that
    /// thread, and receiving is done when CSSyncConnClientMgr finds the socket readable.
    /// </summary>
    public class CSSyncConnClient
    {
        private ushort m_eConnID;
        private Socket m_socket;
        private EndPoint m_remoteEndPoint;
        private bool m_bConnected = false;
        private CSRecvMsgBuffer m_recvBuffer = new CSRecvMsgBuffer();

        public CSSyncConnClient(ushort eConnID)
        {
            m_eConnID = eConnID;
        }

        public Socket f_Socket
        {
            get { return m_socket; }
        }

        public bool f_bConnected
        {
            get { return m_bConnected; }
        }

        /// <summary>
        /// Connects and tells the logic whether it worked.
        /// </summary>
        public void Connect(string sIP, int uPort)
        {
            try
            {
                IPAddress address = GetAddress(sIP);
                m_remoteEndPoint = new IPEndPoint(address, uPort);
                m_socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                m_socket.NoDelay = true;
                m_socket.Connect(m_remoteEndPoint);
            }
            catch (Exception ex)
            {
                if (m_socket != null)
                {
                    m_socket.Close();
                }
                SocketException sex = ex as SocketException;
                string sError = "连接服务器失败：" + sIP + ":" + uPort + "，" + (sex != null ? sex.SocketErrorCode.ToString() : ex.Message);
                Debug.Log(sError);
                Notify(EConnState.eCS_OnConnectedFailed, sError);
                return;
            }

            m_bConnected = true;
            Notify(EConnState.eCS_OnConnected, m_remoteEndPoint);
        }

        /// <summary>
        /// Sends all bytes; returns how many were sent. Throws SocketException when not connected.
        /// </summary>
        public int Send(byte[] bytes)
        {
            if (!m_bConnected)
            {
                throw new SocketException((int)SocketError.NotConnected);
            }
            return m_socket.Send(bytes);
        }

        /// <summary>
        /// Reads what the socket has and queues each whole message for the main thread. A closed
        /// or broken connection, or a frame that cannot be read, shuts the connection.
        /// </summary>
        public void OnRecv()
        {
            byte[] buffer = CSRecvMsgBuffer.GetRecvBuffer();
            int uCount;
            try
            {
                uCount = m_socket.Receive(buffer);
            }
            catch (SocketException ex)
            {
                ShutDown("接收消息失败，错误码：" + ex.SocketErrorCode, true);
                return;
            }

            if (uCount == 0)
            {
                ShutDown("服务器断开连接。", true);
                return;
            }

            m_recvBuffer.Append(buffer, uCount);
            try
            {
                object msg;
                while ((msg = m_recvBuffer.PopMsg()) != null)
                {
                    TThreadMsgMgr<CSConnClientResult>.f_Inst.AddMsg(new CSRecvMsgAsyncResult(m_eConnID, msg.GetType().Name, msg));
                }
            }
            catch (Exception ex)
            {
                ShutDown("解析消息失败：" + ex.Message, true);
            }
        }

        /// <summary>
        /// Closes the connection; when bNotifyLogic is true the logic gets OnDisConnected with the
        /// server's EndPoint. A connection already closed is left alone.
        /// </summary>
        public void ShutDown(string errmsg, bool bNotifyLogic)
        {
            if (!m_bConnected)
            {
                return;
            }
            m_bConnected = false;

            if (!string.IsNullOrEmpty(errmsg))
            {
                Debug.Log("断开连接" + m_eConnID + "：" + errmsg);
            }

            try
            {
                m_socket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
                // The other side may have closed it already.
            }
            m_socket.Close();
            m_recvBuffer.Clear();

            if (bNotifyLogic)
            {
                Notify(EConnState.eCS_OnDisConnected, m_remoteEndPoint);
            }
        }

        private void Notify(EConnState eConnState, object userToken)
        {
            IConnMgrHandler handler = CSSyncConnClientMgr.f_Inst.f_IConnMgrHandler;
            if (handler != null)
            {
                TThreadMsgMgr<CSConnClientResult>.f_Inst.AddMsg(new CSConnMgrHandlerResult(handler, eConnState, userToken, m_eConnID));
            }
        }

        /// <summary>
        /// The address of an IP text, or the first IPv4 address of a host name.
        /// </summary>
        private static IPAddress GetAddress(string sIP)
        {
            IPAddress address;
            if (IPAddress.TryParse(sIP, out address))
            {
                return address;
            }

            IPAddress[] aryAddress = Dns.GetHostAddresses(sIP);
            for (int i = 0; i < aryAddress.Length; ++i)
            {
                if (aryAddress[i].AddressFamily == AddressFamily.InterNetwork)
                {
                    return aryAddress[i];
                }
            }
            return aryAddress[0];
        }
    }
}
