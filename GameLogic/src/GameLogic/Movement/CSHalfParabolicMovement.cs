using GameLogic.Entity;
using UnityEngine;

namespace GameLogic.Movement
{
    /// <summary>
    /// 半抛物线：the launch point is the top of the curve. Ground travel is at constant speed and
    /// the height falls with the square of the share covered, like a shot fired level that drops
    /// onto the target.
    /// </summary>
    class CSHalfParabolicMovement : CSBaseMovement
    {
        private Vector3 m_vecStart;
        private float m_fTotalDis;
        private float m_fMoveDis;

        public CSHalfParabolicMovement(IMoveableEntity moveableEntiy)
            : base(moveableEntiy)
        {
            m_vecStart = m_moveableEntiy.f_position;
            m_fMoveDis = 0;
            Vector3 vecDis = m_moveableEntiy.f_targetPosition - m_vecStart;
            vecDis.y = 0;
            m_fTotalDis = vecDis.magnitude;
        }

        public override void Move()
        {
            Vector3 vecTarget = m_moveableEntiy.f_targetPosition;
            Vector3 vecDir = vecTarget - m_moveableEntiy.f_position;
            vecDir.y = 0;
            float fStep = m_moveableEntiy.f_fMoveSpeed * m_timeCheckPoint.GetElapse();
            if (fStep > vecDir.magnitude)
            {
                fStep = vecDir.magnitude;
            }
            m_fMoveDis += fStep;

            // Share of the ground distance covered, 0 at launch and 1 on arrival.
            float fRate = m_fTotalDis > 0 ? Mathf.Clamp01(m_fMoveDis / m_fTotalDis) : 1f;
            Vector3 vecGround = m_moveableEntiy.f_position + vecDir.normalized * fStep;
            float fPosY = m_vecStart.y + (vecTarget.y - m_vecStart.y) * fRate * fRate;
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
