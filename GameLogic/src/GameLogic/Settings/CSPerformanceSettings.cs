/*
 * Keeps a logic update frequency in a singleton created on first call to Inst. The value starts at
 * 0 until set, and the property stores and returns it with no range checks.
 */
using UnityEngine;
using GameEngine.SaveData;

namespace GameLogic.Settings
{
    class CSPerformanceSettings
    {
        private static CSPerformanceSettings ms_Inst;
        public static CSPerformanceSettings Inst()
        {
            if (ms_Inst != null) return ms_Inst;
            else return ms_Inst = new CSPerformanceSettings();
        }      

        private int m_uLogicUpdateFreq;
        public int f_LogicUpdateFreq
        {
            get
            {
                return m_uLogicUpdateFreq;
            }
            set
            {
                m_uLogicUpdateFreq = value;
            }
        }
    }
}
