/*
 * Holds the ticks of one slot, grouped into one CSTickList per ring value. AddTick finds or
 * creates the list for the tick's current ring. DelTick removes the tick and recycles the list
 * once it becomes empty.
 */
using System.Collections.Generic;
using GameEngine.Collection;

namespace GameEngine.Tick
{
    class CSTickSlot
    {
        /// <summary>
        /// AddTick looks up before creating, so each ring value has at most one list here.
        /// </summary>
        private List<CSTickList> m_lstTickList = new List<CSTickList>();

        //序列加一个任务
        public void AddTick(CSTick tickImp)
        {
            CSTickList cTickList = GetTickList(tickImp.ring);
            if (cTickList == null)
            {
                cTickList = CSTickList.CreateTickList(tickImp.ring);
                m_lstTickList.Add(cTickList);
            }

            cTickList.AddTick(tickImp);
        }

        /// <summary>
        /// The lookup uses the tick's current ring, so ring must match the value it had when added.
        /// Otherwise nothing is removed and the tick is not destroyed.
        /// </summary>
        public void DelTick(CSTick tickImp)
        {
            //如果序列中没有就返回
            CSTickList cTickList = GetTickList(tickImp.ring);
            if (cTickList == null)
            {
                return;
            }

            cTickList.DelTick(tickImp);

            if (cTickList.tickCount == 0)
            {
                ClearTickList(cTickList);
            }   
        }

        /// <summary>
        /// Linear search by ring. Returns null if no list has that ring.
        /// </summary>
        public CSTickList GetTickList(int uRing)
        {
            for (int i = 0; i < m_lstTickList.Count; ++i)
            {
                if (m_lstTickList[i].ring == uRing)
                {
                    return m_lstTickList[i];
                }
            }

            return null;
        }

        public void ClearTickList(CSTickList tickList)
        {
           // OnDestroy runs only if the list was actually held here, so a foreign list is not
           // pooled.
           if( m_lstTickList.Remove(tickList))
           {
               tickList.OnDestroy();
           }            
        }
    }
}
