/*
 * Each call moves an entity straight toward its target at its move speed, turns it to face the
 * target and spins its model through SelfRotate.
 */
using GameLogic.Entity;
using UnityEngine;

namespace GameLogic.Movement
{
    /// <summary>
    /// 匀速移动自旋转：heads straight at the target at constant speed while the model spins.
    /// </summary>
    class CSUniSelfRotateMovement : CSBaseMovement
    {
        public CSUniSelfRotateMovement(IMoveableEntity moveableEntiy) : base(moveableEntiy)
        {
        }

        public override void Move()
        {
            Vector3 vecDir = m_moveableEntiy.f_targetPosition - m_moveableEntiy.f_position;
            // LookRotation cannot use a zero vector, so at the target the entity keeps its last
            // facing.
            if (vecDir != Vector3.zero)
            {
                m_moveableEntiy.f_direction = Quaternion.LookRotation(vecDir);
            }
            // The step is speed times the time m_timeCheckPoint reports. At the target,
            // normalizing the zero vector gives zero, so the position stays where it is.
            m_moveableEntiy.f_position = m_moveableEntiy.f_position + vecDir.normalized * m_moveableEntiy.f_fMoveSpeed * m_timeCheckPoint.GetElapse();
            m_moveableEntiy.SelfRotate();
        }
    }
}
