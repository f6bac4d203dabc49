/*
 * Gives a knight a frenzy buff that depends on team composition, except in the activity type
 * "threeMinutes". Each update counts floor team members whose model name contains a fixed
 * substring. Reaching the configured count multiplies max HP, current HP and attack by configured
 * ratios and attaches a shield effect. Dropping below the count divides them back and removes the
 * effect, and m_IsFrantic keeps the buff from being applied twice.
 */
namespace GameLogic.AI
{
    using ConcretEntity.Character;
    using GameEngine.Pool;
    using Config;
    using Fight.Attacker;
    using GameLogic.Fight.MagicEffect;
    using GameLogic.Fight.Sufferer;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    class CSFranticKnightAI : CSBaseAttackerAI
    {

        /// <summary>
        /// Stays false in the excluded activity, which turns the frenzy check off entirely.
        /// </summary>
        bool m_bNeedCheckFrantic = false;
        bool m_IsFrantic;
        int m_franticNum;
        float m_franticHpRatio;
        float m_franticAtkRatio;
        GameObject m_go;

        public CSFranticKnightAI(CSBaseAttacker attacker)
            : base(attacker)
        {
            if (SCR_ActivityMgr.ms_sActivityType != "threeMinutes")
            {
                m_IsFrantic = false;
                m_franticNum = CSBattleValueCfg.GetData("骑士狂暴条件").f_uNum;
                m_franticHpRatio = CSBattleValueCfg.GetData("骑士狂暴生命值加成系数").f_fNum;
                m_franticAtkRatio = CSBattleValueCfg.GetData("骑士狂暴攻击力加成系数").f_fNum;
                m_bNeedCheckFrantic = true;
            }
        }

        public override void OnUpdate()
        {
            if (m_bNeedCheckFrantic)
            {
                List<CSBaseSufferer> members = this.m_selfCharacter.f_ownTeam.f_lstFloorMembers;
                ushort count = 0;
                for (int i = 0, length = members.Count; i < length; i++)
                {
                    CSCharacter c = members[i] as CSCharacter;
                    if (c != null && c.GetModelName().Contains("骑士"))
                    {
                        count++;
                        // Breaking here leaves count equal to m_franticNum, so the revert check
                        // below cannot fire in the same frame. While the knight is frantic this
                        // test fails and the loop counts every match.
                        if (!m_IsFrantic && count == this.m_franticNum)
                        {
                            this.m_selfCharacter.ChangeMaterial("Mat_Hero25x_0",true);
                            m_go = CSEffectControler.CreateParticleEffect("FangHuDun", Vector3.zero, 0f, 1, true, this.m_selfCharacter.f_goChest, default(Quaternion), true, false, false, false);
                            Animation ani = m_go.GetComponentInChildren<Animation>();
                            ani.Play("PRE_fanghudun_zoom in");
                            m_go.transform.localPosition = Vector3.zero;
                            m_go.transform.localEulerAngles = Vector3.zero;
                            m_IsFrantic = true;

                            // Example: a ratio of 1.5 turns max HP 1000 and current HP 900 into
                            // 1500 and 1350.
                            m_attacker.f_Property.m_fMaxHP *= m_franticHpRatio;
                            m_attacker.f_Property.m_fCurHP *= m_franticHpRatio;
                            m_attacker.ATK *= m_franticAtkRatio;
                            break;
                        }
                    }
                }
                if (m_IsFrantic && count < m_franticNum)
                {
                    m_IsFrantic = false;
                    m_go.transform.parent = null;
                    Animation ani = m_go.GetComponentInChildren<Animation>();
                    if (ani != null)
                    {
                        ani.Play("PRE_fanghudun_zoom out");
                        // The effect goes back to the pool after the zoom-out clip finishes.
                        CSPoolManager.DespawnAfterSeconds(m_go, ani.GetClip("PRE_fanghudun_zoom out").length, null);
                    }
                    m_go = null;
                    this.m_selfCharacter.ChangeMaterial("Mat_Hero25_0",true);

                    // Reverting divides rather than restoring saved values, so damage taken stays
                    // proportional: 1200 of 1500 returns to 800, rounded to two decimals.
                    m_attacker.f_Property.m_fCurHP = (float)Math.Round(m_attacker.f_Property.m_fCurHP / m_franticHpRatio, 2);
                    m_attacker.f_Property.m_fMaxHP = (float)Math.Round(m_attacker.f_Property.m_fMaxHP / m_franticHpRatio, 2);
                    m_attacker.ATK /= m_franticAtkRatio;
                }
            }

            base.OnUpdate();
        }

        public override void OnDie()
        {
            // The frantic state is cleared, but stats are not divided back on death; the effect is
            // detached and returned to the pool at once.
            m_IsFrantic = false;
            base.OnDie();
            if (m_go != null)
            {
                m_go.transform.parent = null;
                CSPoolManager.Despawn(m_go);
                m_go = null;
            }
        }
    }
}
