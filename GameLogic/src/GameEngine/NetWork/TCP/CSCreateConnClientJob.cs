namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Opens a connection under an id, closing one still open under it first.
    /// </summary>
    public class CSCreateConnClientJob : CSConnClientJob
    {
        private ushort m_eConnID;
        private string m_sIP;
        private int m_uPort;

        public CSCreateConnClientJob(ushort eConnID, string sIP, int uPort)
        {
            m_eConnID = eConnID;
            m_sIP = sIP;
            m_uPort = uPort;
        }

        public override void Exec()
        {
            CSSyncConnClientMgr.f_Inst.CreateConnClient(m_eConnID, m_sIP, m_uPort);
        }
    }
}
