/*
 * Builds a framed shell RPC payload and sends it through CSSendCoreCmdJob.SendMsgSync, wrapped in
 * a pooled ShellRpcCmd. The frame is written into one static stream and writer shared by every
 * instance; Exec resets them on each run and Dispose closes them.
 */
using System;
using System.IO;

namespace GameEngine.NetWork.TCP
{
    public class CSSendShellCmdJob : CSConnClientJob
    {
        private ushort m_eConnID;
        private byte[] m_bytes;
        private UInt16 m_id;

        private static MemoryStream m_stream;
        private static BinaryWriter m_writer;

        static CSSendShellCmdJob()
        {
            m_stream = new MemoryStream();
            m_writer = new BinaryWriter(m_stream);
        }

        public static void Dispose()
        {
            if (m_stream != null)
            {
                m_stream.Close();
            }
            if (m_writer != null)
            {
                m_writer.Close();
            }
        }

        public CSSendShellCmdJob(ushort eConnID, byte[] bytes, UInt16 id)
        {
            // The payload length is later written as a UInt16, so payloads over 65535 bytes are
            // refused here.
            if (bytes != null && bytes.Length > UInt16.MaxValue)
                throw (new Exception("lua rpc 消息太长，请考虑优化发送的信息"));
            m_eConnID = eConnID;
            m_bytes = bytes;
            m_id = id;
        }

        public override void Exec()
        {
            m_stream.SetLength(0);
            m_stream.Position = 0;
            // Frame layout is id, then id XOR 0xD903, then a UInt16 length, then the payload. For
            // 3 payload bytes that is 2+2+2+3 = 9 bytes, or 6 bytes when the payload is null.
            m_writer.Write(m_id);
            m_id = (ushort)(m_id ^ 0xD903);//生成校验码。
            m_writer.Write(m_id);
            if (m_bytes != null)
            {
                m_writer.Write((UInt16)m_bytes.Length);
                m_writer.Write(m_bytes);
            }
            else
            {
                m_writer.Write((UInt16)0);
            }
            ShellRpcCmd cmd = CSSendMsgPool<ShellRpcCmd>.f_Inst.Pop();
            cmd.message = m_stream.ToArray();
            CSSendCoreCmdJob<ShellRpcCmd>.SendMsgSync(m_eConnID, cmd);
        }
    }
}
