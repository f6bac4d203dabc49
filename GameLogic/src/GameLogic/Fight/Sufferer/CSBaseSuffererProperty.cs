/*
 * Base HP state for any entity that can be hit. Damage is the central path. It exits early for
 * game over, dead targets, forts on the "battleShow" field and fortress buildings protected by a
 * wall. Otherwise it subtracts the block value, applies field-specific immunity rules, and then
 * either kills the target and updates task counters, or applies debuffs, knockback, camera shake
 * and shields. Every call that gets past the early exits clamps HP to the maximum and calls the
 * subclass's OnDamageEnd to refresh the display, then records battle statistics.
 */
using System;
using System.Linq;
using UnityEngine;

using GameLogic.Entity;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.TaskGoal;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.Fight.MagicEffect;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Common.Audio;
using GameLogic.ConcretEntity.Building.Fort;

namespace GameLogic.Fight.Sufferer
{
	/// <summary>
	/// 受击者属性（基类）
	/// </summary>
    abstract class CSBaseSuffererProperty : CSBaseEntityProperty
    {
        /// <summary>
        /// 最大HP
        /// </summary>
        public float m_fMaxHP;
        /// <summary>
        /// 当前HP
        /// </summary>
        public float m_fCurHP;
        /// <summary>
        /// 当前阻挡数
        /// </summary>
        protected float m_fAvdio; 
        /// <summary>
        /// battler
        /// </summary>
        private CSBaseSufferer m_battler;

        /// <summary>
        /// Because this is a field, a battler with no soldier or building config entry keeps the
        /// audio name from its previous hit.
        /// </summary>
        private string sAudioName;

        protected abstract void OnDamageEnd();

        public CSBaseSuffererProperty(CSBaseSufferer battler)
            : base(battler)
        {
            m_battler = battler;
        }

