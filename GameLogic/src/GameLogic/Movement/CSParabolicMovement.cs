using GameLogic.Entity;
using UnityEngine;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character;

namespace GameLogic.Movement
{
    /// <summary>
    /// Arcs toward the target: X and Z advance at constant speed, Y follows a parabola in X whose
    /// vertex sits midway in X at the configured bullet height.
    /// </summary>
    class CSParabolicMovement : CSBaseMovement
    {
        // 偏移量
        private float m_fSpeedX = 0;
        private float m_fSpeedZ = 0;

        // 顶点
        private float fTopX;
        private float fTopY;

        // 二次函数 Y = K * (X - fTopX)² + fTopY
        // 设X = a 时，Y = b，a、b为发射点坐标X、Y，则 b = K * (a - fTopX)² + fTopY
        // 得 K = (b - fTopY) / (a - fTopX)²
        private float fK;
        private float m_fMoveSpeedScale = 0;
        public CSParabolicMovement(IMoveableEntity moveableEntiy)
            : base(moveableEntiy)
        {
            Vector3 vecDis = m_moveableEntiy.f_targetPosition - m_moveableEntiy.f_position;
            Vector3 pVecPos = vecDis.normalized;
            pVecPos.y = 0;
            Vector3 vecStart = m_moveableEntiy.f_position;
            Vector3 vecFiring = new Vector3(m_moveableEntiy.f_position.x, m_moveableEntiy.f_targetPosition.y, m_moveableEntiy.f_position.z);
            Vector3 vecTarget = m_moveableEntiy.f_targetPosition;

            float fAttackRange = !(m_moveableEntiy.owner is CSCharacter) ? 12 : m_moveableEntiy.owner.attackRange;
            float fTargetTraceDistance = Vector3.Distance(m_moveableEntiy.f_targetPosition, m_moveableEntiy.f_position);
            // Shots closer than the attack range slow down in proportion, so a target at 6 with
            // range 12 gives a scale of 0.5; non-characters use a range of 12.
            this.m_fMoveSpeedScale = fTargetTraceDistance > fAttackRange ? 1 : fTargetTraceDistance / fAttackRange;

            m_fSpeedX = m_moveableEntiy.f_fMoveSpeed * pVecPos.x * m_fMoveSpeedScale;
            m_fSpeedZ = m_moveableEntiy.f_fMoveSpeed * pVecPos.z * m_fMoveSpeedScale;
            fTopX = (m_moveableEntiy.f_position.x + m_moveableEntiy.f_targetPosition.x) / 2;
            fTopY = CSBulletCfg.GetData(m_moveableEntiy.f_sName).f_fHeight;
            // Dividing by the squared X gap means a target straight along Z (same X as the start)
            // would give a zero denominator, so that case keeps the start height with a K of zero.
            float fGapXSq = Mathf.Pow((m_moveableEntiy.f_position.x - fTopX), 2);
            if (fGapXSq == 0)
            {
                fTopY = m_moveableEntiy.f_position.y;
            }
            fK = fGapXSq == 0 ? 0 : (m_moveableEntiy.f_position.y - fTopY) / fGapXSq;
        }

        #region CSBaseMovement 成员

        public override void Move()
        {
            float fPosX = m_moveableEntiy.f_position.x + this.m_fSpeedX * m_timeCheckPoint.GetElapse();
            float fPosZ = m_moveableEntiy.f_position.z + this.m_fSpeedZ * m_timeCheckPoint.GetElapse();
            // Y depends only on X, so travel mostly along Z keeps nearly the same height while X
            // barely changes.
            float fPosY = fK * Mathf.Pow((fPosX - fTopX), 2) + fTopY;

            Vector3 newPos = new Vector3(fPosX, fPosY, fPosZ);
            Vector3 dirForawnd = (newPos - m_moveableEntiy.f_position).normalized;
            m_moveableEntiy.f_position = newPos;
            // LookRotation of a zero vector is skipped so a frame with no movement keeps the
            // previous facing.
            if (dirForawnd != Vector3.zero)
            {
                m_moveableEntiy.f_direction = Quaternion.LookRotation(dirForawnd);
            }
        }

        #endregion
    }
}
