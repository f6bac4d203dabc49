/*
 * Holds one received message with its name and connection id until Exec runs, which passes them to
 * the protocol package's receive handler.
 */
using System;

namespace GameEngine.NetWork.TCP
{
    public class CSRecvMsgAsyncResult : CSConnClientResult
    {
        private ushort m_eConnID;
        private string m_sCmdName;
        private Object m_cmd;

        public CSRecvMsgAsyncResult(ushort eConnID, string sCmdName, Object cmd)
        {
            m_eConnID = eConnID;
            m_sCmdName = sCmdName;
            m_cmd = cmd;
        }

        public override void Exec()
        {
            CSProtoPackage.f_instance.OnRecvMessage(m_cmd, m_sCmdName, m_eConnID);
        }
    }
}
