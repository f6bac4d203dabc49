using System.Collections.Generic;
using UnityEngine;

namespace GameEngine.Tick
{
    /// <summary>
    /// Timing wheel of ms_uSlotCount slots. Each OnTick is one step of Time.fixedDeltaTime and
    /// fires the slot it reaches. A tick waits in slot (due step % slot count), in the list of
    /// ring (due step / slot count), so a slot fires only the list of the current ring. Intervals
    /// are in milliseconds; the part of an interval that does not fill a whole step is carried in
    /// the tick's loan, so the average period is the interval.
    /// </summary>
    public class CSTickMgr
    {
        private const int ms_uSlotCount = 256;

        private CSTickSlot[] m_arySlot;

        /// <summary>
        /// Steps done since the wheel was made or reset.
        /// </summary>
        private int m_uCurStep = 0;

        /// <summary>
        /// Highest ring any tick was put in since the last Reset.
        /// </summary>
        private int m_uMaxRing = 0;

        /// <summary>
        /// Ticks taken out of the slot being fired, with the index each had when taken out. A tick
        /// whose index changed was destroyed and reused by a callback, and is skipped.
        /// </summary>
        private List<CSTick> m_lstFiring = new List<CSTick>();
        private List<long> m_lstFiringIndex = new List<long>();

        public CSTickMgr()
        {
            m_arySlot = new CSTickSlot[ms_uSlotCount];
            for (int i = 0; i < ms_uSlotCount; ++i)
            {
                m_arySlot[i] = new CSTickSlot();
            }
        }

        /// <summary>
        /// The callback first runs uTickInterval milliseconds from now, then every uTickInterval,
        /// until UnRegisterTick. An interval shorter than a step fires on every step.
        /// </summary>
        public CSTick RegisterTick(TickDelegate func, int uTickInterval)
        {
            CSTick tick = CSTick.CreateTickTmp(func, uTickInterval);
            tick.loan = 0;
            Schedule(tick);
            return tick;
        }

        /// <summary>
        /// Destroys the tick, which returns it to the tick pool. Safe inside the tick's own
        /// callback; a null or already destroyed tick is ignored.
        /// </summary>
        public void UnRegisterTick(CSTick tick)
        {
            if (tick == null || tick.invalid)
            {
                return;
            }

            // slotPos -1: taken out of the wheel while its slot fires.
            if (tick.slotPos < 0)
            {
                tick.OnDestroy();
                return;
            }

            m_arySlot[tick.slotPos].DelTick(tick);
        }

        /// <summary>
        /// One step: fires the next slot. Called once per physics step by SCR_TickMgr.
        /// </summary>
        public void OnTick()
        {
            ++m_uCurStep;
            int uSlotPos = m_uCurStep % ms_uSlotCount;
            int uRing = m_uCurStep / ms_uSlotCount;

            CSTickSlot slot = m_arySlot[uSlotPos];
            CSTickList tickList = slot.GetTickList(uRing);
            if (tickList == null)
            {
                return;
            }

            // The list is emptied out of the wheel first, so callbacks may register and
            // unregister ticks freely; they fire in the order they were added.
            foreach (CSTick tick in tickList)
            {
                tick.slotPos = -1;
                m_lstFiring.Add(tick);
                m_lstFiringIndex.Add(tick.m_uIndex);
            }
            slot.ClearTickList(tickList);

            // Count is read on every pass: a Reset inside a callback empties the list.
            for (int i = 0; i < m_lstFiring.Count; ++i)
            {
                CSTick tick = m_lstFiring[i];
                if (tick.m_uIndex != m_lstFiringIndex[i] || tick.invalid)
                {
                    continue;
                }

                if (tick.OnTick())
                {
                    Schedule(tick);
                }
            }
            m_lstFiring.Clear();
            m_lstFiringIndex.Clear();
        }

        /// <summary>
        /// Drops every tick (they go back to the tick pool) and starts the wheel again.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < ms_uSlotCount; ++i)
            {
                CSTickSlot slot = m_arySlot[i];
                for (int uRing = m_uCurStep / ms_uSlotCount; uRing <= m_uMaxRing; ++uRing)
                {
                    CSTickList tickList = slot.GetTickList(uRing);
                    if (tickList == null)
                    {
                        continue;
                    }

                    List<CSTick> lstTick = new List<CSTick>();
                    foreach (CSTick tick in tickList)
                    {
                        lstTick.Add(tick);
                    }
                    slot.ClearTickList(tickList);
                    for (int j = 0; j < lstTick.Count; ++j)
                    {
                        lstTick[j].OnDestroy();
                    }
                }
            }

            // Ticks of a slot being fired are dropped too when Reset runs inside a callback.
            for (int i = 0; i < m_lstFiring.Count; ++i)
            {
                if (m_lstFiring[i].m_uIndex == m_lstFiringIndex[i] && !m_lstFiring[i].invalid)
                {
                    m_lstFiring[i].OnDestroy();
                }
            }
            m_lstFiring.Clear();
            m_lstFiringIndex.Clear();
            m_uCurStep = 0;
            m_uMaxRing = 0;
        }

        /// <summary>
        /// Puts the tick in the slot of its next firing. Its loan is the time, in milliseconds,
        /// by which the step it fires on lies past its exact due time.
        /// </summary>
        private void Schedule(CSTick tick)
        {
            float fStepMs = Time.fixedDeltaTime * 1000f;
            // A tick shorter than a step cannot catch up, so it never owes more than one step.
            int uWait = Mathf.Max(0, tick.interval - tick.loan);
            int uSteps = fStepMs > 0f ? Mathf.CeilToInt(uWait / fStepMs) : 1;
            if (uSteps < 1)
            {
                uSteps = 1;
            }
            tick.loan = Mathf.Max(0, Mathf.RoundToInt(uSteps * fStepMs) - uWait);

            int uDueStep = m_uCurStep + uSteps;
            tick.ring = uDueStep / ms_uSlotCount;
            tick.slotPos = uDueStep % ms_uSlotCount;
            if (tick.ring > m_uMaxRing)
            {
                m_uMaxRing = tick.ring;
            }
            m_arySlot[tick.slotPos].AddTick(tick);
        }
    }
}
