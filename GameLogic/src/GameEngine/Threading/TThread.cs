/*
 * Runs a caller-supplied frame function on a dedicated background thread, followed each pass by
 * the pending job messages of the TThreadMsgMgr bound to JobMsgType. The constructor binds itself
 * to that manager, marks itself running and starts the worker at once. A blocking thread sleeps
 * before each pass until InvokeBlockedThread signals it. A non-blocking one loops continuously.
 * Stopping is requested from outside with StopThread, which only queues a message. The state
 * change itself must happen on the worker through IntStopThread.
 */
using System;
using System.Threading;

namespace GameEngine.Threading
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TThread<JobMsgType, ResultMsgType> : IThread
        where JobMsgType : CSThreadMsg
        where ResultMsgType : CSThreadMsg
    {
        public delegate void MainFrame();

        /// <summary>
        /// Read by the worker loop on every pass and set to eTS_Stop only by IntStopThread, which
        /// runs on the worker itself.
        /// </summary>
        private EThreadState m_eThreadState;
        private System.Threading.Thread m_Thread;
        private MainFrame m_funcMainFrame;
        private EThreadType m_eThreadType = EThreadType.eTT_Block;
        /// <summary>
        /// Created only for eTT_Block threads and stays null for any other type.
        /// </summary>
        private System.Threading.AutoResetEvent m_autoRestEvent;

        public TThread(MainFrame func, EThreadType eThreadType)
        {
            m_eThreadState = EThreadState.eTS_Running;
            m_funcMainFrame = func;
            m_eThreadType = eThreadType;

            if (m_eThreadType == EThreadType.eTT_Block)
            {
                m_autoRestEvent = new AutoResetEvent(false);
                m_autoRestEvent.Reset();
            }

            // The message manager is pointed at this thread before the worker starts, so messages
            // handled on the first pass already see it.
            TThreadMsgMgr<JobMsgType>.f_Inst.f_IThread = this;
            m_Thread = new System.Threading.Thread(ThreadFunc);
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        /// <summary>
        /// Throws NotSupportedException unless called from the worker. Pending messages are
        /// discarded first, and the loop then exits once the current pass returns.
        /// </summary>
        public void IntStopThread()
        {
            if (System.Threading.Thread.CurrentThread != m_Thread)
            {
                throw new System.NotSupportedException();
            }

            TThreadMsgMgr<JobMsgType>.f_Inst.ClearMsg();

            m_eThreadState = EThreadState.eTS_Stop;
        }

        /// <summary>
        /// Only queues a stop message. On a blocking thread that message is handled only after the
        /// next InvokeBlockedThread wakes the worker, because the wait comes before HandleMsg.
        /// </summary>
        public void StopThread()
        {
            CSThreadMsg StopMsg = new TStopThreadJobMsg<JobMsgType, ResultMsgType>(this);

            TThreadMsgMgr<JobMsgType>.f_Inst.AddMsg(StopMsg);
        }

        /// <summary>
        /// Each pass runs in a fixed order: wait if blocking, then run the frame, then handle
        /// queued messages.
        /// </summary>
        private void ThreadFunc()
        {
            while (m_eThreadState == EThreadState.eTS_Running)
            {
                if (this.m_eThreadType == EThreadType.eTT_Block)
                {
                    m_autoRestEvent.WaitOne();
                }

                this.m_funcMainFrame();

                TThreadMsgMgr<JobMsgType>.f_Inst.HandleMsg();
            }
        }

        public void InvokeBlockedThread()
        {
            if (m_eThreadType == EThreadType.eTT_Block)
            {
                if (m_autoRestEvent != null)
                {
                    // AutoResetEvent releases one waiting pass per signal. Several Set calls made
                    // before the worker waits collapse into a single pass.
                    m_autoRestEvent.Set();
                }
                else
                {
                    UnityEngine.Debug.LogError("Event is null!");
                }
            }
            else
            {
                UnityEngine.Debug.LogError("Shouldn't be Called!");
            }

        }

        public EThreadType f_ThreadType
        {
            get
            {
                return m_eThreadType;
            }
        }
    }
}
