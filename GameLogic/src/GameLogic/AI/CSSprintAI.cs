/*
 * Each frame, OnUpdate checks whether a dash may start, runs the base attacker update, then ends
 * the dash once the base logic has set m_bAttacking, so the speed change brackets the base update.
 * m_bSkill is the shared dash flag: CheckSkill refuses while it is set, and DoSpeedDown clears it.
 * The stealth dodge runs through the public DodgeSkillAndStealth and the f_bHaveAvoidedSkillHurt
 * flag. Two battle ticks undo it: one for recovery and one for the cooldown. OnDie unregisters
 * both ticks and returns the dash effect to the pool.
 */
namespace GameLogic.AI
{
    using System.Collections.Generic;
    using UnityEngine;
    using GameEngine.Tick;
    using GameLogic.ConcretEntity.Character;
    using GameLogic.Config;
    using GameLogic.Fight.MagicEffect;
    using GameLogic.AI.CheckTarget;
    using Fight.Attacker;
    using GameEngine.Pool;
    using GameLogic.Scene;
    using GameLogic.Fight.Sufferer;
    using GameLogic.Scene.BattleScene;

    /// <summary>
    /// Ninja: dashes faster when a target is in skill range, deals a bonus hit when the dash ends
    /// in an attack, and can vanish for one second to dodge a skill, then wait a cooldown before
    /// dodging again.
    /// </summary>
    class CSSprintAI : CSBaseAttackerAI
    {

        private CSCharacter m_character;
        private CSHeroFightSkillCfg skillCfg;
        private float m_fSpeed = 1f;
        private GameObject m_goChongji;
        private bool m_bSkill;

        /// <summary>
        /// Delay handed to RegisterTick for the dodge cooldown, in the same units as the 1000 used
        /// for the one-second recovery.
        /// </summary>
        private int m_AvoidSkillHurtCD;
        /// <summary>
        /// True from a dodge until ResetAvoidedSkillHurt runs when the cooldown tick fires.
        /// </summary>
        private bool m_bHaveAvoidedSkillHurt;
        private CSTick m_tickRecovery;
        private CSTick m_tickResetAvoidedSkillHurtCD;

        public CSSprintAI(CSBaseAttacker character)
            : base(character)
        {
            m_bHaveAvoidedSkillHurt = false;
            m_AvoidSkillHurtCD = CSBattleValueCfg.GetData("忍者闪避技能伤害CD").f_uNum;

            m_character = character as CSCharacter;
            skillCfg = CSHeroFightSkillCfg.GetData(m_character.f_sSkillName);
            // Move speed multiplier while dashing. DoSpeedDown restores the scale to 1.
            this.m_fSpeed = CSSkillValueCfg.GetData("忍者冲刺速度倍数").f_fNum;
            // The dash effect is created once, attached to the Tail child at a fixed offset and
            // angle, and hidden. After that it is only toggled by DoSpeedUp and DoSpeedDown until
            // OnDie despawns it.
            m_goChongji = CSEffectControler.CreateParticleEffect("PRE_Hero29_chongji", Vector3.zero, 1, 2, false, null, default(Quaternion), true, false, true, false);
            GameObject tail = m_character.GetChildren("Tail");
            m_goChongji.transform.parent = tail.transform;
            m_goChongji.transform.localPosition = new Vector3(0, 0.27f, 0);
            m_goChongji.transform.localEulerAngles = new Vector3(0, -95, 0);
            m_goChongji.transform.localScale = Vector3.one;
            m_goChongji.SetActive(false);
        }

        public override void OnUpdate()
        {

            if (CheckSkill())
            {
                DoSpeedUp();
            }

            base.OnUpdate();

            // Dash ends on the first attacking frame, which is when the bonus hit lands.
            if (m_bAttacking && m_bSkill)
            {
                DoSpeedDown();
            }
        }

