using System.Collections;
using System.Collections.Generic;

namespace GameEngine.Collection
{
    /// <summary>
    /// Doubly linked list kept in insertion order. Enumeration follows the nodes one by one, so
    /// the entry being visited may be removed during the loop; a removed node keeps its next link,
    /// so the loop goes on to the entries after it.
    /// </summary>
    public class CSLinkedList<T> : IEnumerable<T>
    {
        private class CSNode
        {
            public T m_value;
            public CSNode m_prev;
            public CSNode m_next;
            public bool m_bRemoved;
        }

        private CSNode m_head;
        private CSNode m_tail;
        private int m_uCount = 0;

        public int Count
        {
            get { return m_uCount; }
        }

        /// <summary>
        /// Adds at the end.
        /// </summary>
        public void Add(T value)
        {
            CSNode node = new CSNode();
            node.m_value = value;
            node.m_prev = m_tail;
            if (m_tail != null)
            {
                m_tail.m_next = node;
            }
            else
            {
                m_head = node;
            }
            m_tail = node;
            ++m_uCount;
        }

        /// <summary>
        /// Removes the first entry equal to value; false when there is none.
        /// </summary>
        public bool Remove(T value)
        {
            CSNode node = Find(value);
            if (node == null)
            {
                return false;
            }

            if (node.m_prev != null)
            {
                node.m_prev.m_next = node.m_next;
            }
            else
            {
                m_head = node.m_next;
            }

            if (node.m_next != null)
            {
                node.m_next.m_prev = node.m_prev;
            }
            else
            {
                m_tail = node.m_prev;
            }

            node.m_bRemoved = true;
            node.m_prev = null;
            --m_uCount;
            return true;
        }

        public bool Contains(T value)
        {
            return Find(value) != null;
        }

        public void Clear()
        {
            for (CSNode node = m_head; node != null; node = node.m_next)
            {
                node.m_bRemoved = true;
            }
            m_head = null;
            m_tail = null;
            m_uCount = 0;
        }

        public IEnumerator<T> GetEnumerator()
        {
            CSNode node = m_head;
            while (node != null)
            {
                if (!node.m_bRemoved)
                {
                    yield return node.m_value;
                }
                node = node.m_next;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private CSNode Find(T value)
        {
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (CSNode node = m_head; node != null; node = node.m_next)
            {
                if (comparer.Equals(node.m_value, value))
                {
                    return node;
                }
            }
            return null;
        }
    }
}
