/*
 * Heals allied units with a beam. DoAttack checks the healer and target, draws a line renderer
 * from the healer to the target, and hands off to the base attack. PlayAction then does one of two
 * things. In the normal branch it heals the single target and sets m_uCureLock; a one-second tick
 * started in DoAttack clears that lock. In the skill branch it applies the healer's impacts to the
 * target and schedules OnTickSkill 1500 ms later; OnTickSkill heals every wounded ally near the
 * target, using m_lstTarget filled through the CheckTarget callback.
 */
using GameEngine.Tick;
using GameLogic.AI;
using GameLogic.AI.CheckTarget;
using GameLogic.Config;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    /// <summary>
    /// 治疗攻击
    /// </summary>
    class CSCureAttackRule : CSBaseAttackRule
    {
        private CSCharacter m_character;
        private CSTick m_tick;
        private CSTick m_tickSkill;
        /// <summary>
        /// Targets gathered for the area heal. They are added through CheckTarget, which skips
        /// duplicates, and the list is cleared each time the skill branch of PlayAction runs.
        /// </summary>
        private List<CSBaseSufferer> m_lstTarget = new List<CSBaseSufferer>();
        private LineRenderer m_linerenderer;

        public CSCureAttackRule(CSBaseAttacker character)
            : base(character)
        {
            //初始化攻击者
            m_character = character as CSCharacter;
            // The line renderer comes from the unit's AI, cast to CSCureAI. DoAttack uses it to
            // draw the heal beam.
            m_linerenderer = (m_character.f_AI as CSCureAI).f_LineRenderer;
        }

        /// <summary>
        /// 执行攻击
        /// </summary>
        public override void DoAttack(bool bIsDoStopMove = false)
        {
            // Healing goes on only with a living healer and a living target. The camp check below
            // then returns for a target on the other side, so this rule acts only on allies.
            if (m_character == null || m_character.f_bIsDie || m_character.f_target == null || m_character.f_target.f_bIsDie)
                return; ;
            //是否阵营相同
            if (m_character.f_bIsPlayer != m_character.f_target.f_bIsPlayer)
                return;

            // Starts a one-shot 1000 ms tick that clears m_uCureLock, so a normal heal can land at most
            // once per second.
            if (m_tick == null)
                m_tick = CSBattleMgr.f_instance.RegisterTick(OnTickTime, 1000);

            // A target whose model is hidden is dropped and the beam is hidden, so no beam points
            // at an invisible unit.
            if (m_character.f_target is CSCharacter && !(m_character.f_target as CSCharacter).f_goModel.activeSelf)
            {
                m_character.ResetTarget();
                m_character.SetLineActive(false, m_linerenderer);
                return;
            }

            // The beam runs from the healer's attack point to the target's chest. It is redrawn on
            // every call, so it follows both units as they move.
            m_character.SetLineActive(true, m_linerenderer);
            m_character.SetLinePosition(m_character.f_goAttack.transform.position, (m_character.f_target as CSCharacter).f_goChest.transform.position, m_linerenderer);
            base.DoAttack(bIsDoStopMove);
        }

        private void OnTickTime()
        {
            // Clears the lock, then unregisters this tick and nulls it. The next DoAttack after
            // this fires starts a fresh one-second window.
            m_uCureLock = 0;
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;
        }

        /// <summary>
        /// 特殊武器攻击
        /// </summary>
        protected override void PlayAction()
        {
            if (m_character == null || m_character.f_bIsDie || m_character.f_target == null || m_character.f_target.f_bIsDie)
                return;
            //是否阵营相同
            if (m_character.f_bIsPlayer != m_character.f_target.f_bIsPlayer)
                return;

            // Skill branch: applies the healer's impacts to the current target, shows an AOE
            // effect at the healer, then heals nearby allies after a 1500 ms delay.
            if (m_bIsDoSkill)
            {
                if (m_character.f_target != null)
                {
                    if (m_character.f_target.f_implactManager != null)
                        //施放Buff
                        m_character.f_target.f_implactManager.DoImpacts(m_character.f_target, m_character.f_sImpacts);
                    m_lstTarget.Clear();

                    CSEffectControler.CreateParticleEffect("CureAOEffect", m_character.f_position, 2, 1, false);
                    // If an earlier delayed area heal is still pending, it runs now. That way a
                    // recast does not lose it when the new 1500 ms tick replaces m_tickSkill.
                    if (m_tickSkill != null)
                        OnTickSkill();
                    m_tickSkill = CSBattleMgr.f_instance.RegisterTick(OnTickSkill, 1500);
                }
            }
            else  //普通攻击
            {
                if (m_character.f_target == null)
                    return;
                // The normal heal is skipped while the lock is set or while the target already has
                // an active cure-effect tick. Otherwise the heal sets the lock, and OnTickTime
                // clears it.
                if (m_uCureLock > 0)
                    return;
                if ((m_character.f_target as CSCharacter).f_tickCureEffect != null)
                    return;

                m_character.f_character.PlayAnimation(EActionState.eAS_Attack01, true);//播放动作
                //播放特效
                CSEffectControler.CreateParticleEffect("CuredEffect", m_character.f_target.f_position, 1, 1, false);
                m_uCureLock = 1;
                // Hurt is called with the healer's ATK value and the true flag; the area heal in
                // OnTickSkill calls it the same way.
                m_character.f_target.Hurt(m_character, Vector3.zero, Vector3.zero, 0, true, m_character.ATK);
            }
        }

        /// <summary>
        /// Delayed area heal. It clears its own tick first so a pending run is never repeated. It
        /// then collects units on the "地面" graph within f_fhurtRange of the target's position, for
        /// the healer's side.
        /// </summary>
        private void OnTickSkill()
        {
            if (m_tickSkill != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickSkill);
                m_tickSkill = null;
            }

            if (m_character.f_target == null)
                return;
            //检查范围内的所有敌人
            CSCheckTarget.CheckNormalHurtTarget(m_character.f_target.f_position, "地面", m_character.f_fhurtRange, CheckTarget, m_character.f_bIsPlayer);
            Vector3 attackDir;
            for (int i = 0; i < m_lstTarget.Count; i++)
            {
                // The healer itself is skipped. Any unit already at or above max HP is also
                // skipped, so only wounded allies get the animation, the Hurt call and the effect.
                if (m_lstTarget[i] == m_character)
                    continue;
                attackDir = m_lstTarget[i].GetNearestPos(m_character.f_position) - m_character.f_position;
                if (m_lstTarget[i].f_Property.m_fCurHP >= m_lstTarget[i].f_Property.m_fMaxHP) continue;
                m_character.f_character.PlayAnimation(EActionState.eAS_Attack01, true);//播放动作
                m_lstTarget[i].Hurt(m_character, attackDir.normalized, Vector3.zero, 0, true, m_character.ATK);
                //播放特效
                CSEffectControler.CreateParticleEffect("CuredEffect", m_lstTarget[i].f_position, 1, 1, false);
            }
        }

        /// <summary>
        /// Callback for CheckNormalHurtTarget. Contains keeps each unit in the list once, even when
        /// it is reported again.
        /// </summary>
        private void CheckTarget(GameLogic.Fight.Sufferer.CSBaseSufferer target)
        {
            if (!m_lstTarget.Contains(target))
                m_lstTarget.Add(target);
        }
    }
}
