/*
 * Attack rule for a gunner whose skill sends a crosshair from its own chest to a chosen enemy's
 * chest. Normal attacks hurt the current target directly in Attack, which deals no damage while
 * the skill flag is set. With the skill flag set, PlayAction asks
 * CSCheckTarget.FatGunnerCheckTarget for a target in skill range, and the target is reported
 * through SkillCheckTarget. That call spawns the crosshair and registers OnTickMove on the battle
 * manager, which moves it in 35 equal steps. OnDie cancels the tick and returns the crosshair to
 * the pool.
 */
using UnityEngine;
using GameEngine.Tick;
using GameEngine.Pool;
using GameLogic.AI.CheckTarget;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSFatGunnerAttackRule : CSBaseAttackRule
    {
        private Fight.Sufferer.CSBaseSufferer m_sufferSkill;
        private float m_skillRange;
        private CSTick m_tickMove;
        /// <summary>
        /// Steps taken so far. OnTickMove resets it only after the final snap, so a second
        /// SkillCheckTarget during a flight reuses the running tick and only the remaining steps.
        /// </summary>
        private int m_moveTimes;
        private int m_maxMoveTimes;
        private float m_xSpeed;
        private float m_ySpeed;
        private float m_zSpeed;
        private GameObject m_goZhunXin;

        public CSFatGunnerAttackRule(Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {
            m_maxMoveTimes = 35;
            m_moveTimes = 0;
            // The skill range comes from the fight skill config entry named by the model name
            // followed by '1'.
            CSHeroFightSkillCfg skillCfg = CSHeroFightSkillCfg.GetData(character.GetModelName() + '1');
            m_skillRange = skillCfg.f_fSkillRange;
        }

        override protected void Attack()
        {
            if (!m_bIsDoSkill && m_character.f_target != null)
            {
                m_character.f_target.Hurt(m_character, Vector3.zero, Vector3.zero, 0, false, 0, false, " ", " ", 1.0f);
                m_character.AddAttackEffect(null, false);
            }
        }

        public void SkillCheckTarget(Fight.Sufferer.CSBaseSufferer suffer)
        {
            m_sufferSkill = suffer;
            // The sufferer is stored even when it is null or dead, so f_SkillSuffer reflects the
            // latest check; only a live sufferer gets a crosshair.
            if (suffer != null && !suffer.f_bIsDie)
            {
                m_goZhunXin = CSPrefabMgr.CreateGameObject("BombZhunxin");
                m_goZhunXin.transform.position = m_character.f_goChest.transform.position;
                CSCharacter suff = m_sufferSkill as CSCharacter;
                // Per-step velocity is the chest-to-chest distance divided by 35 steps; for
                // example, a 7-unit gap on x gives 0.2 per step.
                m_xSpeed = (suff.f_goChest.transform.position.x - m_goZhunXin.transform.position.x) / m_maxMoveTimes;
                m_ySpeed = (suff.f_goChest.transform.position.y - m_goZhunXin.transform.position.y) / m_maxMoveTimes;
                m_zSpeed = (suff.f_goChest.transform.position.z - m_goZhunXin.transform.position.z) / m_maxMoveTimes;
                // The crosshair is returned to the pool after 1.7 seconds, wherever its movement
                // has reached.
                CSPoolManager.DespawnAfterSeconds(m_goZhunXin, 1.7f);
                if (m_tickMove == null)
                {
                    m_tickMove = CSBattleMgr.f_instance.RegisterTick(OnTickMove, 20);
                }
            }
        }

        void OnTickMove()
        {
            if (m_goZhunXin == null)
            {
                return;
            }
            CSCharacter suff = m_sufferSkill as CSCharacter;
            // After 35 moves the crosshair is placed exactly on the target's chest, then the tick
            // is cancelled and the step counter reset.
            if (m_moveTimes >= m_maxMoveTimes)
            {
                m_goZhunXin.transform.position = suff.f_goChest.transform.position;
                CSBattleMgr.f_instance.UnRegisterTick(m_tickMove);
                m_tickMove = null;                
                m_moveTimes = 0;
                return;
            }
            m_moveTimes++;
            Vector3 temp;
            temp.x = m_goZhunXin.transform.position.x + m_xSpeed;
            temp.y = m_goZhunXin.transform.position.y + m_ySpeed;
            temp.z = m_goZhunXin.transform.position.z + m_zSpeed;
            m_goZhunXin.transform.position = temp;
        }

        override protected void PlayAction()
        {
            if (m_bIsDoSkill)
            {
                if (m_character.f_target != null)
                {
                    if (CSCheckTarget.FatGunnerCheckTarget(m_character, m_skillRange, SkillCheckTarget))
                    {
                        m_character.PlayAnimation(EActionState.eAS_Skill01, true);
                    }
                    else
                    {
                        m_character.PlayAnimation(EActionState.eAS_Attack01, true);
                    }
                }                
            }
            else
            {
                if (m_character.f_target != null)
                {
                    m_character.PlayAnimation(EActionState.eAS_Attack01, true);
                }
            }
            
        }

        public override void OnDie()
        {
            base.OnDie();
            if (m_tickMove != null)
            {

                CSBattleMgr.f_instance.UnRegisterTick(m_tickMove);
                m_tickMove = null;
            }
            if (m_goZhunXin != null)
            {
                // The crosshair is detached from any parent before being returned to the pool.
                m_goZhunXin.transform.parent = null;
                CSPoolManager.Despawn(m_goZhunXin);
                m_goZhunXin = null;
            }
        }

        /// <summary>
        /// 得到技能目标
        /// </summary>
        public Fight.Sufferer.CSBaseSufferer f_SkillSuffer
        {
            get { return m_sufferSkill; }
        }
    }
}
