/*
 * Moves an entity straight toward its target at f_fMoveSpeed, re-aiming every frame so each step
 * follows the current target position.
 */
using GameLogic.Entity;
using UnityEngine;

namespace GameLogic.Movement
{
    class CSUniformMovement : CSBaseMovement
    {
        public CSUniformMovement(IMoveableEntity moveableEntiy) : base(moveableEntiy)
        {
        }

        public override void Move()
        {
			Vector3 vecDir = this.m_moveableEntiy.f_targetPosition - this.m_moveableEntiy.f_position;
            m_moveableEntiy.f_direction = Quaternion.LookRotation(vecDir);
			// Step length is speed times elapsed time, e.g. 4 × 0.05 = 0.2 units.
			m_moveableEntiy.f_position = m_moveableEntiy.f_position + vecDir.normalized * m_moveableEntiy.f_fMoveSpeed * m_timeCheckPoint.GetElapse();
        }
    }
}
