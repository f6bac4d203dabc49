namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Connection events reported to the IConnMgrHandler.
    /// </summary>
    public enum EConnState
    {
        eCS_OnConnected,
        eCS_OnConnectedFailed,
        eCS_OnDisConnected,
    }
}