		/// <summary>
		/// 受击者扣血
		/// </summary>
		/// <param name="attacker">攻击者</param>
		/// <param name="sDebuff">对自己的debuff</param>
		/// <param name="sSkillName">受击者所受的技能</param>
        public void Damage(CSBaseAttacker attacker, float fDmg, Vector3 vecDir, Vector3 vecPos, bool directDead,string sDebuff=" ",float fDebuffTime=1,string sSkillName=" ")
        {
            // After game over, no sound plays and HP is left untouched.
            if (CSBattleMgr.f_instance.f_bGameOver)
		    {
			    return;
		    }
            // A character with model name "木头" is a woodcutting target, and its damage follows the
            // woodcutting flags below.
            bool bSufferIsWood = (m_battler is ConcretEntity.Character.CSCharacter && (m_battler as ConcretEntity.Character.CSCharacter).f_sModelName == "木头");
		    ConcretEntity.Character.CSCharacter character = attacker as ConcretEntity.Character.CSCharacter;
		
			// Soldier config is checked first, and building config is the fallback.
			if(Config.CSSoldierCfg.GetData(m_battler.GetModelName())!=null)
			{
				sAudioName = Config.CSSoldierCfg.GetData(m_battler.GetModelName ()).f_sufferAudio;
			}
			else if(Config.CSBuildingCfg.GetData(m_battler.GetModelName ())!=null)
			{
				sAudioName = Config.CSBuildingCfg.GetData(m_battler.GetModelName ()).f_sSufferAudio;
			}
			// Empty, single-space and null names all mean "no sound".
			if(sAudioName != "" && sAudioName != " " && sAudioName != null)CSAudioMgr.PlaySound(sAudioName);
			
			// The hit sound plays even for an already dead battler, because this check comes after
			// it.
			if (m_battler.f_bIsDie)
			{
				return;
			}
			
			if(m_battler is ConcretEntity.Building.Fort.CSFort 
				&& Scene.CSSceneMgr.f_sCurFieldId == "battleShow")
			{
				return;
			}

            // A building of type "堡垒" takes no damage while HaveWall reports a wall, so the wall
            // has to fall first.
            if (m_battler.f_suffererType == "堡垒" && m_battler is ConcretEntity.Building.Building.CSBuilding)
            {
                ConcretEntity.Building.Building.CSBuilding building = m_battler as ConcretEntity.Building.Building.CSBuilding;
                if (building.HaveWall())
                {
                    return;
                }
            }
		
		    ConcretEntity.Character.CSCharacter character2 = m_battler as ConcretEntity.Character.CSCharacter;
		
		    // Block (m_fAvdio) only reduces non-negative damage and never pushes it below zero.
		    // For example, 50 damage against 20 block leaves 30, and 10 damage leaves 0. Negative
		    // damage passes through unchanged and raises HP; the clamp further down caps the
		    // result at the maximum.
		    if (fDmg >= 0)
	        {
			    fDmg -= m_fAvdio;
                if (fDmg < 0)
			    {
				    fDmg = 0;
			    }
		    }

			string sCurFieldName = CSSceneMgr.f_sCurFieldId;

           // The branches are tested in order, and the first match decides. Enemy forts on
           // "FightGoldHill" fields always take the full damage.
           if (!m_battler.f_bIsPlayer && m_battler is CSFort && CSSceneMgr.f_sCurFieldId.Contains("FightGoldHill"))
            {
                // 金山战
                m_fCurHP -= fDmg;
            }
           else if (sCurFieldName.Contains("FightThreeHeadsDragon") && !m_battler.f_bIsPlayer && (m_battler is CSFort || m_battler is ConcretEntity.Building.Wall.CSWall)
               || (bSufferIsWood && !CSWoodcutting.ms_bCanHurtWood && !CSWoodcutting.ms_bCanAddDamage))
            {
                // HP is unchanged for enemy forts and walls on "FightThreeHeadsDragon" fields.
                // Because && binds tighter than ||, it is also unchanged for a wood target on any
                // field when neither woodcutting flag allows damage.
                m_fCurHP -= 0;
            }
           else if(sCurFieldName.Contains("pvp")||sCurFieldName.Contains("Snatch"))
           {
               // On "pvp" and "Snatch" fields forts are immune, and everything else takes the
               // damage.
               if (m_battler is CSFort)
               {
                   m_fCurHP -= 0;
               }
               else
               {
               m_fCurHP -= fDmg;
               }
           }
           else
           {
           m_fCurHP -= fDmg;
           }
			
		    // directDead kills the battler whatever HP remains.
		    if (m_fCurHP <= 0 || directDead)
	        {
			    m_fCurHP = 0;
				
				// Task counting needs both a task instance and a known attacker. A kill of the
				// super man's own target by the super man counts through RetKillCount; any other
				// kill counts by attacker and victim model names.
				if (CSTaskGoalStar.f_instance != null && attacker != null)
				{	
					CSBaseAttacker superman = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan;
			
					if(superman != null && m_battler == superman.f_target && attacker == superman)
					{
						CSTaskGoalStar.f_instance.RetKillCount();
					}
					else
					{
						CSTaskGoalStar.f_instance.RetKillSoldierCount(attacker.f_sModelName, m_battler.GetModelName());
					}
					// In survival tasks, deaths of non-player battlers are reported as well.
					if ( CSTaskGoalStar.ms_bSurvivalTask && m_battler.f_bIsPlayer == false )
					{
						CSTaskGoalStar.f_instance.SoldierDeath(character2, m_battler.GetModelName());
					}
				}
			
			    m_battler.Death(vecDir, vecPos, true, true,false, attacker);
			    // If the dead battler was the super man's target, the super man's state is reset
			    // through SetSuperManState.
			    CSBaseSufferer superManTarget = CSBattleMgr.f_instance.f_playerTeam.f_SuperManTarget;
			    if (superManTarget != null && superManTarget == m_battler)
			    {
			    	SuperMan.CSSuperMan.ms_Instance.SetSuperManState();
			    }
	        }
	        else 
	        {
                // The surviving-target path applies the debuff first, then knockback, camera shake
                // and the shield check.
                AddDebuff(sDebuff,fDebuffTime);
                int uAttackerForce, uSuffererWeight;
                // Knockback applies only when a character attacker hits a character target whose
                // force exceeds its weight.
                if (CanHurtMove(character, sSkillName, out uAttackerForce, out uSuffererWeight))
                {
                    m_battler.SetMove(character, uAttackerForce, uSuffererWeight);
                }

                if (CanShakeCamera(character, sSkillName, out uAttackerForce, out uSuffererWeight))
                {
                    // Shake strength is force minus 1, because CanShakeCamera fixes the weight at
                    // 1. A force of 5 shakes with strength 4.
                    CSDll2Unity.ShakeCamera(m_battler.f_position, uAttackerForce - uSuffererWeight);
                }
                if (character != null && character2 != null)
                {
                    string strTemp = Config.CSSoldierCfg.GetData(character.f_sModelName).f_sSpecificAttack;
                    string strSufferTemp = Config.CSSoldierCfg.GetData(character2.f_sModelName).f_sSpecificDefense;
                    // A "白色" attacker hitting an "空军" defender gives the defender a shield.
                    if (strTemp == "白色" && strSufferTemp == "空军")
                    {
                        character2.AddShield();
                    }
                }
		
	        }
		
			// This caps HP after negative damage has raised it, and it runs on both the death and
			// survival paths.
			m_fCurHP = Mathf.Min(m_fCurHP, m_fMaxHP);

			// The subclass refresh runs once for every call that passed the early exits, deaths
			// included.
			OnDamageEnd();
            if (attacker != null&&character2!=null)
            {
                // The logged and counted damage is the value after block, not the raw input.
                Gm.SCR_GMTools.SetBattleEvent(attacker.f_sModelName, character2.f_sModelName, fDmg, m_fCurHP);
                if (attacker.f_bIsPlayer)
                {
                    GetDamageValue(attacker.f_sModelName, fDmg, Scene.BattleScene.Statistics.CSDamageStatistics.ms_CheckBeginStatistic);
                }
            }
            if (attacker != null && m_battler is CSFort)
            {
                // When a fort reaches 0 HP, the colliders on every player arms button are
                // disabled, so they stop receiving input.
                if (m_fCurHP == 0)
                {
                    for (int i = 0; i < SCR_ArmsBtnMgr.InstancePlayer.f_lstArmsBtn.Count; i++)
                    {
                        SCR_ArmsBtnMgr.InstancePlayer.f_lstArmsBtn[i]._goSelfChild.GetComponent<BoxCollider>().enabled = false;
                    }
                }
                Gm.SCR_GMTools.SetBattleEvent(attacker.f_sModelName, (m_battler as CSFort).f_sModelName, fDmg, m_fCurHP);
                if (attacker.f_bIsPlayer)
                {
                    GetDamageValue(attacker.f_sModelName, fDmg, Scene.BattleScene.Statistics.CSDamageStatistics.ms_CheckBeginStatistic);
                }
            }
            if (attacker != null && m_battler is ConcretEntity.Building.Wall.CSWall)
            {
                (m_battler as ConcretEntity.Building.Wall.CSWall).f_sModelName = "网屏障";
                Gm.SCR_GMTools.SetBattleEvent(attacker.f_sModelName, (m_battler as ConcretEntity.Building.Wall.CSWall).f_sModelName, fDmg, m_fCurHP);
                if (attacker.f_bIsPlayer)
                {
                    GetDamageValue(attacker.f_sModelName, fDmg, Scene.BattleScene.Statistics.CSDamageStatistics.ms_CheckBeginStatistic);
                }
            }

			if(bSufferIsWood)
			{
				// Wood targets also report each hit to the enemy team's woodcutting object.
				CSBattleMgr.f_instance.f_enemyTeam.f_woodcutting.SetWoodBlood(fDmg, m_fCurHP < 0);
			}
        }

