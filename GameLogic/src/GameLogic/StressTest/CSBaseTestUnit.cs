/*
 * Base for stress-test steps that run as a chain, each carrying a connection id. A unit does its
 * work from Start, and End starts the next linked unit if there is one, so a run advances step by
 * step as server replies arrive.
 */
using GameEngine.NetWork.TCP;
using GameEngine.Tick;
using UnityEngine;

namespace GameLogic.StressTest
{
    public abstract class CSBaseTestUnit
    {
        private CSBaseTestUnit m_nextUnit;
        private ushort m_eConnID;

        public CSBaseTestUnit f_NextUnit
        {
            get { return m_nextUnit; }
            set { m_nextUnit = value; }
        }

        public ushort f_eConnID
        {
            get { return m_eConnID; }
            set { m_eConnID = value; }
        }

        protected abstract void OnError(string errMsg);

        /// <summary>
        /// 被重写的必须先执行此方法
        /// </summary>
        public virtual void End()
        {
            if (f_NextUnit != null)
            {
                f_NextUnit.Start();
            }
        }

        /// <summary>
        /// 开始.
        /// </summary>
        public abstract void Start();
    }
}
