using GameEngine.Threading;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Outcome queued by the network thread; the main thread runs it in SCR_AsyncConnClient.Update.
    /// </summary>
    public abstract class CSConnClientResult : CSThreadMsg
    {
        protected CSConnClientResult() : base(TThreadMsgMgr<CSConnClientResult>.f_Inst.GenID())
        {
        }
    }
}
