/*
 * Sends one typed command over a synchronous connection, either as a queued job through Exec or
 * directly through SendMsgSync, which other jobs reuse.
 */
using System;
using System.Net.Sockets;

namespace GameEngine.NetWork.TCP
{
    public class CSSendCoreCmdJob<T> : CSConnClientJob where  T : new ()
    {
        private ushort m_eConnID;
        private T m_cmd;

        public CSSendCoreCmdJob(ushort eConnID, T cmd)
        {
            m_eConnID = eConnID;
            m_cmd = cmd;
        }

        public override void Exec()
        {
            SendMsgSync(m_eConnID, m_cmd);
        }

        public static void SendMsgSync(ushort eConnID, T cmd)
        {
            var dic = CSSyncConnClientMgr.f_Inst.f_dicSyncConnClient;
            int sendLength = 0;
            try
            {
                var bytesTemp = CSProtoPackage.f_instance.PackMessage(cmd);
                sendLength = dic[eConnID].Send(bytesTemp);
                // A short send counts as a failure. For example, sending 10 of 16 packed bytes
                // shuts the connection down with logic notified, just as a thrown socket or other
                // exception does.
                if (sendLength != bytesTemp.Length)
                {
                    dic[eConnID].ShutDown("发送消息失败，已发送" + sendLength + "字节。应发送" + bytesTemp.Length + "字节。消息名，" + CSNetDebug.GetSendMsgName(cmd), true);
                }
            }
            catch (SocketException ex)
            {
                dic[eConnID].ShutDown("发送消息失败，已发送" + sendLength + "字节。消息名，" + CSNetDebug.GetSendMsgName(cmd)+"，错误码："+ex.SocketErrorCode, true);
            }
            catch (Exception ex)
            {
                dic[eConnID].ShutDown("发送消息失败，已发送" + sendLength + "字节。消息名，" + CSNetDebug.GetSendMsgName(cmd)+"，异常："+ex.Message, true);
            }
            finally
            {
                // The command goes back to its pool whether or not the send worked, so callers
                // must not touch it after sending.
                CSSendMsgPool<T>.f_Inst.Push(cmd);
            }
        }
    }
}
