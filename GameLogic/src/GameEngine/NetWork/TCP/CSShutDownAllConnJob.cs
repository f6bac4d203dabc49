/*
 * Runs as a connection job: Exec walks every sync client registered with CSSyncConnClientMgr and
 * calls ShutDown on each, passing the message given at construction and false.
 */
using System.Collections.Generic;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Closes every connection without telling the logic.
    /// </summary>
    public class CSShutDownAllConnJob : CSConnClientJob
    {
        private string m_errmsg;

        public CSShutDownAllConnJob(string errmsg)
        {
            m_errmsg = errmsg;
        }

        public override void Exec()
        {
            foreach (KeyValuePair<ushort, CSSyncConnClient> kv in CSSyncConnClientMgr.f_Inst.f_dicSyncConnClient)
            {
                kv.Value.ShutDown(m_errmsg, false);
            }
        }
    }
}
