/*
 * Replaces the attack action with the Stand01 state, so this rule plays no attack animation and
 * spawns nothing.
 */
using UnityEngine;
using GameLogic.AI;
using GameLogic.Fight.Attacker;
using GameLogic.AI.CheckTarget;
using GameLogic.Scene;    
using GameLogic.Fight.Sufferer;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSSheepAttackRule : CSBaseAttackRule
    {
        public CSSheepAttackRule(CSBaseAttacker character): base(character)
        { }

        protected override void PlayAction()
        {
            m_attacker.DoActionState(EActionState.eAS_Stand01, true);
        }
    }
}
