/*
 * Splits the attack by target type. Against sky-type soldiers it loads bullets carrying a fixed
 * damage scaled from ATK and plays Attack01; otherwise it plays Skill01.
 */
using UnityEngine;
using UnityEngine;
using GameLogic.AI.CheckTarget;
using GameLogic.AI;
using GameLogic.Fight.Attacker;
using GameLogic.Scene;
using GameLogic.Config;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSSnipeAttackRule : CSBaseAttackRule
    {
        private float m_fSkyDamageScal = 0.25f; //对天空兵普通攻击的伤害系数
        public CSSnipeAttackRule(CSBaseAttacker character)
            : base(character)
        {
            // The 0.25 default is overwritten from skill config at construction.
            m_fSkyDamageScal = CSSkillValueCfg.GetData("蛋壳对空伤害比例").f_fNum;
        }

        protected override void PlayAction()
        {
            if (null != m_attacker.f_target && m_attacker.f_target.f_sSoliderType == "天空")
            {
                // For example, ATK 200 with a ratio of 0.25 gives a fixed damage of 50.
                float fixDamage = m_character.ATK * m_fSkyDamageScal;
                m_character.LoadBullet(4, " ", " ", " ", false, 1f, 1f, fixDamage, " ");
                m_attacker.DoActionState(EActionState.eAS_Attack01, false);
            }
            else
            {
                m_attacker.DoActionState(EActionState.eAS_Skill01, false);
            }
        }

    }
}
