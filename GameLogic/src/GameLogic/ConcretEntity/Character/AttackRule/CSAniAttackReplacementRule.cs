/*
 * Attack rule for a hero that can swallow an enemy soldier instead of attacking normally. When the
 * skill may fire, Attack hides a mask child, spawns a replacement model through
 * SCR_CharacterReplace and takes the skill clip length; otherwise it plays the normal attack.
 * While a target is swallowed, a tick calls OnHurt, which removes a config ratio of the target's
 * max HP each time until the target would die, then kills it and resumes the hero. OnDie
 * unregisters that tick and returns any swallowed character to play.
 */
using GameEngine.Tick;
using UnityEngine;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.TaskGoal;
using GameLogic.Fight.Attacker;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    internal class CSAniAttackReplacementRule : CSBaseAttackRule
    {
        private string m_sSkillName;
        private CSTick m_SwallowedHurtTick;
        private float m_SwallowedHurtRatio;
        /// <summary>
        /// Optional mask child. It is null when the model has no child with that exact name, and
        /// every use checks for null.
        /// </summary>
        private GameObject m_mianju = null;

        /// <summary>
         /// 大头狗 技能吃人
         /// </summary>
        public CSAniAttackReplacementRule(CSBaseAttacker character):base(character)
        {
            m_sSkillName = m_character.f_sSkillName;
            // The fraction of the swallowed character's max HP removed per OnHurt call, read once
            // from the battle value table.
            m_SwallowedHurtRatio = CSBattleValueCfg.GetData("大头狗消化伤害系数").f_fNum;
            m_mianju = m_character.GetChildren("Hero13_mianju");
        }


        protected override void Attack()
        {
            if (m_character == null || m_character.f_target == null)
            {
                return;
            }
            // A target whose model name has no soldier config row falls straight through to the
            // normal attack.
            CSSoldierCfg SoldierCfg = CSSoldierCfg.GetData(m_character.f_target.GetModelName());
            if (SoldierCfg != null)
            {
                string sSoldierType =  CSSoldierCfg.GetData(m_character.f_target.GetModelName()).f_sSystemSoldierType;
                // All three conditions are needed: the target's sufferer type must be the enemy
                // string, the soldier must not be the system soldier type, and CSHeroSkillMgr must
                // allow the skill. Only then is the normal attack skipped.
                if ((m_character.f_target.f_suffererType == "敌人") && (sSoldierType != "系统兵种") && CSHeroSkillMgr.CheckPlaySkill(m_sSkillName, m_character, m_character.f_target))
                {
                    if (m_mianju != null)
                    {
                        m_mianju.SetActive(false);
                    }
                    GameObject goCharacter1 = CSPrefabMgr.CreateGameObject("Hero13A");
                    SCR_CharacterReplace CharacterReplace = goCharacter1.GetComponent<SCR_CharacterReplace>();
                    if (CharacterReplace == null)
                    {
                        CharacterReplace = goCharacter1.AddComponent<SCR_CharacterReplace>();
                    }
                    CharacterReplace.Init(m_character, "Hero13A", 3);//大头狗吞噬兵模型
                    // On the swallow path, m_fAnilength takes the Skill01 clip length.
                    m_fAnilength = m_character.GetClipLength(EActionState.eAS_Skill01);
                    return;
                }
            }

            m_attacker.DoActionState(EActionState.eAS_Attack01);
        }
        /// <summary>
        /// Left empty; Attack starts whichever animation it needs itself.
        /// </summary>
        protected override void PlayAction()
        {
        }

        public CSTick f_SwallowedHurtTick
        {
            get { return m_SwallowedHurtTick; }
            set { m_SwallowedHurtTick = value; }
        }

        /// <summary>
        /// 每段时间，被吞噬的兵失去生命值
        /// </summary>
        public void OnHurt()
        {
            CSCharacter pFriend = m_character.f_AI.f_SwallowedTarget as CSCharacter;
            // Example: max HP 1000 and ratio 0.1 give 100 per call. At current HP of 100 or less,
            // the character dies instead of taking the damage.
            float fMySelfHurt = pFriend.f_Property.m_fMaxHP * m_SwallowedHurtRatio;
            if (pFriend.f_Property.m_fCurHP <= fMySelfHurt)
            {
                // In a survival task, a swallowed soldier that is not the player's is reported to
                // the task goal as a death.
                if (CSTaskGoalStar.ms_bSurvivalTask && CSTaskGoalStar.f_instance != null)
                {
                    CSCharacter character = m_character.f_AI.f_SwallowedTarget as CSCharacter;
                    if (!character.f_bIsPlayer)
                    {
                        CSTaskGoalStar.f_instance.SoldierDeath(character, character.GetModelName());
                    }
                }
                // The swallowed character is added back to its team's floor member list, marked
                // immediate and killed with no action. The tick is then unregistered and cleared
                // so OnHurt stops firing, and the hero's AI resumes.
                pFriend.f_ownTeam.f_lstFloorMembers.Add(m_character.f_AI.f_SwallowedTarget);
                pFriend.f_bIsImmediately = true;
                pFriend.Death(Vector3.zero, Vector3.zero, false, true, false, null);
                m_character.f_AI.f_SwallowedTarget = null;
                CSBattleMgr.f_instance.UnRegisterTick(f_SwallowedHurtTick);
                f_SwallowedHurtTick = null;
                m_character.ResumeAI();
                return;
                
            }
            pFriend.f_Property.Damage(m_attacker, fMySelfHurt, Vector3.zero, Vector3.zero, false, " ", 1f, " ");

        }

        /// <summary>
        /// If the hero dies mid-swallow, the tick is removed first so OnHurt cannot run on a
        /// released target. The mask is then shown again, and the swallowed character gets back its
        /// model, AI, layer and map sign and rejoins its team's floor members.
        /// </summary>
        public override void OnDie()
        {
            base.OnDie();
            if (f_SwallowedHurtTick != null)
			{
				CSBattleMgr.f_instance.UnRegisterTick(f_SwallowedHurtTick);
				f_SwallowedHurtTick = null;
			}
            if (m_mianju != null)
                m_mianju.SetActive(true);
            if (m_character.f_AI.f_SwallowedTarget != null)
            {
                CSCharacter character = m_character.f_AI.f_SwallowedTarget as CSCharacter;
                character.f_goModel.SetActive(true);
                character.ResumeAI(true);
                character.ReAddToLayer();
                if (character._characterMapSign!=null)
                    character._characterMapSign.SetActive(true);
                character.f_ownTeam.f_lstFloorMembers.Add(m_character.f_AI.f_SwallowedTarget);
            }
        }
    }

}
