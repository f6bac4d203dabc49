namespace GameEngine.Threading
{
    /// <summary>
    /// A message passed between threads through a TThreadMsgMgr queue; the thread that drains the
    /// queue runs Exec.
    /// </summary>
    public abstract class CSThreadMsg
    {
        private int m_uID;

        protected CSThreadMsg(int uID)
        {
            m_uID = uID;
        }

        public int f_uID
        {
            get { return m_uID; }
        }

        public abstract void Exec();
    }
}
