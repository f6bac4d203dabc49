/*
 * Exec releases connection resources: the shared shell-command stream and writer, then the receive
 * buffer.
 */
namespace GameEngine.NetWork.TCP
{
    public class CSDisposeJob : CSConnClientJob
    {

        public override void Exec()
        {
            //释放连接相关资源。
            CSSendShellCmdJob.Dispose();
            CSRecvMsgBuffer.Dispose();
        }
    }
}
