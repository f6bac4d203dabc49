/*
 * Keeps a cocoon standing still until a tick registered for 15000 at construction fires; the tick
 * then kills the character at once and, if a soldier name is set, recruits one such soldier at its
 * position on the same side. OnDie unregisters the same tick, so either path clears it.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Scene.BattleScene;
using GameEngine.Tick;

namespace GameLogic.AI
{
    class CSCocoonAI : CSBaseAttackerAI
    {
        private CSCharacter m_character;
        private CSTick m_tick;

        public CSCocoonAI(CSBaseAttacker attacker)
            : base(attacker)
        {
            m_character = attacker as CSCharacter;
            m_tick = CSBattleMgr.f_instance.RegisterTick(OnTick, 15000);
        }

        public override void OnUpdate()
        {
            // Replaces the base update entirely, so the cocoon never moves, targets or attacks.
            m_character.DoStopMove();
            m_character.DoActionState(EActionState.eAS_Stand01, false);
        }

        private void OnTick()
        {
            // The tick is dropped first so it fires only once.
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;
            m_character.f_bIsImmediately = true;
            m_character.Death(Vector3.zero, Vector3.zero);

            if (m_sSoliderName == null)
            {
                return;
            }
            //生成兵
            CSBattleMgr.f_instance.RecruitSoldiers(m_sSoliderName, 1, m_character.f_position, m_character.f_bIsPlayer);
        }

        /// <summary>
        /// A cocoon killed before its timer hatches nothing.
        /// </summary>
        public override void OnDie()
        {
            base.OnDie();
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;
        }
    }
}
