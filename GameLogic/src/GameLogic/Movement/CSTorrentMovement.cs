/*
 * Moves a projectile in two phases. It first climbs toward a randomly chosen high point above and
 * beside its start, then homes on its target while accelerating. Each frame the direction is
 * steered toward the current phase's goal by a lerp whose rate keeps growing, so turns tighten
 * over time. m_bHeighFly selects the phase; once it turns false it stays false. Speed is
 * accumulated on the entity itself.
 */
using System;
using GameLogic.Entity;
using UnityEngine;
using GameLogic.Config;

namespace GameLogic.Movement
{
    class CSTorrentMovement : CSBaseMovement
    {
        private Vector3 m_vecStartDir;
        private Vector3 m_vecHeighPos;
        private Vector3 m_vecCurDir;
        private Vector3 m_vecTargetDir;
        private Vector3 m_vecStartPos; // 起始位置

        private float m_fAcceleration; // 加速度
        private float m_RoateSpeed;
        private float m_RoateAcceleration;

        private bool m_bHeighFly;
        public CSTorrentMovement(IMoveableEntity moveableEntiy)
            :base(moveableEntiy)
        {
            float fXOffset = UnityEngine.Random.Range(-1.0f, 1.0f);
            float y = UnityEngine.Random.Range(0, 1.0f);
            float fZOffset = UnityEngine.Random.Range(-1.0f, 1.0f);
            // fXOffset / |fXOffset| is the sign of the offset, so the high point's X lies 0.5 to 1
            // unit to that side of the start. Z is picked the same way, and Y lies 2 to 3 units
            // above.
            float fX = UnityEngine.Random.Range(m_moveableEntiy.f_position.x + fXOffset / Mathf.Abs(fXOffset) * 0.5f, m_moveableEntiy.f_position.x + fXOffset / Mathf.Abs(fXOffset) * 1);
            float fY = UnityEngine.Random.Range(m_moveableEntiy.f_position.y + 2.0f, m_moveableEntiy.f_position.y + 3);
            float fZ = UnityEngine.Random.Range(m_moveableEntiy.f_position.z + fZOffset / Mathf.Abs(fZOffset) * 0.5f, m_moveableEntiy.f_position.z + fZOffset / Mathf.Abs(fZOffset) * 1);
            m_bHeighFly = true;
            // The start direction reuses the random X and Z with a Y of 0 to 1, so it points up
            // and toward the side where the high point lies.
            this.m_vecStartDir = new Vector3(fXOffset, y, fZOffset);
            this.m_vecHeighPos = new Vector3(fX, fY, fZ);

            this.m_moveableEntiy.f_direction = Quaternion.LookRotation(m_vecStartDir);

            this.m_vecCurDir = m_vecStartDir;
            this.m_vecStartPos = m_moveableEntiy.f_position;

            this.m_RoateSpeed = 0.2f;
            this.m_RoateAcceleration = 10;
            this.m_fAcceleration = CSBattleValueCfg.GetData("奔流子弹起始加速度").f_fNum;
        }

        public override void Move()
        {
            float fElapse = m_timeCheckPoint.GetElapse();

            if (m_bHeighFly)
            {
                // The climb continues only while the projectile is below the high point and faster
                // than 0.5. On the frame it ends, m_vecTargetDir keeps its last value, and homing
                // begins the next frame.
                if (m_moveableEntiy.f_position.y < m_vecHeighPos.y && m_moveableEntiy.f_fMoveSpeed > 0.5f)
                {
                    m_vecTargetDir = m_vecHeighPos - m_moveableEntiy.f_position;
                }
                else
                {
                    m_bHeighFly = false;
                }
                // Only the position step uses this scaled time, so climbing covers 30% of the
                // distance while speed and turning still advance at the full rate.
                fElapse *= 0.3f;
            }
            else
            {
                // Each homing frame reloads the post-apex acceleration from config and sets
                // rotation growth to 200 per second.
                m_fAcceleration = CSBattleValueCfg.GetData("奔流子弹达到最高点后的加速度").f_fNum;
                m_RoateAcceleration = 200;
                m_vecTargetDir = m_moveableEntiy.f_targetPosition - m_moveableEntiy.f_position;
            }

            // The lerp factor is elapsed time times m_RoateSpeed. For example, 0.02 s at the
            // initial 0.2 moves the direction 0.4% toward the goal, and once the product reaches 1
            // the direction snaps.
            m_vecCurDir = Vector3.Lerp(this.m_vecCurDir, this.m_vecTargetDir.normalized, m_timeCheckPoint.GetElapse() * m_RoateSpeed).normalized;


            if (m_vecCurDir != Vector3.zero)
            {
                m_moveableEntiy.f_direction = Quaternion.LookRotation(this.m_vecCurDir);
            }

            m_moveableEntiy.f_fMoveSpeed = m_moveableEntiy.f_fMoveSpeed + (this.m_fAcceleration * m_timeCheckPoint.GetElapse());

            Vector3 vecTemp = this.m_vecCurDir * m_moveableEntiy.f_fMoveSpeed;

            // Rotation speed grows linearly; after 0.5 s of climbing at 10 per second it is 0.2 +
            // 5 = 5.2.
            this.m_RoateSpeed += this.m_RoateAcceleration * m_timeCheckPoint.GetElapse();
            m_moveableEntiy.f_position = m_moveableEntiy.f_position + vecTemp * fElapse;
        }
    }
}
