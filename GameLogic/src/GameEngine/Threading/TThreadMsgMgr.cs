using System;
using System.Collections.Generic;
using System.Threading;

namespace GameEngine.Threading
{
    /// <summary>
    /// One thread-safe message queue per message type T. Any thread may add; the thread that owns
    /// the queue drains it with HandleMsg. Adding wakes a blocking worker set as f_IThread.
    /// </summary>
    public class TThreadMsgMgr<T> where T : CSThreadMsg
    {
        private static TThreadMsgMgr<T> ms_Inst = new TThreadMsgMgr<T>();

        private Queue<CSThreadMsg> m_queMsg = new Queue<CSThreadMsg>();
        private object m_lock = new object();
        private IThread m_IThread;
        private int m_uCurID = 0;

        protected TThreadMsgMgr()
        {
        }

        public static TThreadMsgMgr<T> f_Inst
        {
            get { return ms_Inst; }
        }

        /// <summary>
        /// The worker that drains this queue. Set by TThread.
        /// </summary>
        public IThread f_IThread
        {
            get { return m_IThread; }
            set { m_IThread = value; }
        }

        /// <summary>
        /// Next message id of this queue, from 1.
        /// </summary>
        public int GenID()
        {
            return Interlocked.Increment(ref m_uCurID);
        }

        public void AddMsg(CSThreadMsg msg)
        {
            lock (m_lock)
            {
                m_queMsg.Enqueue(msg);
            }

            IThread thread = m_IThread;
            if (thread != null && thread.f_ThreadType == EThreadType.eTT_Block)
            {
                thread.InvokeBlockedThread();
            }
        }

        /// <summary>
        /// Runs the queued messages in order, taking them one at a time, so messages queued while
        /// it runs are run too and a ClearMsg inside Exec drops the rest. An exception in one
        /// message is logged, as Unity logs it, and the next one runs.
        /// </summary>
        public void HandleMsg()
        {
            while (true)
            {
                CSThreadMsg msg;
                lock (m_lock)
                {
                    if (m_queMsg.Count == 0)
                    {
                        return;
                    }
                    msg = m_queMsg.Dequeue();
                }

                try
                {
                    msg.Exec();
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.LogError(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Drops every queued message.
        /// </summary>
        public void ClearMsg()
        {
            lock (m_lock)
            {
                m_queMsg.Clear();
            }
        }
    }
}
