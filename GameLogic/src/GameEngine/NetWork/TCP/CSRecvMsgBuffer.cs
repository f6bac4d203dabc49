using System;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Bytes received on one connection and not yet read as whole frames. The socket is read
    /// into one static buffer shared by all connections, which is safe because only the network
    /// thread receives; Dispose releases it.
    /// </summary>
    public class CSRecvMsgBuffer
    {
        private const int ms_uRecvBufferSize = 64 * 1024;
        private const int ms_uInitDataSize = 4 * 1024;

        private static byte[] ms_aryRecvBuffer;

        private byte[] m_aryData = new byte[ms_uInitDataSize];
        private int m_uStart = 0;
        private int m_uLength = 0;

        /// <summary>
        /// The shared receive buffer, made again after a Dispose.
        /// </summary>
        public static byte[] GetRecvBuffer()
        {
            if (ms_aryRecvBuffer == null)
            {
                ms_aryRecvBuffer = new byte[ms_uRecvBufferSize];
            }
            return ms_aryRecvBuffer;
        }

        public static void Dispose()
        {
            ms_aryRecvBuffer = null;
        }

        public void Append(byte[] buffer, int count)
        {
            if (m_uStart + m_uLength + count > m_aryData.Length)
            {
                // Unread bytes move to the front, and the buffer grows if they still do not fit.
                byte[] aryData = m_aryData;
                if (m_uLength + count > m_aryData.Length)
                {
                    aryData = new byte[Math.Max(m_aryData.Length * 2, m_uLength + count)];
                }
                Buffer.BlockCopy(m_aryData, m_uStart, aryData, 0, m_uLength);
                m_aryData = aryData;
                m_uStart = 0;
            }
            Buffer.BlockCopy(buffer, 0, m_aryData, m_uStart + m_uLength, count);
            m_uLength += count;
        }

        /// <summary>
        /// The next whole message, or null when its frame has not fully arrived. Throws on a frame
        /// that cannot be read (see CSProtoPackage.UnpackMessage).
        /// </summary>
        public object PopMsg()
        {
            object msg;
            int uUsed = CSProtoPackage.UnpackMessage(m_aryData, m_uStart, m_uLength, out msg);
            if (uUsed == 0)
            {
                return null;
            }
            m_uStart += uUsed;
            m_uLength -= uUsed;
            if (m_uLength == 0)
            {
                m_uStart = 0;
            }
            return msg;
        }

        public void Clear()
        {
            m_uStart = 0;
            m_uLength = 0;
        }
    }
}
