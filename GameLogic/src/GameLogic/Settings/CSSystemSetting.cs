/*
 * A singleton decides which notch a slider should snap to when it is released. The range 0 to 1 is
 * split into uAllPart evenly spaced notches at i / (uAllPart - 1). When moving left, it scans down
 * from the top notch to the first notch at or below the value. It snaps to the notch above that
 * one if the value lies within 0.1 of it. When moving right, it scans up to the first notch at or
 * above the value and snaps to the notch below if the value lies within 0.1 of it.
 */
using System;

namespace GameLogic.Settings
{
    class CSSystemSetting
    {
        //单例模式
        public static CSSystemSetting m_instance;
        public static CSSystemSetting f_instance
        {
            get
            {
                // Created lazily on first access.
                if (m_instance == null)
                {
                    m_instance = new CSSystemSetting();
                }
                return m_instance;
            }
        }

        //获取滑动杆目标位置
        public int GetTargetPart(float fCurValue, bool bIsLeft, int uAllPart)
        {
            // Returned when no notch matches, e.g. a value below 0 when moving left or above 1
            // when moving right.
            int nTargetPart = 0;
            if (bIsLeft)
            {
                for (int i = uAllPart - 1; i >= 0; i--)
                {
                    float fCurPart = (1.0f / (uAllPart - 1) * i);
                    // Clamps the neighbour above to the last notch. Example with uAllPart 5
                    // (notches 0, 0.25, 0.5, 0.75, 1) and value 0.6: i = 2 matches, and |0.75 -
                    // 0.6| = 0.15 > 0.1 gives 2. A value of 0.7 gives 3.
                    int nPart = (i + 1) > (uAllPart - 1) ? (uAllPart - 1) : (i + 1);
                    float fPart = (1.0f / (uAllPart - 1) * nPart);
                    if (fCurValue >= fCurPart)
                    {
                        if (Math.Abs(fPart - fCurValue) > 0.1f)
                        {
                            nTargetPart = i;
                        }
                        else
                        {
                            nTargetPart = nPart;
                        }
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < uAllPart; i++)
                {
                    float fCurPart = 1.0f / (uAllPart - 1) * i;
                    // Clamps the neighbour below to notch 0. With 5 notches and value 0.3, i = 2
                    // matches and |0.3 - 0.25| = 0.05 gives 1. A value of 0.4 gives 2.
                    int nPart = (i - 1) < 0 ? 0 : (i - 1);
                    float fPart = (1.0f / (uAllPart - 1) * nPart);
                    if (fCurPart >= fCurValue)
                    {
                        if (Math.Abs(fCurValue - fPart) > 0.1f)
                        {
                            nTargetPart = i;
                        }
                        else
                        {
                            nTargetPart = nPart;
                        }
                        break;
                    }
                }
            }
            return nTargetPart;
        }
    }
}
