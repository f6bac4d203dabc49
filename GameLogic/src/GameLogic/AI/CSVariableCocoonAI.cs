/*
 * Cocoon AI without a timer: the constructor sets f_bIsImmediately on the character, and
 * DeathImplact recruits one soldier named m_sSoliderName at the attacker's position on the same
 * side.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Scene.BattleScene;

namespace GameLogic.AI
{
    class CSVariableCocoonAI : CSBaseAttackerAI
    {
        private CSCharacter m_character;

        public CSVariableCocoonAI(CSBaseAttacker attacker)
            : base(attacker)
        {
            m_character = attacker as CSCharacter;
            m_character.f_bIsImmediately = true;
        }

        /// <summary>
        /// 死亡执行技能
        /// </summary>
        public override void DeathImplact(Vector3 MoveDis)
        {
            // With no soldier name set, death spawns nothing.
            if (m_sSoliderName == null)
            {
                return;
            }
            CSBattleMgr.f_instance.RecruitSoldiers(m_sSoliderName, 1, m_attacker.f_position, m_attacker.f_bIsPlayer);
        }
    }
}