        //玩法统计
        void GetDamageValue(string HeroName, float fDmg, bool IsPlayer = false)
        {
            // Statistics are counted only while collection is active, and "基地" is never credited.
            // Non-player soldiers are credited to the soldier named in their
            // f_sPropertyFollowSolider entry.
            if (Scene.BattleScene.Statistics.CSDamageStatistics.ms_CheckBeginStatistic && HeroName != "基地")
            {
                if (!Config.CSSoldierCfg.GetData(HeroName).f_bIsPlayer)
                {
                    HeroName = Config.CSSoldierCfg.GetData(HeroName).f_sPropertyFollowSolider;
                }
                // The name list keeps first-seen order without duplicates.
                if (!Scene.BattleScene.Statistics.CSDamageStatistics.ms_HeroNameList.Contains(HeroName))
                {
                    Scene.BattleScene.Statistics.CSDamageStatistics.ms_HeroNameList.Add(HeroName);
                }
                if (!Scene.BattleScene.Statistics.CSDamageStatistics.ms_dicHeroDamage.ContainsKey(HeroName))
                {
                    // Damage is summed per name: hits of 30 and then 45 store 75.
                    Scene.BattleScene.Statistics.CSDamageStatistics.ms_dicHeroDamage.Add(HeroName, fDmg);
                }
                else
                {
                    float fValue = fDmg + Scene.BattleScene.Statistics.CSDamageStatistics.ms_dicHeroDamage[HeroName];
                    Scene.BattleScene.Statistics.CSDamageStatistics.ms_dicHeroDamage[HeroName] = fValue;
                }

            }
        }

