/*
 * Sets up a fight peer that owns a worker thread and exchanges messages with it through two queue
 * managers. Jobs go into the CSFightingPeerJob queue and their results go into the
 * CSFightingPeerResult queue. CSAsyncFightingPeer is the singleton front: Start creates the thread
 * through CSSyncFightingPeer and then posts a character-creation job. That job's Exec posts a
 * result message carrying the same name. End stops the thread, so it relies on Start having run
 * first.
 */
namespace GameLogic.Fight
{
    using GameEngine.Pattern;
    using GameEngine.Threading;
    using UnityEngine;

    public class CSAsyncFightingPeer : TSingleton<CSAsyncFightingPeer>
    {
        private CSSyncFightingPeer m_SyncFightingPeer;

        public CSAsyncFightingPeer()
        {
            // The sync peer is created here, but its thread exists only after Start.
            this.m_SyncFightingPeer = new CSSyncFightingPeer();
            Debug.Log("new CSAsyncFightingPeer");
        }

        public void End()
        {
            this.m_SyncFightingPeer.End();
        }

        public void OnUpdate()
        {
        }

        public void Start()
        {
            Debug.Log("CSAsyncFightingPeer ");
            this.m_SyncFightingPeer.Start();
            // Queued after the thread is created, so the job is posted once the worker exists.
            TThreadMsgMgr<CSFightingPeerJob>.f_Inst.AddMsg(new CSCreateCharacterJob("Hero007"));
        }
    }

    public abstract class CSFightingPeerJob : CSThreadMsg
    {
        /// <summary>
        /// Each job takes its ID from the job queue manager when it is constructed, so job IDs come
        /// from that queue's own sequence. Results take theirs from the result queue instead.
        /// </summary>
        protected CSFightingPeerJob() : base(TThreadMsgMgr<CSFightingPeerJob>.f_Inst.GenID())
        {
        }
    }

    public class CSCreateCharacterJob : CSFightingPeerJob
    {
        public string m_strCharName;

        public CSCreateCharacterJob(string strCharName)
        {
            this.m_strCharName = strCharName;
        }

        public override void Exec()
        {
            Debug.Log("CSCreateCharacterJob " + this.m_strCharName);
            // Passes the name on as a result message rather than acting on it here.
            TThreadMsgMgr<CSFightingPeerResult>.f_Inst.AddMsg(new CSCreateCharacterResult(this.m_strCharName));
        }
    }

    public abstract class CSFightingPeerResult : CSThreadMsg
    {
        protected CSFightingPeerResult() : base(TThreadMsgMgr<CSFightingPeerResult>.f_Inst.GenID())
        {
        }
    }

    public class CSCreateCharacterResult : CSFightingPeerResult
    {
        public string m_strCharName;

        public CSCreateCharacterResult(string strCharName)
        {
            this.m_strCharName = strCharName;
        }

        public override void Exec()
        {
            Debug.Log("CSCreateCharacterResult " + this.m_strCharName);
        }
    }

    public class CSSyncFightingPeer
    {
        private TThread<CSFightingPeerJob, CSFightingPeerResult> m_Thread;

        public void End()
        {
            this.m_Thread.StopThread();
        }

        public void MainFrame()
        {
        }

        public void Start()
        {
            // MainFrame is empty, so the thread's per-frame callback adds nothing beyond what
            // TThread itself does.
            this.m_Thread = new TThread<CSFightingPeerJob, CSFightingPeerResult>(new TThread<CSFightingPeerJob, CSFightingPeerResult>.MainFrame(this.MainFrame), EThreadType.eTT_NonBlock);
        }
    }
}
