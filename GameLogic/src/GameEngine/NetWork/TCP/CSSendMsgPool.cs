using System.Collections.Generic;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Reused message objects of one type. The main thread takes them (Pop) and the network
    /// thread gives them back after sending (Push), so both are locked. A reused message keeps the
    /// field values of its last send until the caller sets them.
    /// </summary>
    public class CSSendMsgPool<T> where T : new()
    {
        private static CSSendMsgPool<T> ms_Inst = new CSSendMsgPool<T>();

        private Stack<T> m_stackMsg = new Stack<T>();

        public static CSSendMsgPool<T> f_Inst
        {
            get { return ms_Inst; }
        }

        public T Pop()
        {
            lock (m_stackMsg)
            {
                if (m_stackMsg.Count > 0)
                {
                    return m_stackMsg.Pop();
                }
            }
            return new T();
        }

        public void Push(T msg)
        {
            lock (m_stackMsg)
            {
                m_stackMsg.Push(msg);
            }
        }
    }
}
