/*
 * A pooled timer entry that pairs a callback with an interval and the scheduling fields (ring,
 * slotPos, loan) an outside manager writes. CreateTickTmp hands out a recycled instance from the
 * calling thread's queue when one exists, and OnDestroy marks the entry invalid and puts it back.
 * OnTick runs the callback and reports whether the entry should stay scheduled. It returns false
 * if the entry was destroyed, or destroyed and reissued, while its callback ran.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace GameEngine.Tick
{
    public class CSTick
    {

        /// <summary>
        /// ThreadStatic means the initializer runs only for the first thread. Every other thread
        /// starts with null, which is why CreateTickTmp and OnDestroy create the queue on demand.
        /// </summary>
        [ThreadStatic]
        private static Queue<CSTick> ms_lstTickCache = new Queue<CSTick>();
        /// <summary>
        /// Shared by all threads and instances. Every Reset takes the next value, so a recycled
        /// entry gets a new m_uIndex distinct from its earlier use.
        /// </summary>
        private static long ms_iCurIndex = 0;

        private TickDelegate m_tickFunc;
        private int m_uInterval = 0;
        private int m_uRing = 0;

        private int m_uSlotPos = 0;
        private int m_uLoan = 0;

        //当前Tick被销毁
        private bool m_bInvalid = false;

        /// <summary>
        /// Set by Reset and cleared at the start of OnTick. If it is true again after the callback,
        /// this object was handed out anew during that callback.
        /// </summary>
        private bool m_bNewTick = true;

        public long m_uIndex = 0;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="func"></param>
        /// <param name="uInterval"></param>
        private CSTick(TickDelegate func, int uInterval)
        {
            Reset(func, uInterval);
        }

        private void Reset(TickDelegate func, int uInterval)
        {
            m_tickFunc = func;
            m_uInterval = uInterval;
            m_bInvalid = false;
            m_bNewTick = true;
            //每次注册一个任务后序列号+1
            m_uIndex = ms_iCurIndex++;
        }


        /// <summary>
        /// 静态成员方法用于创建一个
        /// </summary>
        /// <param name="func"></param>
        /// <param name="uInterval"></param>
        /// <returns></returns>
        public static CSTick CreateTickTmp(TickDelegate func, int uInterval)
        {
            // Recycles from this thread's pool when it is non-empty, otherwise allocates. Either
            // way Reset clears the invalid flag and assigns a fresh index.
            if (ms_lstTickCache == null)
            {
                ms_lstTickCache = new Queue<CSTick>();
            }
            //如果没有就create一个
            if (ms_lstTickCache.Count == 0)
            {
                return new CSTick(func, uInterval);
            }
            else//从ms_lstTickCache获取一个
            {
                CSTick cTick = ms_lstTickCache.Dequeue();
                cTick.Reset(func, uInterval);
                return cTick;
            }            
        }

        /// <summary>
        /// 内部OnTick能够返回是否要继续tick
        /// </summary>
        /// <returns></returns>
        public bool OnTick()
        {
            // Example: the callback calls OnDestroy on this tick and then CreateTickTmp on the
            // same thread. The queue gives back this very object, and Reset sets m_bNewTick to
            // true and m_bInvalid to false. The check after the callback then returns false, so
            // the old schedule is dropped.
            m_bNewTick = false;
            if(m_bInvalid)
            {
                // A destroyed entry never runs its callback.
                return false;
            }

            m_tickFunc();

            //tick本身失效时返回false
            if (m_bInvalid || m_bNewTick)
            {
                return false;
            }

            return true;
        }



        /// <summary>
        /// 外部不能set
        /// </summary>
        public int interval
        {
            get
            {
                return m_uInterval;
            }
        }

        /// <summary>
        /// 代表的是数据槽中的圈数
        /// </summary>
        public int ring
        {
            // The number of laps around the slots still to pass before this entry fires.
            get
            {
                return m_uRing;
            }

            set
            {
                m_uRing = value;
            }
        }

        public int slotPos
        {
            get
            {
                return m_uSlotPos;
            }

            set
            {
                m_uSlotPos = value;
            }
        }
        public int loan
        {
            get
            {
                return m_uLoan;
            }

            set
            {
                m_uLoan = value;
            }
        }

        public bool invalid
        {
            get
            {
                return m_bInvalid;
            }
        }

        public bool isNewTick
        {
            get
            {
                return m_bNewTick;
            }
        }

        //手动调用
        public void OnDestroy()
        {
            // The entry goes into the calling thread's pool and may be handed out again by the
            // next CreateTickTmp, so the caller must drop its reference.
            m_bInvalid = true;
            m_tickFunc = null;
            if (ms_lstTickCache == null)
            {
                ms_lstTickCache = new Queue<CSTick>();
            }
            ms_lstTickCache.Enqueue(this);
        }
    }

}
