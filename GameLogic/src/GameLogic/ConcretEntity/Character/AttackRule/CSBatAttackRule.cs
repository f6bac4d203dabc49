/*
 * Drives a beam attack that grows stronger the longer one target is attacked without a break. The
 * constructor registers the rule with CSUpdateMgr, and OnUpdate then runs every frame. Each frame
 * it raises a stage from 1 toward 3 every 20 seconds of continuous attacking, rebuilds the pooled
 * line renderer when the stage changes, keeps a smoke effect alive only at stage 3, and stretches
 * the line from the attacker's attack point to an aim point on the target. PlayAction reads the
 * same stage counter to scale damage. Losing the attack state or the target resets both stages to
 * 1, and OnDie unregisters the update and returns the pooled objects.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.Fight.MagicEffect;
using GameEngine.Pool;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    /// <summary>
    /// 蝙蝠战士攻击
    /// </summary>
    class CSBatAttackRule : CSBaseAttackRule, IUpdateObserver
    {
        public CSBatAttackRule(Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {
            // This class declares its own m_character field typed CSCharacter, which hides the
            // inherited one, so it has to be assigned here; it is null when the attacker is not a
            // CSCharacter, and the later methods expect it to be set.
            m_character = character as CSCharacter;
            CSUpdateMgr.RegisterUpdate(this);
        }

        /// <summary>
        /// Stage the current line was built for; when it differs from m_uCurStage, OnUpdate
        /// discards the line so that AddLineRenderer can build one for the new stage.
        /// </summary>
        int m_uPreStage = 1;
        //线阶段
        int m_uCurStage = 1;
        /// <summary>
        /// Stage used for damage in PlayAction; it rises together with m_uCurStage and is capped at
        /// 3.
        /// </summary>
        int m_uUpdateStage = 1;
        //阶段变化时间
        float m_fUpStageTime = 20f;
        CSCharacter m_character;
        GameObject m_goYanwuEffect;
        /// <summary>
        /// Time.time at the start of the current stage; 0 means not started, so the next attacking
        /// frame sets it.
        /// </summary>
        float m_fLastTime;

        /// <summary>
        /// 蝙蝠战士update
        /// </summary>
        public void OnUpdate()
        {
            //如果当前未攻击||没目标||目标已死
            if (!m_character.f_bIsAttacking || m_character.f_target == null || m_character.f_target.f_bIsDie)
            {
                // Zero the line's end points and particles, return it to the pool and clear the
                // reference, so a new line is created when attacking resumes.
                if (m_character.f_LineRender != null)
                {
                    m_character.SetLinePosition(Vector3.zero,
                            Vector3.zero,
                            m_character.f_LineRender.GetComponentInChildren<LineRenderer>());
                    m_character.SetParticlePos(m_character.f_LineRender.gameObject, Vector3.zero, Vector3.zero);
                    CSPoolManager.Despawn(m_character.f_LineRender.gameObject);
                    m_character.f_LineRender = null;
                }
                if (m_goYanwuEffect != null)
                {
                    CSPoolManager.Despawn(m_goYanwuEffect);
                    m_goYanwuEffect = null;
                }
                // Resets the timing and both stage counters; m_uPreStage keeps its old value, so
                // on the next attacking frame the stage comparison only sets it back to 1, because
                // no line exists by then.
                m_fLastTime = 0f;
                m_uUpdateStage = 1;
                m_uCurStage = 1;
                return;
            }

            //设置当前阶段
            //时间判定
            if (m_fLastTime == 0)
            {
                m_fLastTime = Time.time;
            }
            // Example: if attacking starts at Time.time 10, stage 2 begins at 30 and stage 3 at
            // 50; after that both counters stay at 3.
            if (Time.time - m_fLastTime >= m_fUpStageTime && m_uUpdateStage < 3)
            {
                m_fLastTime = Time.time;
                m_uUpdateStage++;
                if (m_uCurStage < 3)
                    m_uCurStage++;
            }

            //线判定
            if (m_uCurStage != m_uPreStage)
            {
                // A stage change discards the current line so that the AddLineRenderer call below
                // rebuilds it for the new stage.
                if (m_character.f_LineRender != null)
                {
                    m_character.SetLinePosition(Vector3.zero,
                            Vector3.zero,
                            m_character.f_LineRender.GetComponentInChildren<LineRenderer>());
                    m_character.SetParticlePos(m_character.f_LineRender.gameObject, Vector3.zero, Vector3.zero);
                    CSPoolManager.Despawn(m_character.f_LineRender.gameObject);
                    m_character.f_LineRender = null;
                }
                m_uPreStage = m_uCurStage;
            }

            //粒子特效判断
            if (m_uCurStage == 3)
            {
                // The smoke effect is created once when stage 3 is reached, then moved to the
                // attacker's position on later frames.
                if (m_goYanwuEffect == null)
                {
                    m_goYanwuEffect = CSEffectControler.CreateParticleEffect("Hero35Yanwu", m_character.f_position, -1.0f, 1.0f, false, null, default(Quaternion), true);
                }
                else
                {
                    m_goYanwuEffect.transform.localPosition = m_character.f_position;
                }
            }
            else
            {
                // Below stage 3 the smoke effect is returned to the pool and the reference is
                // cleared.
                CSPoolManager.Despawn(m_goYanwuEffect);
                m_goYanwuEffect = null;
            }

            if (m_character.f_LineRender == null)
            {
                // Built for the current stage; the line stays until the stage changes or the
                // attack stops.
                m_character.f_LineRender = m_character.AddLineRenderer(m_uCurStage).transform;
            }

            if (m_character.f_LineRender != null && m_character.f_target != null)
            {
                Vector3 vec;
                // Aim point: a target character's chest object if it has one; otherwise a point
                // one radius above the target, pulled toward the attacker by 0.8 radius for
                // characters and forts and by 0.2 radius for anything else. Example: a target at
                // the origin with radius 1, no chest, and the attacker at (5,0,0) gives (0,1,0) +
                // (0.8,0,0) = (0.8,1,0).
                if (m_character.f_target is CSCharacter && (m_character.f_target as CSCharacter).f_goChest != null)
                {
                    vec = (m_character.f_target as CSCharacter).f_goChest.transform.position;
                }
                else if (m_character.f_target is CSCharacter || m_character.f_target is Building.Fort.CSFort)
                {
                    vec = m_character.f_target.f_position + Vector3.up * m_character.f_target.f_fRadius +
                        (m_character.f_position - m_character.f_target.f_position).normalized * m_character.f_target.f_fRadius * 0.8f;
                }
                else
                {
                    vec = m_character.f_target.f_position + Vector3.up * m_character.f_target.f_fRadius +
                        (m_character.f_position - m_character.f_target.f_position).normalized * m_character.f_target.f_fRadius * 0.2f;
                }
                // The line and its particles run from the attacker's f_goGongji object to the aim
                // point.
                m_character.SetLinePosition(m_character.f_goGongji.transform.position,
                        vec,
                        m_character.f_LineRender.GetComponentInChildren<LineRenderer>());
                m_character.SetParticlePos(m_character.f_LineRender.gameObject, m_character.f_goGongji.transform.position, vec);
            }
        }

        override protected void PlayAction()
        {
            m_character.PlayAnimation(EActionState.eAS_Attack01, true);
            if (m_character.f_target != null)
            {
                float weakenPercent = 0f;
                // Damage scales with the stage: with ATK 100 the hit value is 75 at stage 1, 100
                // at stage 2 and 200 at stage 3; any other stage value leaves it at 0.
                if (m_uUpdateStage == 1)
                {
                    weakenPercent = m_character.ATK * 0.75f;
                }
                else if (m_uUpdateStage == 2)
                {
                    weakenPercent = m_character.ATK * 1.0f;
                }
                else if (m_uUpdateStage == 3)
                {
                    weakenPercent = m_character.ATK * 2.0f;
                }
                m_character.f_target.Hurt(m_character, Vector3.zero, Vector3.zero, 0, true, weakenPercent, false, " ", " ", 1.0f);
            }
        }

        public override void OnDie()
        {
            // Stops the per-frame update registered in the constructor, then releases the line and
            // the smoke effect the same way the reset in OnUpdate does.
            CSUpdateMgr.UnRegisterUpdate(this);
            if (m_character.f_LineRender != null)
            {
                m_fLastTime = 0f;
                m_uCurStage = 2;
                m_character.SetLinePosition(Vector3.zero,
                        Vector3.zero,
                        m_character.f_LineRender.GetComponentInChildren<LineRenderer>());
                m_character.SetParticlePos(m_character.f_LineRender.gameObject, Vector3.zero, Vector3.zero);
                CSPoolManager.Despawn(m_character.f_LineRender.gameObject);
                m_character.f_LineRender = null;
            }
            if (m_goYanwuEffect != null)
            {
                CSPoolManager.Despawn(m_goYanwuEffect);
                m_goYanwuEffect = null;
            }
        }
    }
}