        /// <summary>
        /// Guards are checked cheapest first, and the skill manager check comes last. Any failed
        /// guard leaves speed untouched for this frame.
        /// </summary>
        private bool CheckSkill()
        {
            if (m_bSkill)
            {
                return false;
            }

            if (m_character == null)
            {
                return false;
            }

            if (m_character.f_bIsAttacking)
            {
                return false;
            }

            if (m_target == null)
            {
                return false;
            }

            var dis = (m_character.f_position - m_target.f_position).magnitude;
            // The comparison is strict and ignores radii. With a range of 5, a distance of 4.9
            // starts the dash and a distance of 5 does not.
            if (dis >= skillCfg.f_fSkillRange)
            {
                return false;
            }

            if (!CSHeroSkillMgr.CheckPlaySkill(m_character.f_sSkillName, m_character, m_target, ""))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Setting m_bSkill makes CheckSkill return false until DoSpeedDown runs, so the dash is
        /// not restarted every frame.
        /// </summary>
        private void DoSpeedUp()
        {
            m_goChongji.SetActive(true);
            m_character.SetMoveSpeedScale(m_fSpeed);
            m_bSkill = true;
        }

        private void DoSpeedDown()
        {
            m_goChongji.SetActive(false);
            m_character.SetMoveSpeedScale(1);
            m_bSkill = false;

            // If the target is gone or dead, the dash still ends but deals no bonus damage.
            if (m_target != null && !m_target.f_bIsDie)
            {
                // Bonus damage is attack times the skill hurt scale; e.g. 100 ATK at scale 1.5
                // deals 150.
                float atkScale = skillCfg.f_fSkillHuetScale;
                m_target.Hurt(m_attacker, Vector3.zero, Vector3.zero, 0f, true, m_character.ATK * atkScale, false, m_character.f_sSkillName, " ", 1f);
                // Target can be cleared by the hurt call when it dies, so the effect would have no
                // position.
                if (m_target == null)
                {
                    return;
                }
                CSEffectControler.CreateParticleEffect("CJbaodian", m_target.f_position + Vector3.up * 0.5f, 1, 1.5f, false, null, default(Quaternion), false, false, true, true);
            }
        }

        /// <summary>
        /// Both ticks are cleared so that DoRecovery and ResetAvoidedSkillHurt cannot run on a dead
        /// unit.
        /// </summary>
        public override void OnDie()
        {
            base.OnDie();
            if (m_tickRecovery != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickRecovery);
                m_tickRecovery = null;
            }
            if (m_tickResetAvoidedSkillHurtCD != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickResetAvoidedSkillHurtCD);
                m_tickResetAvoidedSkillHurtCD = null;
            }

            m_goChongji.SetActive(false);
            m_bSkill = false;
            // The effect is detached from the Tail before despawning, so the pooled object is not
            // left as a child of the dead character.
            m_goChongji.transform.parent = null;
            CSPoolManager.Despawn(m_goChongji);
        }

        public bool f_bHaveAvoidedSkillHurt
        {
            get { return m_bHaveAvoidedSkillHurt; }
            private set { m_bHaveAvoidedSkillHurt = value; }
        }

        private void DoRecovery()
        {
            if (!CSSceneMgr.f_sCurFieldId.Contains("battleShow"))
            {
                SCR_HpBarMgr.ms_dictHpBar[m_character.f_uEntityId].gameObject.SetActive(true);
            }
            m_character.f_gModel.SetActive(true);
            // Undoes the RemoveInLayer call made in DodgeSkillAndStealth.
            m_character.ReAddToLayer();
            if (m_character._characterMapSign != null)
            {
                m_character._characterMapSign.SetActive(true);
            }
            // Rejoins the floor list so team counts, such as the knight check, include it again.
            m_character.f_ownTeam.f_lstFloorMembers.Add(m_character);


            // The recovery tick is one-shot: it unregisters itself so DoRecovery runs once per
            // dodge.
            if (m_tickRecovery != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickRecovery);
                m_tickRecovery = null;
            }
        }

        /// <summary>
        /// Hides the HP bar, model, layer entry and map sign, and DoRecovery shows each of them
        /// again one second later. The HP bar is skipped on battleShow fields.
        /// </summary>
        public void DodgeSkillAndStealth()
        {
            if (!CSSceneMgr.f_sCurFieldId.Contains("battleShow"))
            {
                SCR_HpBarMgr.ms_dictHpBar[m_character.f_uEntityId].gameObject.SetActive(false);
            }
            m_character.f_gModel.SetActive(false);
            m_character.RemoveInLayer();
            // Leaves the floor list and observers while hidden so it isn't counted or targeted.
            m_character.f_ownTeam.f_lstFloorMembers.Remove(m_character);
            m_character.ClearObserver();
            if (m_character._characterMapSign != null)
            {
                m_character._characterMapSign.SetActive(false);
            }

            // Dodge cooldown starts now; the flag is cleared when it fires.
            RegisterResetAvoidedSkillHurtTick();
            f_bHaveAvoidedSkillHurt = true;

            // Reappears after one second; a second dodge in that time does not extend it.
            if (m_tickRecovery == null)
            {
                m_tickRecovery = CSBattleMgr.f_instance.RegisterTick(DoRecovery, 1000);
            }
        }

        /// <summary>
        /// Only one cooldown tick exists at a time. If one is still pending, a dodge does not
        /// restart it, so the cooldown counts from the first dodge.
        /// </summary>
        private void RegisterResetAvoidedSkillHurtTick()
        {
            if (m_tickResetAvoidedSkillHurtCD == null)
            {
                m_tickResetAvoidedSkillHurtCD = CSBattleMgr.f_instance.RegisterTick(ResetAvoidedSkillHurt, m_AvoidSkillHurtCD);
            }
        }

        /// <summary>
        /// Runs once when the cooldown tick fires. It clears the flag and unregisters its own tick,
        /// so the next dodge can register a fresh cooldown.
        /// </summary>
        private void ResetAvoidedSkillHurt()
        {
            f_bHaveAvoidedSkillHurt = false;

            if (m_tickResetAvoidedSkillHurtCD != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickResetAvoidedSkillHurtCD);
                m_tickResetAvoidedSkillHurtCD = null;
            }
        }

    }
}
