/*
 * Picks a target for a catapult and turns it toward that target. Attack asks CSCheckTarget for a
 * target within a random attack range and passes the result to CheckTarget as a callback. If the
 * target is alive, CheckTarget assigns it to the AI and points the character at it along the
 * ground plane.
 */
using UnityEngine;

using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.Fight.Skill;
using GameLogic.Framework;
using GameLogic.AI.CheckTarget;
using GameLogic.AI;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
	/// <summary>
	/// 投石车攻击规则
	/// </summary>
    class CSCatapultsAttackRule : CSBaseAttackRule
    {
        public CSCatapultsAttackRule(CSBaseAttacker character)
            : base(character)
        {
        }

        protected override void Attack()
        {
			CSCheckTarget.CheckAttackTargetByAttackRandomRange(m_attacker, false, CheckTarget);
        }
		
		protected void CheckTarget(CSBaseSufferer target)
		{
            // The callback can receive no target, or one that died before the callback ran; in
            // either case nothing changes.
            if (target == null || target.f_bIsDie)
            {
                return;
            }

			m_character.f_AI.SetTarget(target);

            Vector3 TargetPos = m_attacker.f_target.f_position;
            // Y is zeroed on both points, so the catapult turns horizontally and never tilts
            // toward a raised target.
            Vector3 dir = new Vector3(TargetPos.x,0,TargetPos.z) - new Vector3(m_attacker.f_position.x,0,m_attacker.f_position.z);
			
			// When both points coincide, the direction is zero and cannot be normalized, so the
			// previous facing is kept.
			if (dir != Vector3.zero)
			{
				m_character.f_vecDir = dir.normalized;
			}
		}
    }
}
