/*
 * Gunner AI that backs away from a target that gets too close before attacking normally. Each
 * update yields to knock-back movement, does nothing while stunned and stands idle with no target;
 * otherwise it runs Hide, and the base attack update runs only while not hiding. Hiding starts
 * when the target is within a quarter of the configured attack range.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Scene.BattleScene;
using GameLogic.Movement;
using GameLogic.Fight.Sufferer;
using GameLogic.InitData;
using GameEngine.TimeMgr;

namespace GameLogic.AI
{
    class CSGunnersAI : CSBaseAttackerAI
    {
        private float m_fCoolTime = 10;

        private CSCharacter m_character;

        private float m_fHideTime;
        private bool m_bIsHide;
        private CSTimeCheckPoint m_timeCheckPoint;

        public CSGunnersAI(CSBaseAttacker attacker)
            : base(attacker)
        {
            m_character = attacker as CSCharacter;
            m_timeCheckPoint = new CSTimeCheckPoint();
        }

        public override void OnUpdate()
        {
            if (m_bSuffererMove)
            {
                SuffererMove();
                return;
            }
            else if (!m_bSuffererMove && m_bVertigo)
            {
                return;
            }

            if (m_target == null)
            {
                m_character.DoStopMove();
                m_character.DoActionState(EActionState.eAS_Stand01, false);

                return;
            }

            Hide();
            // Reset after Hide so the next GetElapse measures the time between consecutive updates
            // that have a target.
            m_timeCheckPoint.SetCheckPoint();
            if (m_bIsHide)
            {
                return;
            }
            else
            {
                base.OnUpdate();
            }
        }

        /// <summary>
        /// 一直移动到相对目标位置（不是当距离不足100%时）
        /// </summary>
        void Hide()
        {
            // A new hide can start only once the countdown is back at exactly 0.
            if (m_fHideTime == 0)
            {
                Vector3 nDis = m_character.f_position - m_target.f_position;
                //有效攻击范围
                if (nDis.magnitude <= CSHeroProperyData.GetData("胖火枪", m_character.f_bIsPlayer).f_fAttackRange / 4)
                {
                    m_bIsHide = true;
                    m_fHideTime = m_fCoolTime;
                }
            }

            // Overshoot below 0 is clamped so the check above fires on the next call.
            if (m_fHideTime < 0)
            {
                m_fHideTime = 0;
            }
            if (m_fHideTime > 0)
            {
                m_fHideTime -= m_timeCheckPoint.GetElapse();
            }

            if (m_bIsHide)
            {
                m_character.DoActionState(EActionState.eAS_Run01, false);

                // A point one unit further along the line from the target through the gunner.
                Vector3 tempVec3 = (m_character.f_position - m_target.f_position).normalized + m_character.f_position;
                m_character.DoMoveByPos(tempVec3);

                // 10 / 4 * 3 = 7.5: hiding ends after 2.5 of the 10 have elapsed, and the rest
                // must run out before the next hide.
                if (m_fHideTime < m_fCoolTime / 4 * 3)
                {
                    m_bIsHide = false;
                }
            }
        }
    }
}
