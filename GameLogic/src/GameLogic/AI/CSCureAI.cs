/*
 * Drives a healing unit that targets hurt allies. Each update it searches for a new target when
 * the current one is gone, at full HP or on the other side; if no target results, it falls back to
 * the enemy fort and then the enemy boss. One-shot ticks time the deploy and undeploy: ReadyAttack
 * plays the open clip and schedules OnTickAttack, ReadyMove plays the close clip and schedules
 * OnTickMove, and each cancels the other's pending tick. A pooled line object is created in the
 * constructor, hidden whenever the unit retargets, moves or rests, and despawned on death.
 */
using UnityEngine;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Building;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.AI;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Skill;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene.Update;
using GameEngine.Tick;
using GameEngine.Pool;
using GameLogic.Common;
using GameLogic.AI.CheckTarget;

namespace GameLogic.AI
{
    class CSCureAI : CSTranslateAI
    {
         /// <summary>
         /// Set by ReadyMove when it runs without a target and cleared by ReadyAttack, so OnUpdate
         /// starts the undeploy once per targetless stretch instead of every frame.
         /// </summary>
         bool m_bTargetIsNull;
        private GameObject m_Line;
        private LineRenderer m_LineRenderer;
         public CSCureAI(CSBaseAttacker character)
            : base(character)
        {

            m_bIsCure = true;
            m_bReadyAttack = false;
            m_bCanMove = true;

            // m_LineRenderer stays null if no line object comes back, and f_LineRenderer then
            // returns null too.
            m_Line = m_character.AddLineRenderer(1);
            if (m_Line != null)
            {
                m_LineRenderer = m_Line.GetComponentInChildren<LineRenderer>();

            }
            m_character.SetLinePosition(Vector3.zero, Vector3.zero, m_LineRenderer);
        }


        public override void OnUpdate()
        {

            // A full-HP ally is not worth healing, so 100 of 100 HP triggers a new search; the
            // search result arrives through the SetTarget callback.
            if (m_target == null || m_target.f_Property.m_fCurHP >= m_target.f_Property.m_fMaxHP
                 || (m_attacker != null && m_target.f_bIsPlayer != m_attacker.f_bIsPlayer))
            {
                CSCheckTarget.CheckAttackTarget(m_attacker, true, true, SetTarget);
                m_character.SetLineActive(false, m_LineRenderer);
            }

            if (m_target == null)
            {
                // These fallback targets are on the enemy side, so ReadyAttack only makes the unit
                // stand for them.
                m_target = m_attacker.f_enemyTeam.f_fort;
                SetTarget(m_target);

            }
            if (m_target == null)
            {
                m_target = m_attacker.f_enemyTeam.f_Boss;
            }

            if (m_target == null && !m_bTargetIsNull)
            {
                ReadyMove(m_character);

            }

            if (m_target == null && m_bStand)
            {
                m_character.DoActionState(EActionState.eAS_Stand01, false);
            }

            if (m_target != null)
            {
                m_bStand = false;
            }

            base.OnUpdate();
        }


        public override void ResetTarget()
        {

            if (m_attacker == null)
            {
                return;

            }

            m_target = null;
            CSCheckTarget.CheckAttackTarget(m_attacker, true, true, SetTarget);
        }

        protected override void ReadyAttack(CSCharacter character)
        {
            m_bCanMove = false;
            if (m_tickMove != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickMove);
                m_tickMove = null;
            }
            character.DoStopMove();

            // A target on the other side is not healed: the unit just stands, and no attack tick
            // is registered.
            if (m_target.f_bIsPlayer != character.f_bIsPlayer)
            {
                m_character.DoActionState(EActionState.eAS_Stand01, false);
                return;
            }
            m_character.PlayAnimation(EActionState.eAS_open, false);
            float fTime = character.GetClipLength(EActionState.eAS_open);



            if (m_tickAttack == null)
            {
                // The tick fires once the open clip ends, e.g. a 0.8 s clip gives 800 ms, and it
                // is only registered if none is pending.
                m_tickAttack = CSBattleMgr.f_instance.RegisterTick(OnTickAttack, (int)(fTime * 1000));
            }

            if (m_target != null)
            {
                m_bTargetIsNull = false;
            }
        }



        protected override void ReadyMove(CSCharacter character)
        {
            m_bReadyAttack = false;
            if (m_tickAttack != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickAttack);
                m_tickAttack = null;
            }

            m_character.SetLineActive(false, m_LineRenderer);
            character.DoStopMove();
            m_character.PlayAnimation(EActionState.eAS_close, false);
            float fTime = character.GetClipLength(EActionState.eAS_close);

            if (m_tickMove == null)
            {
                // Movement resumes 100 ms before the close clip ends, e.g. a 0.5 s clip gives 400
                // ms.
                m_tickMove = CSBattleMgr.f_instance.RegisterTick(OnTickMove, (int)(fTime * 1000) - 100);
            }

            if (m_target == null)
            {
                m_bTargetIsNull = true;
            }
        }

        /// <summary>
        /// One-shot: the tick unregisters itself, sets m_fAddRange to 3 (OnTickMove puts it back to
        /// 0) and marks the unit ready.
        /// </summary>
        protected override void OnTickAttack()
        {
            m_fAddRange = 3;
            CSBattleMgr.f_instance.UnRegisterTick(m_tickAttack);
            m_tickAttack = null;
            m_character.PlayAnimation(EActionState.eAS_Attack01, true);
            m_bReadyAttack = true;
        }


        protected override void OnTickMove()
        {
            m_fAddRange = 0;
            m_character.DoResumeMove();
            CSBattleMgr.f_instance.UnRegisterTick(m_tickMove);
            m_tickMove = null;
            m_bCanMove = true;
            // m_bStand lets OnUpdate play the stand clip while there is no target; it is cleared
            // as soon as a target exists.
            m_bStand = true;
        }

        public override void OnRest()
        {
            m_character.SetLineActive(false, m_LineRenderer);
        }

        public override void OnDie()
        {
            if (m_Line != null)
            {
                CSPoolManager.Despawn(m_Line);
            }
        }

        public LineRenderer f_LineRenderer
        {
            get { return m_LineRenderer; }
        }
    }
}
