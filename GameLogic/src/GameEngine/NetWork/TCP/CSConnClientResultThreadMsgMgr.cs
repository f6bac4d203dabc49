/*
 * Specializes the generic thread message manager for CSConnClientResult objects.
 */
using GameEngine.Threading;

namespace GameEngine.NetWork.TCP
{
    public class CSConnClientResultThreadMsgMgr : TThreadMsgMgr<CSConnClientResult>
    {

    }
}
