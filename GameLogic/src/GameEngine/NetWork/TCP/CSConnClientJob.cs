using GameEngine.Threading;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Work queued by the main thread for the network thread.
    /// </summary>
    public abstract class CSConnClientJob : CSThreadMsg
    {
        protected CSConnClientJob() : base(TThreadMsgMgr<CSConnClientJob>.f_Inst.GenID())
        {
        }
    }
}
