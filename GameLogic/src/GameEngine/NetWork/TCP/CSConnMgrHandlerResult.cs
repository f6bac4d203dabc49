/*
 * Captures a connection-state change together with its handler, user token and connection id, and
 * replays it later when Exec runs by calling the one handler callback that matches the recorded
 * state.
 */
namespace GameEngine.NetWork.TCP
{
    public class CSConnMgrHandlerResult : CSConnClientResult
    {
        private IConnMgrHandler m_IHandler;
        private EConnState m_eConnState;
        private object m_userToken;
        private ushort m_eConnID;

        public CSConnMgrHandlerResult(IConnMgrHandler iHandler, EConnState eConnState, object userToken, ushort eConnID)
        {
            m_IHandler = iHandler;
            m_eConnState = eConnState;
            m_userToken = userToken;
            m_eConnID = eConnID;
        }

        public override void Exec()
        {
            // States other than connected, connect-failed and disconnected fall through with no
            // callback, and the token given at construction is passed back unchanged.
            switch (m_eConnState)
            {
                case EConnState.eCS_OnConnected:
                    m_IHandler.OnConnected(m_eConnID, m_userToken);
                    break;
                case EConnState.eCS_OnConnectedFailed:
                    m_IHandler.OnConnectedFailed(m_eConnID, m_userToken);
                    break;
                case EConnState.eCS_OnDisConnected:
                    m_IHandler.OnDisConnected(m_eConnID, m_userToken);
                    break;
            }
        }
    }
}
