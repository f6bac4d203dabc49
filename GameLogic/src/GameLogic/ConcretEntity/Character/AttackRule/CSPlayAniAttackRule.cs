/*
 * Five attack rules that differ in how Attack and PlayAction use the unit's clips and bullets. The
 * charge, plain and stun-bullet rules store the Attack01 clip length in m_fAnilength, and the
 * stun-bullet rule also loads a bullet. CSBulletAttackRule loads and launches a bullet at once and
 * plays nothing. CSAniCharacterBulletAttackRule decides in Attack between a skill shot and a
 * normal shot, and its PlayAction plays the matching clip.
 */
using GameLogic.Fight.Sufferer;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    /// <summary>
    /// 播放动作攻击
    /// </summary>
    class CSAniChargeAttackRule : CSBaseAttackRule
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CSAniChargeAttackRule(GameLogic.Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {

        }

        /// <summary>
        /// 特殊武器攻击
        /// </summary>
        protected override void Attack()
        {
            CSCharacter character = m_attacker as CSCharacter;
            // The clip length is stored in the base field m_fAnilength; PlayAction below starts
            // the same Attack01 state.
            m_fAnilength = character.GetClipLength(EActionState.eAS_Attack01);
        }

        /// <summary>
        /// 攻击
        /// </summary>
        protected override void PlayAction()
        {
            m_attacker.DoActionState(EActionState.eAS_Attack01, true);
        }
    }
    /// <summary>
    /// 骁龙 播放动作射击攻击
    /// </summary>
    class CSAniCharacterBulletAttackRule : CSBaseAttackRule
    {
        CSBaseSufferer m_target;//目标
        /// <summary>
        /// Set by Attack when the hero skill check passes; PlayAction reads it to choose the skill
        /// clip.
        /// </summary>
        bool m_bSkill;//打外挂
        /// <summary>
        /// 构造函数
        /// </summary>
        public CSAniCharacterBulletAttackRule(GameLogic.Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {

        }
        /// <summary>
        /// 特殊武器攻击
        /// </summary>
        protected override void PlayAction()
        {
            CSCharacter character = m_attacker as CSCharacter;
            // The skill clip is chosen only when no live character bullet exists and the last
            // Attack picked the skill; every other case plays Attack01.
            if (character.f_CharacterBullet == null || character.f_CharacterBullet.f_bIsDie)
                if (m_bSkill)
                {
                    // Clip length is in milliseconds; it is 0 when m_character is null.
                    m_fSkillAniLength = m_character != null ? m_character.GetClipLength(EActionState.eAS_Skill01) * 1000f : 0;
                    m_attacker.DoActionState(EActionState.eAS_Skill01, false);
                    return;
                }
            m_fSkillAniLength = m_character != null ? m_character.GetClipLength(EActionState.eAS_Attack01) * 1000f : 0;
            m_attacker.DoActionState(EActionState.eAS_Attack01, false);
        }

        protected override void Attack()
        {
            CSCharacter character = m_attacker as CSCharacter;
            //检查一次武器距离
            GameLogic.AI.CheckTarget.CSCheckTarget.CheckAttackTargetByAttackRange(character, false, CheckTarget);
            if (m_target != null && CSHeroSkillMgr.CheckPlaySkill(m_sSkillName, character, m_target, ""))
            {
                m_bSkill = true;
            }
            else
            {
                m_bSkill = false;
            }
            // Normal shot: with no live bullet, ClearBullet runs; a live bullet ends the call.
            // Skill shot: a live bullet also ends the call; otherwise the unit aims at m_target
            // and loads one bullet.
            if (!m_bSkill)
            {
                if (character.f_CharacterBullet == null || character.f_CharacterBullet.f_bIsDie)
                {
                    character.ClearBullet();
                }
                else return;
            }
            else
            {
                if (character.f_CharacterBullet != null && !character.f_CharacterBullet.f_bIsDie)
                {
                    //攻击动作过程中 未结束前
                    return;
                }
                if (m_target != null) m_character.SetAim(m_target);
                m_character.LoadBullet(1, " ", " ", " ", true, 1, 1, -1, " ");
            }
        }

        private void CheckTarget(CSBaseSufferer target)
        {
            m_target = target;
        }
    }
    /// <summary>
    /// 播放动作射击攻击
    /// </summary>
    class CSAniBulletAttackRule : CSBaseAttackRule
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CSAniBulletAttackRule(GameLogic.Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {

        }

        /// <summary>
        /// 特殊武器攻击
        /// </summary>
        protected override void Attack()
        {
            CSCharacter character = m_attacker as CSCharacter;
            // Loads one bullet with "眩晕" as the fourth argument, then stores the Attack01 clip
            // length.
            m_attacker.LoadBullet(1, " ", " ", "眩晕", false, 1, 1, -1, " ");
            m_fAnilength = character.GetClipLength(EActionState.eAS_Attack01);
        }
    }

    /// <summary>
    /// 播放动作攻击
    /// </summary>
    class CSAniAttackRule : CSBaseAttackRule
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CSAniAttackRule(GameLogic.Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {

        }

        /// <summary>
        /// 特殊武器攻击
        /// </summary>
        protected override void Attack()
        {
            CSCharacter character = m_attacker as CSCharacter;
            // Only records the Attack01 clip length; PlayAction is not overridden in this rule.
            m_fAnilength = character.GetClipLength(EActionState.eAS_Attack01);
        }
    }
    /// <summary>
    /// 投石攻击
    /// </summary>
    class CSBulletAttackRule : CSBaseAttackRule
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CSBulletAttackRule(GameLogic.Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {

        }

        /// <summary>
        /// 特殊武器攻击
        /// </summary>
        protected override void Attack()
        {
            // The bullet is loaded and launched in the same call.
            m_attacker.LoadBullet(1, " ", " ", " ", false, 1, 1, -1, " ");
            m_attacker.LaunchBullet(-1, 1);
        }

        /// <summary>
        /// Left empty, so this rule plays no action state.
        /// </summary>
        protected override void PlayAction()
        {
            
        }
    }
}
