/*
 * Throttles per-frame logic according to the performance setting. Each instance counts its own
 * calls and allows only every Nth one, where N is 1, 2, 4 or 8.
 */
using GameLogic.Settings;


namespace GameLogic.Performance
{
    class CSUpdateController
    {
        /// <summary>
        /// The values double as divisors. eUF_Full is 0 but returns early, so it never reaches the
        /// modulo.
        /// </summary>
        private enum EUpateFreq
        {
            eUF_Full    = 0,    ///每帧Update
            eUF_Half    = 2,    ///每隔一帧Update
            eUF_Quarter = 4,    ///每隔三帧Update
            eUF_Eighth  = 8,    ///每隔七帧Update
        }

        int m_uCount;

        public CSUpdateController()
        {
            m_uCount = 0;
        }

        public bool CanUpdate()
        {
            EUpateFreq nUpdateFreq = EUpateFreq.eUF_Full;
            switch (CSPerformanceSettings.Inst().f_LogicUpdateFreq)
            {
                case 0:
                    nUpdateFreq = EUpateFreq.eUF_Full;
                    break;
                case 1:
                    nUpdateFreq = EUpateFreq.eUF_Half;
                    break;
                case 2:
                    nUpdateFreq = EUpateFreq.eUF_Quarter;
                    break;
                case 3:
                    nUpdateFreq = EUpateFreq.eUF_Eighth;
                    break;                
                // Settings outside 0 to 3 fall back to updating on every call.
                default:
                    nUpdateFreq = EUpateFreq.eUF_Full;
                    break;
            }

            if (nUpdateFreq == EUpateFreq.eUF_Full)
            {
                return true;
            }        

            m_uCount++;
            // With eUF_Quarter, calls 1 to 3 return false and the 4th returns true. The count
            // carries over if the setting changes.
            if (m_uCount % (int)nUpdateFreq != 0)
            {
                return false;
            }

            return true;
        }

    }
}