        /// <summary>
        /// The new maximum also fully heals the target, and the display refreshes immediately.
        /// </summary>
        public void ChangeMaxHp(float fMaxHp)
        {
            m_fMaxHP = fMaxHp;
            m_fCurHP = m_fMaxHP;

            OnDamageEnd();
        }



        private bool CanAddShield(ConcretEntity.Character.CSCharacter attacker, ConcretEntity.Character.CSCharacter sufferer)
		{
            // Returns true only when both sides are characters, the attacker's type is "后排", and
            // the sufferer's config f_sBackAttackParticle is not "否".
            if (attacker==null || sufferer == null)
	            return false;
            if (attacker.f_sType != "后排")
                return false;

            if (Config.CSSoldierCfg.GetData(sufferer.f_sModelName).f_sBackAttackParticle == "否")
                return false;
			
			return true;     
		}

        //可否影响位移
        private bool CanHurtMove(ConcretEntity.Character.CSCharacter attacker, string sSkillName, out int uAttackerForce, out int uSuffererWeight)
        {
            // Both outputs are zeroed first, so callers read 0 whenever the method returns false
            // early.
            uAttackerForce = 0;
            uSuffererWeight = 0;
                
            if (attacker == null)
                return false;
            if (!(m_battler is ConcretEntity.Character.CSCharacter))
                return false;

            // A single space is the "no skill" value used by Damage's default. In that case the
            // attacker's base soldier force is used; otherwise the named skill's force.
            uAttackerForce = sSkillName == " " ? Config.CSSoldierCfg.GetData(attacker.f_sModelName).f_uForce : 
                                                 Config.CSHeroFightSkillCfg.GetData(sSkillName).f_uSkillForce;

            if (uAttackerForce == 0)
                return false;

            uSuffererWeight = Config.CSSoldierCfg.GetData(m_battler.GetModelName()).f_uWeight;

            // The move happens only if force beats weight. For example, force 8 against weight 5
            // passes, and SetMove receives both values.
            if (uAttackerForce - uSuffererWeight <= 0)
                return false;
            
            return true;
        }

        //可否摇晃镜头
        private bool CanShakeCamera(ConcretEntity.Character.CSCharacter attacker, string sSkillName, out int uAttackerForce, out int uSuffererWeight)
        {
            uAttackerForce = 0;
            uSuffererWeight = 0;

            if (attacker == null)
                return false;
            // Characters are handled by knockback instead, so only non-character targets shake the
            // camera.
            if (m_battler is ConcretEntity.Character.CSCharacter)
                return false;

            uAttackerForce = sSkillName == " " ? Config.CSSoldierCfg.GetData(attacker.f_sModelName).f_uForce :
                                                 Config.CSHeroFightSkillCfg.GetData(sSkillName).f_uSkillForce;

            if (uAttackerForce == 0)
                return false;

            uSuffererWeight = 1;

            if (uAttackerForce - uSuffererWeight <= 0)
                return false;

            return true;
        }

        public void AddDebuff(string sDebuff=" ", float fDebuff=2)
        {
            // Only stuns are handled: the debuff applies when the string contains "眩晕" and the
            // target is a living character. Damage passes a default duration of 1, while this
            // method's own default is 2.
            if (m_battler == null || m_battler.f_bIsDie)
            {
                return;
            }
            if (m_battler is ConcretEntity.Character.CSCharacter)
            {
                ConcretEntity.Character.CSCharacter character = m_battler as ConcretEntity.Character.CSCharacter;

                if (sDebuff.Contains("眩晕"))
                {
                    // Enemy characters with model name "英雄" ignore stuns.
                    if (character.f_sModelName == "英雄" && !character.f_bIsPlayer)
                    {
                        return;
                    }
                    ConcretEntity.Character.CSCharacter superMan = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan as ConcretEntity.Character.CSCharacter;
                    // If the stunned character is the living super man, it is also flagged as
                    // debuffed and switched to its debuff state before the AI stun starts.
                    if (superMan != null && !SuperMan.CSSuperMan.ms_Instance.f_bIsDie && superMan == character)
                    {
                        SuperMan.CSSuperMan.ms_Instance.f_bIsDebuff = true;
                        SuperMan.CSSuperMan.ms_Instance.ChangeSuperState(true);
                    }
                    character.f_AI.SetVertigo(fDebuff);
                }
            }

        }
    }
}
