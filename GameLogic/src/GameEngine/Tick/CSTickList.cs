/*
 * A pooled list that groups the ticks sharing one ring value, as used by CSTickSlot.
 * CreateTickList reuses a list from the calling thread's queue or allocates one, and Reset only
 * changes the ring. DelTick removes a tick and destroys it, which returns that tick to CSTick's
 * pool. OnDestroy empties the list and queues it for reuse.
 */
using System;
using System.Collections.Generic;
using GameEngine.Collection;
using System.Collections;

namespace GameEngine.Tick
{
    /// <summary>
    /// 就是一个TickImp链表结构
    /// </summary>
    class CSTickList : IEnumerable
    {
        /// <summary>
        /// Like CSTick's pool, this is per-thread and null on every thread but the first, hence the
        /// on-demand creation.
        /// </summary>
        [ThreadStatic]
        private static Queue<CSTickList> ms_lstTickListCache = new Queue<CSTickList>();

        private int m_uRing = 0;

        /// <summary>
        /// The same linked list instance is kept across reuse and emptied in OnDestroy.
        /// </summary>
        private CSLinkedList<CSTick> m_lstTickImp = new CSLinkedList<CSTick>();

        private CSTickList(int uRing)
        {
            Reset(uRing);
        }

        private void Reset(int uRing)
        {
            m_uRing = uRing;
        }

        public static CSTickList CreateTickList(int uRing)
        {
            if (ms_lstTickListCache == null)
            {
                ms_lstTickListCache = new Queue<CSTickList>();
            }
            if (ms_lstTickListCache.Count != 0)
            {
                CSTickList cTickSlot = ms_lstTickListCache.Dequeue();
                cTickSlot.Reset(uRing);
                return cTickSlot;
            }

            return new CSTickList(uRing);
        }

        public void AddTick(CSTick tickImp)
        {
            m_lstTickImp.Add(tickImp);
        }

        /// <summary>
        /// The tick is destroyed right after removal, so the caller must not schedule it again.
        /// </summary>
        public void DelTick(CSTick tickImp)
        {
            m_lstTickImp.Remove(tickImp);
            tickImp.OnDestroy();
        }

        public IEnumerator GetEnumerator()
        {
            return m_lstTickImp.GetEnumerator();
        }

        public int tickCount
        {
            get
            {
                return m_lstTickImp.Count;
            }
        }

        public int ring
        {
            get
            {
                return m_uRing;
            }
        }

        /// <summary>
        /// The list goes into the calling thread's pool and must not be used after this call.
        /// </summary>
        public void OnDestroy()
        {
            m_lstTickImp.Clear();
            if (ms_lstTickListCache == null)
            {
                ms_lstTickListCache = new Queue<CSTickList>();
            }
            ms_lstTickListCache.Enqueue(this);
        }
    }
}
