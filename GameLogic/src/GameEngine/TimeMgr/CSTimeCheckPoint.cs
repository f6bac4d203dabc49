/*
 * Records Unity's Time.time at construction or on SetCheckPoint. GetElapse returns the seconds of
 * scaled game time passed since then, and the record is left unchanged.
 */
using UnityEngine;

namespace GameEngine.TimeMgr
{
    public class CSTimeCheckPoint
    {

        private float m_fLastTime = 0;

        public CSTimeCheckPoint()
        {
            SetCheckPoint();
        }

        public void SetCheckPoint()
        {
            m_fLastTime = Time.time;
        }

        public float GetLastTime()
        {
            return m_fLastTime;
        }

        //返回当前绝对时间和之前绝对时间差
        //不会把之前的记录删除
        public float GetElapse()
        {
            return Time.time - m_fLastTime;
        }
    }
}
