namespace GameEngine.Threading
{
    /// <summary>
    /// Job that stops the worker which runs it: queued by TThread.StopThread, so the worker stops
    /// on its own thread after the jobs queued before it.
    /// </summary>
    public class TStopThreadJobMsg<JobMsgType, ResultMsgType> : CSThreadMsg
        where JobMsgType : CSThreadMsg
        where ResultMsgType : CSThreadMsg
    {
        private TThread<JobMsgType, ResultMsgType> m_Thread;

        public TStopThreadJobMsg(TThread<JobMsgType, ResultMsgType> thread)
            : base(TThreadMsgMgr<JobMsgType>.f_Inst.GenID())
        {
            m_Thread = thread;
        }

        public override void Exec()
        {
            m_Thread.IntStopThread();
        }
    }
}
