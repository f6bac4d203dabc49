/*
 * Applies a bullet's hit to its victims, with one handler class for each damage style.
 * CSBulletHurtFactory turns a style string into a handler, and that handler's OnHurt applies the
 * hit. The base class hurts only the bullet's target. The range class hurts each sufferer that
 * CSCheckTarget hands back. The splash class hurts the target and then the sufferers around it,
 * and the global class kills everything within a fixed distance in both teams. Each handler reads
 * its damage, debuff and impact data from one shared CSBullet, and several of them run the
 * bullet's impacts on sufferers that are still alive after the hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameLogic.Fight.Sufferer;
using GameLogic.AI.CheckTarget;
using GameLogic.ConcretEntity.Character;
using GameLogic.Config;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Attacker;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Framework;
using GameLogic.Fight.MagicEffect;
using GameLogic.InitData;

namespace GameLogic.AI.BulletAI
{
    class CSBaseBulletHurt
    {
        /// <summary>
        /// This is the bullet whose owner, target, position, damage and debuff fields drive every
        /// check in OnHurt. Each subclass also keeps its own m_bullet field, which is set to the
        /// same bullet.
        /// </summary>
        public CSBullet m_bullet;
        public CSBaseBulletHurt(CSBullet bullet)
        {
            m_bullet = bullet;
        }

        /// <summary>
        /// Hurts only m_bullet.target, using the direction from the bullet to the target as the hit
        /// direction. The model-name special cases at the top return early, so a target handled by
        /// them takes no damage, no debuff and no impacts.
        /// </summary>
        public virtual void OnHurt()
        {
            // Barrels are immune to these shots. A ninja dodges the first such hit, and later hits
            // land normally.
            if (m_bullet.owner.GetModelName().Contains("胖火枪")
              || m_bullet.owner.GetModelName().Contains("骷髅") && m_bullet.f_sSkillName == "骷髅1")
            {
                CSCharacter character = m_bullet.target as CSCharacter;
                if (character != null && character.GetModelName().Contains("木桶"))
                {
                    (character.f_AI as CSBarrelAI).ShowImmunization();
                    return;
                }
                
                if (character != null && character.GetModelName().Contains("忍者"))
                {
                    CSSprintAI sprint = character.f_AI as CSSprintAI;
                    // While f_bHaveAvoidedSkillHurt is false, the hit is spent on
                    // DodgeSkillAndStealth, and the Hurt calls below are skipped.
                    if (sprint != null && !sprint.f_bHaveAvoidedSkillHurt)
                    {
                        sprint.DodgeSkillAndStealth();
                        return;
                    }
                }
            }

            // The owner is dereferenced above before this null check, so m_bullet and owner must
            // already be non-null.
            if (m_bullet == null || m_bullet.target == null || m_bullet.target.f_bIsDie)
                return;

            // The direction runs from the bullet to the target and is normalized only where it is
            // passed in. If the bullet sits exactly on the target, the normalized vector is zero.
            Vector3 vecDir = m_bullet.target.f_position - m_bullet.f_position;
            // -1 marks a bullet that carries no damage value, so that hit passes 0 damage and no
            // skill name.
            if (m_bullet.f_fHurtDamage != -1)
            {
                m_bullet.target.Hurt(m_bullet.owner, vecDir.normalized, Vector3.zero, 0.0f, true, m_bullet.f_fHurtDamage, false,
                                       m_bullet.f_sSkillName, m_bullet.f_sDebuff, m_bullet.f_fDebuffTime);
                //胖火枪和雷神特殊情况，显示血量飘字
                if (SCR_Demo2SceneObj.f_instance != null
                 && m_bullet.f_fHurtDamage > 0.1f
                 && (m_bullet.owner.GetModelName().Contains("胖火枪") || m_bullet.owner.GetModelName().Contains("雷神"))
                 && m_bullet.owner.f_bIsPlayer)
                {
                    // The damage is formatted with one decimal place, so 12.34 becomes "12.3". The
                    // 0.1 threshold above keeps a hit such as 0.05 from showing any text.
                    string hurt = Convert.ToDouble(m_bullet.f_fHurtDamage).ToString("0.0");
                    CSCharacter target = m_bullet.target as CSCharacter;
                    if (target != null)
                    {
                        // The number is placed at the target's title object, so only targets that
                        // are CSCharacter get floating text.
                        SCR_Demo2SceneObj.f_instance.CreateDamageNum(hurt, target.f_goTitle.transform.position);
                    }
                }
            }
            else
            {
                m_bullet.target.Hurt(m_bullet.owner, vecDir.normalized, Vector3.zero, 0.0f, false, 0, false, " ",
                                       m_bullet.f_sDebuff, m_bullet.f_fDebuffTime);
            }

            // Impacts are applied only to a target that survived the hit.
            if (m_bullet.target != null && !m_bullet.target.f_bIsDie)
            {
                //扣血过后，带debuff的子弹需要保证只处理持续性效果，不需要重新给debuff加时间
                if (m_bullet.f_sImplacts != null && m_bullet.f_sImplacts.Length > 0)
                {
                    if (m_bullet.target.f_implactManager != null)
                    {
                       m_bullet.target.f_implactManager.DoImpacts(m_bullet.target, m_bullet.f_sImplacts);
                    }
                }
            }
        } 
    }

	/// <summary>
	/// 炮弹全局伤害类型
	/// </summary>
    class CSBulletGlobalHurt : CSBaseBulletHurt
    {
        public CSBullet m_bullet;
        /// <summary>
        /// The base constructor stores the bullet too, so both fields refer to the same CSBullet.
        /// </summary>
        public CSBulletGlobalHurt(CSBullet bullet)
            : base(bullet)
        {
            m_bullet = bullet;
        }

        public override void OnHurt()
        {
            // Hits the enemy team first, then the player's own team, each within radius 7 plus the
            // target's own radius.
            Attack(true);
            Attack(false);
        }

        /// <summary>
        /// bPlayer true selects the enemy team and false selects the player team. The sky, floor
        /// and under member lists are each scanned in turn, followed by the wall, boss and fort. A
        /// member is hit when its distance is at most 7 plus its radius. For example, a member with
        /// radius 1.5 at distance 8 is hit, because 8 &lt;= 8.5.
        /// </summary>
        private void Attack(bool bPlayer)
        {
            Vector3 vecPos = m_bullet.f_position;
            int uHalf = 7;
            CSTeam team = bPlayer ? CSBattleMgr.f_instance.f_enemyTeam : CSBattleMgr.f_instance.f_playerTeam;

            {
                // Members are copied into an array first because Hurt can kill a member and remove
                // it from the live list during the loop.
                CSBaseSufferer[] suffers = new CSBaseSufferer[team.f_lstSkyMembers.Count];
                // An empty list gives a zero-length array, and the loop then does nothing.
                team.f_lstSkyMembers.CopyTo(suffers);
                for(int i=0; i<suffers.Length;i++)
                {
                    CSBaseSufferer suffer = suffers[i];
                    Vector3 vecDrir = suffer.f_position - vecPos;
                    if (vecDrir.magnitude <= uHalf + suffer.f_fRadius)
                    {
                        // These calls pass directDead as true, so anything in range dies outright.
                        suffer.Hurt(m_bullet.owner, Vector3.zero, Vector3.zero, 0, false, 0, true, " ", " ", 1f);
                    }
                }
            }

            {
                CSBaseSufferer[] suffers = new CSBaseSufferer[team.f_lstFloorMembers.Count];

                team.f_lstFloorMembers.CopyTo(suffers);
                for (int i = 0; i < suffers.Length; i++)
                {
                    CSBaseSufferer suffer = suffers[i];
                    Vector3 vecDrir = suffer.f_position - vecPos;
                    if (vecDrir.magnitude <= uHalf + suffer.f_fRadius)
                    {
                       suffer.Hurt(m_bullet.owner, Vector3.zero, Vector3.zero, 0, false, 0, true, " ", " ", 1f);
                    }
                }
            }

            {
                CSBaseSufferer[] suffers = new CSBaseSufferer[team.f_lstUnderMembers.Count];
                team.f_lstUnderMembers.CopyTo(suffers);
                for (int i = 0; i < suffers.Length; i++)
                {
                    CSBaseSufferer suffer = suffers[i];
                    Vector3 vecDrir = suffer.f_position - vecPos;
                    if (vecDrir.magnitude <= uHalf + suffer.f_fRadius)
                    {
                        suffer.Hurt(m_bullet.owner, Vector3.zero, Vector3.zero, 0, false, 0, true, " ", " ", 1f);
                    }
                }
            }

            if (team.f_wall != null)
            {
                // Large bodies are measured from their nearest point rather than their centre.
                Vector3 vecDrir = team.f_wall.GetNearestPos(vecPos) - vecPos;
                if (vecDrir.magnitude <= uHalf + team.f_wall.f_fRadius)
                {
                    team.f_wall.Hurt(m_bullet.owner, Vector3.zero, Vector3.zero, 0, false, 0, true, " ", " ", 1f);
                }
            }

            // The boss and the fort use the same nearest-point test as the wall. Each is
            // null-checked separately, so a team without one of them still has its other members
            // processed.
            if (team.f_Boss != null)
            {
                Vector3 vecDrir = team.f_Boss.GetNearestPos(vecPos) - vecPos;
                if (vecDrir.magnitude <= uHalf + team.f_Boss.f_fRadius)
                {
                    team.f_Boss.Hurt(m_bullet.owner, Vector3.zero, Vector3.zero, 0, false, 0, true, " ", " ", 1f);
                }
            }

            if (team.f_fort != null)
            {
                Vector3 vecDrir = team.f_fort.GetNearestPos(vecPos) - vecPos;
                if (vecDrir.magnitude <= uHalf + team.f_fort.f_fRadius)
                {
                    team.f_fort.Hurt(m_bullet.owner, Vector3.zero, Vector3.zero, 0, false, 0, true, " ", " ", 1f);
                }
            }
        }
    }

	/// <summary>
	/// 炮弹范围伤害类型
	/// </summary>
    class CSBulletRangeHurt : CSBaseBulletHurt
    {
        public CSBullet m_bullet;
        public CSBulletRangeHurt(CSBullet bullet)
            : base(bullet)
        {
            m_bullet = bullet;
        }

        /// <summary>
        /// Selection of targets is left to CSCheckTarget. The bullet is passed in with HurtTarget
        /// as the callback, and damage is applied only inside HurtTarget.
        /// </summary>
        public override void OnHurt()
        {
            if (m_bullet == null)
                return;

			CSCheckTarget.CheckNormalHurtTarget(m_bullet, HurtTarget);
        }

        /// <summary>
        /// The hit direction here runs from the bullet to each sufferer, not to the bullet's
        /// target. A null or dead sufferer is skipped before any effect or damage.
        /// </summary>
        private void HurtTarget(CSBaseSufferer suffer)
        {
            if (m_bullet == null)
                return;
			
			//受击者死了
			if (suffer == null || suffer.f_bIsDie)
			{
				return;
			}

            Vector3 vecDrir = suffer.f_position - m_bullet.f_position;
            CSCharacter suffererCharacter = suffer as CSCharacter;

			// The frost effect is created before damage is applied, so it also shows on a sufferer
			// that this hit kills.
			if (m_bullet.f_sBulletName == "水球")
			{
                // Water balls show the frost effect at a fixed position unless the bullet's target
                // is an enemy and the sufferer is a character, in which case the effect attaches
                // to the model.
                if (m_bullet.target.f_suffererType != "敌人" || suffererCharacter == null)
                {
                    Vector3 pos = suffer.f_position;
                    CSEffectControler.CreateParticleEffect("Hanqi", pos, 2f, 1, false, null, default(Quaternion), false, false, true, true);
                }
                else
				{
					Vector3 pos = suffer.f_position;
                    CSEffectControler.CreateParticleEffect("Hanqi", pos, 2f, 1, true, 
						(suffer as CSCharacter).f_gModel, default(Quaternion), false, false, true, true);
				}
			}

            // Positive damage passes the bullet position as the hit point with the damage flag set
            // to true. Zero or negative damage takes the else branch: it passes 0 damage, a zero
            // hit point and the flag false, but still carries the bullet's debuff.
            if (m_bullet.f_fHurtDamage > 0)
            {
                // For the cannon hero, the debuff lands only if a skill-level check against the
                // sufferer's level passes; otherwise the hit shows "Miss" and carries no debuff.
                if (m_bullet.owner.f_sModelName == "人间大炮")
                {
                    CSCharacter attacker = m_bullet.owner as CSCharacter;
                    if (attacker != null && suffererCharacter != null)
                    {
                        bool isPlayer = attacker.f_bIsPlayer;
                        // For a player attacker, the level is the one stored for its skill in hero
                        // skill data; otherwise it is the unit's own f_uLevel. CheckCanAddDebuff
                        // then weighs that level against the sufferer's f_uLevel.
                        int level = isPlayer ? CSHeroSkillData.GetSkillLevel(attacker.f_sSkillName) : attacker.f_uLevel;
                        bool canAddDebuff = CSHeroSkillMgr.CheckCanAddDebuff(attacker.f_sSkillName, level, suffererCharacter.f_uLevel);

                        if (canAddDebuff)
                        {
                            suffer.Hurt(m_bullet.owner, vecDrir.normalized, m_bullet.f_position, 0, true,
                                    m_bullet.f_fHurtDamage, false, " ", m_bullet.f_sDebuff, m_bullet.f_fDebuffTime);
                        }
                        else
                        {
                            // This is the same damage as the debuff branch, but it passes " " as
                            // the debuff name, so only the debuff is dropped.
                            suffer.Hurt(m_bullet.owner, vecDrir.normalized, m_bullet.f_position, 0, true,
                                     m_bullet.f_fHurtDamage, false, " ", " ", 1f);
                            CSEffectControler.CreateParticleEffect("Miss", Vector3.zero, 3.0f,
                                1, true, suffererCharacter.f_goTitle, default(Quaternion), false, false, false, true);
                        }
                    }
                    else
                    {
                        // When the attacker or the sufferer is not a CSCharacter, no level check
                        // can run, so the debuff is always passed.
                        suffer.Hurt(m_bullet.owner, vecDrir.normalized, m_bullet.f_position, 0, true,
                                    m_bullet.f_fHurtDamage, false, " ", m_bullet.f_sDebuff, m_bullet.f_fDebuffTime);
                    }
                }
                else
                {
                    suffer.Hurt(m_bullet.owner, vecDrir.normalized, m_bullet.f_position, 0, true,
                              m_bullet.f_fHurtDamage, false, " ", m_bullet.f_sDebuff, m_bullet.f_fDebuffTime);
                }
            }
            else
            {
                suffer.Hurt(m_bullet.owner, vecDrir.normalized, Vector3.zero, 0, false, 0, false,
                                " ", m_bullet.f_sDebuff, m_bullet.f_fDebuffTime);
            }
			
			//如果受击者还活着，而且子弹还有属性影响效果
			if (suffer != null && !suffer.f_bIsDie) 
			{
				//受击者开始受子弹效果影响一次
					if (m_bullet.f_sImplacts != null && m_bullet.f_sImplacts.Length > 0)
					{
						if (suffer.f_implactManager != null) 
						{
							suffer.f_implactManager.DoImpacts(suffer, m_bullet.f_sImplacts);
						}
					}
			}
        }
    }

	/// <summary>
	/// 炮弹溅射伤害类型
	/// </summary>
    class CSBulletSputteringHurt : CSBaseBulletHurt
    {
        public CSBullet m_bullet;
        public CSBulletSputteringHurt(CSBullet bullet)
            : base(bullet)
        {
            m_bullet = bullet;
        }

        /// <summary>
        /// The direct target takes the full bullet damage first. The splash around it is a separate
        /// pass, whose damage is computed in HurtTargets.
        /// </summary>
        public override void OnHurt()
        {
            if (m_bullet == null)
                return;

            float uDamage = m_bullet.f_fHurtDamage;

			// The direct hit is skipped when the target is missing or dead, but the splash below
			// still runs. With no target, the splash is centred on the bullet's own position.
			if (m_bullet.target != null && !m_bullet.target.f_bIsDie) 
			{
				Vector3 vecSufferDrir = m_bullet.target.f_position - m_bullet.f_position;

				m_bullet.target.Hurt(m_bullet.owner, vecSufferDrir.normalized, Vector3.zero, 
				                     0, true, uDamage, false,
				                   " ", m_bullet.f_sDebuff, m_bullet.f_fDebuffTime);
			}
			
			//目标周围伤害
			CSCheckTarget.CheckNormalHurtTarget
				(m_bullet.target != null ? m_bullet.target.f_position : m_bullet.f_position, 
                 "地面天空",
                 CSSkillValueCfg.GetData("蛋壳溅射范围").f_fNum, 
                 HurtTargets,
				 !m_bullet.f_bIsPlayer);
        }

        /// <summary>
        /// The splash damage is ATK times both config values. For example, ATK 100 with ratios 0.5
        /// and 0.8 gives 100 × 0.5 × 0.8 = 40.
        /// </summary>
        private void HurtTargets(CSBaseSufferer target)
        {
			// Splash damage is computed from the owner's ATK times two config ratios and ignores
			// the bullet's own damage; with no owner it is 0.
			float dmg = m_bullet.owner != null ? m_bullet.owner.ATK * CSSkillValueCfg.GetData ("蛋壳对空伤害比例").f_fNum * CSSkillValueCfg.GetData ("蛋壳溅射伤害").f_fNum : 0;
			// Unlike the direct hit, this call uses a zero hit direction and the bullet position
			// as the hit point, and it passes no debuff name or time.
			target.Hurt(m_bullet.owner, Vector3.zero, m_bullet.f_position, 0, true, dmg, false);

			//如果受击者还活着，而且子弹还有属性影响效果
			if (target != null && !target.f_bIsDie) 
			{
				//受击者开始受子弹效果影响一次
				if (m_bullet.f_sImplacts != null && m_bullet.f_sImplacts.Length > 0)
				{
					if (target.f_implactManager != null) 
					{
						target.f_implactManager.DoImpacts(target, m_bullet.f_sImplacts);
					}
				}
			}
			
		
        }
    }

	/// <summary>
	/// 炮弹伤害类型工厂
	/// </summary>
    class CSBulletHurtFactory
    {
        /// <summary>
        /// Every call returns a new handler and never returns null. The style string must match a
        /// case exactly, or the base single-target handler is returned.
        /// </summary>
        public static CSBaseBulletHurt CreateBulletHurtStyle(CSBullet bullet, string sStyle)
        {
            CSBaseBulletHurt hurt = null;
            // Any unrecognised style falls back to a single-target hit.
            switch (sStyle)
            {
                case "溅射伤害":
                    hurt = new CSBulletSputteringHurt(bullet);
                    break;
                case "范围伤害":
                    hurt = new CSBulletRangeHurt(bullet);
                    break;
                case "全局伤害":
                    hurt = new CSBulletGlobalHurt(bullet);
                    break;
                default:
                    hurt = new CSBaseBulletHurt(bullet);
                    break;
            }
            return hurt;
        }
    }
}
