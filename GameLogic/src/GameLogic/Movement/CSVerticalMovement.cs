/*
 * Drops an entity straight down from its start height under constant acceleration. X and Z stay
 * where they are, and the facing is always downward.
 */
using GameLogic.Entity;
using UnityEngine;
using GameLogic.Config;

namespace GameLogic.Movement
{
    class CSVerticalMovement : CSBaseMovement
    {
        private float m_StartPosY;
        private float m_fGravity; // 自由减速重力加速度
        private float m_dataTime; // 时间
        private float m_fSpeed;
        public CSVerticalMovement(IMoveableEntity moveableEntiy) :base(moveableEntiy)
        {
            this.m_fGravity = -9.8f;
            m_dataTime = 0;
            this.m_fSpeed = -moveableEntiy.f_fMoveSpeed;
            this.m_StartPosY = moveableEntiy.f_position.y;
        }
        
        
        public override void Move()
        {
            m_dataTime += m_timeCheckPoint.GetElapse();
            Vector3 vecDir = Vector3.down;
            
            this.m_moveableEntiy.f_direction = Quaternion.LookRotation(vecDir);
            // Y = y0 + v0·t + g·t²/2 with v0 = -speed, computed from total elapsed time rather
            // than accumulated per frame; e.g. speed 2 after 1 s gives y0 − 6.9.
            float fPosY = m_fSpeed * m_dataTime + m_fGravity * m_dataTime * m_dataTime / 2 + m_StartPosY;
            Vector3 vecPos = new Vector3(m_moveableEntiy.f_position.x, fPosY, m_moveableEntiy.f_position.z);
            m_moveableEntiy.f_position = vecPos;
        }
    }
}
