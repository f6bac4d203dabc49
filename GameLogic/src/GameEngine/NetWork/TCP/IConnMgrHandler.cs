namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Receives connection events on the main thread. userToken is the server's EndPoint for
    /// OnConnected and OnDisConnected, and the error text for OnConnectedFailed.
    /// </summary>
    public interface IConnMgrHandler
    {
        void OnConnected(ushort eConnID, object userToken);

        void OnConnectedFailed(ushort eConnID, object userToken);

        void OnDisConnected(ushort eConnID, object userToken);
    }
}
