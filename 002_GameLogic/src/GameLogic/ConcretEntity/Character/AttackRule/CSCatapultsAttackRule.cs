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
			// Picks a random target in range and turns the unit toward it.
			CSCheckTarget.CheckAttackTargetByAttackRandomRange(bf, false, CheckTarget);
        }
		
		protected void CheckTarget(CSBaseSufferer target)
		{
            if (target == null || target.f_bIsDie)
            {
                return;
            }

			bg.f_AI.SetTarget(target);

            Vector3 TargetPos = bf.f_target.f_position;
            // Direction is flattened to the ground plane; a zero vector keeps the previous facing
            // so the unit does not normalize to zero.
            Vector3 dir = new Vector3(TargetPos.x,0,TargetPos.z) - new Vector3(bf.f_position.x,0,bf.f_position.z);
			
			if (dir != Vector3.zero)
			{
				bg.f_vecDir = dir.normalized;
			}
		}
    }
}
