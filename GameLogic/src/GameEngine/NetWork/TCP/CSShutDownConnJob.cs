/*
 * Exec shuts down the connection with the given id, passing the error message and the notify flag
 * (false by default); an id not in the connection table is ignored.
 */
namespace GameEngine.NetWork.TCP
{
    public class CSShutDownConnJob : CSConnClientJob
    {
        private ushort m_eConnID;
        private string m_errmsg;
        private bool m_bNotifyLogic;

        public CSShutDownConnJob(ushort eConnID, string errmsg, bool bNotifyLogic = false)
        {
            m_eConnID = eConnID;
            m_errmsg = errmsg;
            m_bNotifyLogic = bNotifyLogic;
        }

        public override void Exec()
        {
            var dic = CSSyncConnClientMgr.f_Inst.f_dicSyncConnClient;
            if (dic.ContainsKey(m_eConnID))
            {
                dic[m_eConnID].ShutDown(m_errmsg, m_bNotifyLogic);
            }
        }
    }
}
