using GameLogic.Config;
using GameLogic.Entity;
using UnityEngine;

namespace GameLogic.Movement
{
    /// <summary>
    /// 反弹：arcs to the target point, then bounces on f_uBounceNum more times along the same
    /// ground direction, each hop f_fBounceLength long. The target point is moved on at each
    /// landing, so the bullet AI only sees it arrive after the last hop. Each hop is half as high
    /// as the one before, the first one reaching the bullet's configured height.
    /// </summary>
    class CSBounceMovement : CSBaseMovement
    {
        private int m_uBounceLeft;
        private Vector3 m_vecHopStart;
        private float m_fHopDis;
        private float m_fMoveDis;
        private float m_fHopHeight;

        public CSBounceMovement(IMoveableEntity moveableEntiy)
            : base(moveableEntiy)
        {
            m_uBounceLeft = m_moveableEntiy.f_uBounceNum;
            m_fHopHeight = CSBulletCfg.GetData(m_moveableEntiy.f_sName).f_fHeight;
            StartHop();
        }

        private void StartHop()
        {
            m_vecHopStart = m_moveableEntiy.f_position;
            Vector3 vecDis = m_moveableEntiy.f_targetPosition - m_vecHopStart;
            vecDis.y = 0;
            m_fHopDis = vecDis.magnitude;
            m_fMoveDis = 0;
        }

        public override void Move()
        {
            Vector3 vecTarget = m_moveableEntiy.f_targetPosition;
            Vector3 vecDir = vecTarget - m_moveableEntiy.f_position;
            vecDir.y = 0;
            float fStep = m_moveableEntiy.f_fMoveSpeed * m_timeCheckPoint.GetElapse();

            // Landing: the next hop starts here, one bounce length further on.
            if (fStep >= vecDir.magnitude && m_uBounceLeft > 0)
            {
                Vector3 vecGroundDir = vecTarget - m_vecHopStart;
                vecGroundDir.y = 0;
                m_moveableEntiy.f_position = vecTarget;
                m_moveableEntiy.f_targetPosition = vecTarget + vecGroundDir.normalized * m_moveableEntiy.f_fBounceLength;
                m_uBounceLeft--;
                m_fHopHeight *= 0.5f;
                StartHop();
                return;
            }

            if (fStep > vecDir.magnitude)
            {
                fStep = vecDir.magnitude;
            }
            m_fMoveDis += fStep;
            float fRate = m_fHopDis > 0 ? Mathf.Clamp01(m_fMoveDis / m_fHopDis) : 1f;
            Vector3 vecGround = m_moveableEntiy.f_position + vecDir.normalized * fStep;
            // Straight line between the hop ends plus an arc that tops out halfway.
            float fPosY = Mathf.Lerp(m_vecHopStart.y, vecTarget.y, fRate) + 4f * m_fHopHeight * fRate * (1f - fRate);
            Vector3 newPos = new Vector3(vecGround.x, fPosY, vecGround.z);

            Vector3 dirForward = (newPos - m_moveableEntiy.f_position).normalized;
            m_moveableEntiy.f_position = newPos;
            if (dirForward != Vector3.zero)
            {
                m_moveableEntiy.f_direction = Quaternion.LookRotation(dirForward);
            }
        }
    }
}
