namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Names of messages for network log lines.
    /// </summary>
    public class CSNetDebug
    {
        public static string GetSendMsgName(object cmd)
        {
            return cmd == null ? "null" : cmd.GetType().Name;
        }
    }
}
