/*
 * Wraps attacking in an open/close posture change. ReadyAttack stops the unit, plays the open clip
 * and registers a tick that sets m_bReadyAttack 100 ms before that clip ends, so the base OnUpdate
 * attacks on its next in-range frame. ReadyMove does the reverse with the close clip, and
 * OnTickMove re-enables movement. Each side unregisters the other's pending tick, so only one
 * transition is in progress at a time.
 */
using GameEngine.Tick;
using GameLogic.ConcretEntity.Character;
using GameLogic.Entity;
using GameLogic.Fight.Attacker;
using GameLogic.Performance;
using GameLogic.Scene.BattleScene;
using UnityEngine;

namespace GameLogic.AI
{
    class CSTranslateAI:CSBaseAttackerAI
    {
        protected CSTick m_tickAttack;
        protected CSTick m_tickMove;
        protected CSCharacter m_character;
        protected bool m_bStand;

        public CSTranslateAI(CSBaseAttacker attacker) : base(attacker)
        {
            m_character = attacker as CSCharacter;
        }

        protected override void ReadyAttack(CSCharacter character)
        {
            // Movement stays off until OnTickMove, so out-of-range frames keep calling ReadyMove
            // in the meantime.
            m_bCanMove = false;
            if (m_tickMove != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickMove);
                m_tickMove = null;
            }
            character.DoStopMove();
            character.DoActionState(EActionState.eAS_open, false);
            float fDelay = character.GetClipLength(EActionState.eAS_open);
            if (m_tickAttack == null)
            {
                // The null guard stops repeated in-range frames from re-registering the tick. For
                // example, a 0.8 s clip gives a delay of 700 ms.
                m_tickAttack = CSBattleMgr.f_instance.RegisterTick(OnTickAttack, (int)(fDelay * 1000 - 100));
            }
        }

        protected override void ReadyMove(CSCharacter character)
        {
            // Readiness is dropped, so that after moving, the unit must go through ReadyAttack
            // again before attacking.
            m_bReadyAttack = false;
            if (m_tickAttack != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickAttack);
                m_tickAttack = null;
            }
            character.DoStopMove();
            character.DoActionState(EActionState.eAS_close, false);
            float fDelay = character.GetClipLength(EActionState.eAS_close);
            if (m_tickMove == null)
            {
                m_tickMove = CSBattleMgr.f_instance.RegisterTick(OnTickMove, (int)(fDelay * 1000 - 100));
              
            }
        }

        protected virtual void OnTickAttack()
        {
            CSBattleMgr.f_instance.UnRegisterTick(m_tickAttack);
            m_tickAttack = null;
            m_bReadyAttack = true;
        }

        protected virtual void OnTickMove()
        {
            m_character.DoResumeMove();
            CSBattleMgr.f_instance.UnRegisterTick(m_tickMove);
            m_tickMove = null;
            m_bCanMove = true;
            // m_bStand is set only here, after the close transition has finished.
            m_bStand = true;
        }
    }
}
