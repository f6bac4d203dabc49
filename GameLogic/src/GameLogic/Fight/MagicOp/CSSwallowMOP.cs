/*
 * Lets a caster swallow its current target: the target is hidden, removed from its team's floor
 * list and stopped, and the caster's attack rule starts a hurt tick. The caster comes from an
 * SCR_CharacterReplace under the effect when one exists, otherwise from the SCR_Character two
 * levels up. Targets can be rejected by model or soldier type, saved by special AI (barrel
 * immunity, a one-time ninja dodge), or resist through the debuff level check, which shows a Miss
 * effect. If the caster's model is hidden or the target is the one excluded model, the skill
 * cooldown is reset instead.
 */
namespace GameLogic.Fight.MagicOp
{
    using GameLogic.AI;
    using GameLogic.ConcretEntity.Character;
    using GameLogic.ConcretEntity.Character.AttackRule;
    using GameLogic.Config;
    using GameLogic.Fight.MagicEffect;
    using GameLogic.InitData;
    using GameLogic.Scene;
    using GameLogic.Scene.BattleScene;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CSSwallowMOP : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter realityCharacter = null;
            SCR_CharacterReplace componentInChildren = MagicEffectObject.GetComponentInChildren<SCR_CharacterReplace>();
            if (componentInChildren != null)
            {
                // The replacement object stands in for a real character, and that real character
                // is treated as the caster.
                realityCharacter = componentInChildren.f_realityCharacter;
            }
            else
            {
                realityCharacter = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            }
            if (realityCharacter != null)
            {
                // f_target is read here before the later null check; with no target nothing is
                // done.
                if (realityCharacter.f_target == null)
                {
                    return;
                }
                string modelName = realityCharacter.f_target.GetModelName();
                if (realityCharacter.f_goModel.activeSelf && modelName != "木头")
                {
                    CSSoldierCfg data = CSSoldierCfg.GetData(modelName);
                    // No soldier config for the target model ends the cast without a cooldown
                    // reset.
                    if (data == null)
                    {
                        return;
                    }
                    string f_sSystemSoldierType = data.f_sSystemSoldierType;
                    if (((realityCharacter.f_target != null) && ((!realityCharacter.f_target.f_bIsDie && (realityCharacter.f_target is CSCharacter)) && (f_sSystemSoldierType != "系统兵种"))))
                    {
                        CSCharacter target = realityCharacter.f_target as CSCharacter;
                        if (target == null)
                        {
                            return;
                        }
                        if (modelName.Contains("木桶"))
                        {
                            (target.f_AI as CSBarrelAI).ShowImmunization();
                            // Barrel targets only show their immunity; nothing else happens.
                            return;
                        }
                        if (modelName.Contains("忍者"))
                        {
                            CSSprintAI f_AI = target.f_AI as CSSprintAI;
                            // The dodge works once per ninja AI; after f_bHaveAvoidedSkillHurt is
                            // set, the swallow proceeds normally.
                            if ((f_AI != null) && !f_AI.f_bHaveAvoidedSkillHurt)
                            {
                                f_AI.DodgeSkillAndStealth();
                                return;
                            }
                        }
                        // Player casters use their skill level and others use their own f_uLevel,
                        // compared against the target's level.
                        if (CSHeroSkillMgr.CheckCanAddDebuff(realityCharacter.f_sSkillName, realityCharacter.f_bIsPlayer ? CSHeroSkillData.GetSkillLevel(realityCharacter.f_sSkillName) : realityCharacter.f_uLevel, target.f_uLevel))
                        {
                            // Targets with line-based AI would leave their line visuals on screen,
                            // so those are turned off before hiding.
                            if (target.f_AI is CSLineAI)
                            {
                                target.SetLineActive(false, (target.f_AI as CSLineAI).f_LineRenderer);
                            }
                            if (target.f_AI is CSCureAI)
                            {
                                target.SetLineActive(false, (target.f_AI as CSCureAI).f_LineRenderer);
                            }
                            if (target.f_AI is CSLineIIAI)
                            {
                                (target.f_AI as CSLineIIAI).m_LineI.SetActive(false);
                                (target.f_AI as CSLineIIAI).m_LineII.SetActive(false);
                                (target.f_AI as CSLineIIAI).m_LineBD.SetActive(false);
                            }
                            realityCharacter.f_AI.f_SwallowedTarget = realityCharacter.f_target;
                            realityCharacter.StopAI();
                            CSCharacter courageousScarecrow = realityCharacter.f_AI.f_SwallowedTarget as CSCharacter;
                            // HP bars are hidden only outside fields whose id contains
                            // "battleShow".
                            if (!CSSceneMgr.f_sCurFieldId.Contains("battleShow"))
                            {
                                SCR_HpBarMgr.ms_dictHpBar[courageousScarecrow.f_uEntityId].gameObject.SetActive(false);
                            }
                            courageousScarecrow.f_goModel.SetActive(false);
                            courageousScarecrow.StopAI();
                            courageousScarecrow.RemoveInLayer();
                            // Once removed from its team's floor members, the target is no longer
                            // seen by code that reads that list, such as the bomb targeting.
                            courageousScarecrow.f_ownTeam.f_lstFloorMembers.Remove(realityCharacter.f_AI.f_SwallowedTarget);
                            courageousScarecrow.ClearObserver();
                            if (courageousScarecrow._characterMapSign != null)
                            {
                                courageousScarecrow._characterMapSign.SetActive(false);
                            }
                            CSAniAttackReplacementRule f_AttackRule = realityCharacter.f_AttackRule as CSAniAttackReplacementRule;
                            // Registers the hurt tick only if none is active, so another swallow
                            // does not add a second tick.
                            if ((f_AttackRule != null) && (f_AttackRule.f_SwallowedHurtTick == null))
                            {
                                f_AttackRule.f_SwallowedHurtTick = CSBattleMgr.f_instance.RegisterTick(new GameEngine.Tick.TickDelegate(f_AttackRule.OnHurt), 0x3e8);
                            }
                        }
                        else
                        {
                            CSEffectControler.CreateParticleEffect("Miss", Vector3.zero, 3f, 1f, true, target.f_goTitle, new Quaternion(), false, false, false, true);
                        }
                    }
                    // Every path inside this block returns here, so the cooldown reset below runs
                    // only for a hidden caster model or the excluded target model.
                    return;
                }
                CSHeroSkillMgr.ResetSkillCD(realityCharacter.f_sSkillName, realityCharacter);
            }
        }
    }
}
