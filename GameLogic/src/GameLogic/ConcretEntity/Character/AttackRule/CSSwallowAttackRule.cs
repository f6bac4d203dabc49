/*
 * Inherits everything from CSBaseAttackRule except PlayAction, which picks the animation state.
 * The m_bIsDoSkill flag is inherited and is only read here.
 */
using UnityEngine;
using GameLogic.AI;
using GameLogic.Fight.Attacker;
using GameLogic.AI.CheckTarget;
using GameLogic.Scene;
using GameLogic.InitData;    
using GameEngine.Tick;  
using GameLogic.Config;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Sufferer;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    /// <summary>
    /// Switches between the skill and normal attack animation according to m_bIsDoSkill.
    /// </summary>
    class CSSwallowAttackRule : CSBaseAttackRule
    {
        public CSSwallowAttackRule(CSBaseAttacker character) : base(character)
        { }

        protected override void PlayAction()
        {
            if (m_bIsDoSkill)
            {
                m_attacker.DoActionState(EActionState.eAS_Skill01, false);
                // Returning here keeps the Attack01 call from replacing the skill animation that
                // was just started.
                return;
            }
            m_attacker.DoActionState(EActionState.eAS_Attack01,false);
        }
    }
}
