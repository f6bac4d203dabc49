/*
 * Adds attack stats to the sufferer property: a cooldown in milliseconds, attack power, ranges and
 * an attack-speed scale. The effective cooldown is the base cooldown divided by m_fAttackCDScale.
 * For characters, SetAttackCD also raises the attack animation speed when the attack clip would no
 * longer fit in the shortened cooldown.
 */
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.Config;

namespace GameLogic.Fight.Attacker
{
    internal class CSBaseAttackerProperty : CSBaseSuffererProperty
    {
        protected float m_fAttackAniSpeed;
		/// <summary>
		/// 攻击cd
		/// </summary>
		protected int m_uAttackCD;
        protected float m_fATK;
        protected float m_fAttackRange;
        protected float m_fHurtRange;
        protected float m_fHurtAngle;
        private CSBaseAttacker m_attacker;
        /// <summary>
        /// A value of 1 means no change; values above 1 shorten the effective cooldown.
        /// </summary>
        private float m_fAttackCDScale = 1f;

        public CSBaseAttackerProperty(CSBaseAttacker attacker):base(attacker)
        {
            m_attacker = attacker;
            m_fAttackCDScale = 1f;
        }

        protected override void OnDamageEnd()
        {
        }

        /// <summary>
        /// Only characters are affected; for other attackers the scale is just stored. Example:
        /// base cooldown 1000 and scale 2 give an attackCD of 500. A 0.8 s clip is 800 ms, which
        /// exceeds 500 - 100 = 400, so fScale = 800 / 400 = 2 and the animation speed rises to 2 if
        /// it was lower. The speed is never lowered here.
        /// </summary>
        protected void ReSetAttackAniSpeed(float fAttackSpeedScale = 1f)
        {
            m_fAttackCDScale = fAttackSpeedScale;
            CSCharacter pCharacter = m_attacker as CSCharacter;
            if (pCharacter != null)
            {
                float aniTime = pCharacter.GetClipLength(EActionState.eAS_Attack01);
                int aniMillSeconds = (int)(aniTime * 1000);
                // Leaves 100 ms of the cooldown uncovered by the clip. attackCD must be above 100
                // for the ratio to be positive.
                if (attackCD - 100 < aniMillSeconds)
                {
                    float fScale = (float)aniMillSeconds / (float)(attackCD - 100);

                    if (fScale > m_fAttackAniSpeed)
                    {
                        m_fAttackAniSpeed = fScale;
                    }
                }
            }
        }

        public int attackCD
        {
            // The result is truncated to an int; for example, 1000 / 1.5 gives 666.
            get { return (int)(m_uAttackCD / m_fAttackCDScale); }
            set { m_uAttackCD = value; }
		}

        /// <summary>
        /// Entry point for speed changes: stores the scale and recomputes the animation speed.
        /// </summary>
        public void SetAttackCD(float fScale)
        {
            m_fAttackCDScale = fScale;
            ReSetAttackAniSpeed(m_fAttackCDScale);
        }

        public float ATK
        {
            get 
            {
				// When the attacker's team has studied the tech, a fixed bonus from the battle
				// value table is added on every read. The setter stores only the base value.
				int addAtk = m_attacker.f_ownTeam.f_bIsStudiedTech ? CSBattleValueCfg.GetData("基地升级增加固定攻击值").f_uNum : 0;
                return m_fATK + addAtk; 
            }
            set { m_fATK = value; }
        }

        /// <summary>
        /// 攻击范围
        /// </summary>
        public float attackRange
        {
            get { return m_fAttackRange; }
            set { m_fAttackRange = value; }
        }

        /// <summary>
        /// 受击范围
        /// </summary>
        public float hurtRange
        {
            get { return m_fHurtRange; }
        }
        /// <summary>
        /// 受击夹角
        /// </summary>
        public float hurtAngle
        {
            get { return m_fHurtAngle; }
        }

        public float f_fAttackCDScale 
        {
            get { return m_fAttackCDScale;}
        }
	}
}
