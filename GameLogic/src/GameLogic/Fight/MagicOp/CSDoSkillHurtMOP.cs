/*
 * Applies a skill's hit from the character owning a magic effect object to that character's
 * target. It adds an attack effect and applies the skill's configured impacts. It then calls Hurt
 * with damage from CSHeroSkillProperty, aimed from the attacker toward the nearest point of the
 * target. Attackers whose model name contains "骑士" get special target cases, and a
 * player-controlled one also spawns a floating damage number in the demo scene.
 */
using System;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.InitData;
using GameLogic.Fight.MagicEffect;
using UnityEngine;
using GameLogic.AI;
using GameLogic.Config;
namespace GameLogic.Fight.MagicOp
{
    class CSDoSkillHurtMOP : CSDoMOP
    {
        public override void Do(UnityEngine.GameObject MagicEffectObject)
        {
            CSCharacter attacker = null;
            // The attacker is taken from an SCR_CharacterReplace found in the effect's children.
            // Otherwise it comes from the SCR_Character on the effect's grandparent.
            SCR_CharacterReplace csReplace = MagicEffectObject.GetComponentInChildren<SCR_CharacterReplace>();
            if (csReplace != null)
            {
                attacker = csReplace.f_realityCharacter;
            }
            else
            {
                attacker = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            }

            attacker.AddAttackEffect(null,false);

            // For "骑士" attackers, a "木桶" target shows immunization and takes no damage. A "忍者"
            // target with a CSSprintAI that has not dodged yet dodges and stealths instead of
            // being hurt.
            if (attacker.GetModelName().Contains("骑士"))
            {
                CSCharacter target = attacker.f_target as CSCharacter;
                if (target != null && target.GetModelName().Contains("木桶"))
                {
                    (target.f_AI as CSBarrelAI).ShowImmunization();
                    return;
                }
                else if (target != null && target.GetModelName().Contains("忍者"))
                {
                    CSSprintAI sprintAI = target.f_AI as CSSprintAI;
                    if (sprintAI != null && !sprintAI.f_bHaveAvoidedSkillHurt)
                    {
                        sprintAI.DodgeSkillAndStealth();
                        return;
                    }
                }
            }

            if (attacker.f_target != null)
            {
                if (attacker.f_target.f_implactManager != null)
                {
                    attacker.f_target.f_implactManager.DoImpacts(attacker.f_target, attacker.f_sImpacts);
                }

                // A unit vector from the attacker toward the target's nearest point, passed to
                // Hurt as the hit direction.
                Vector3 vPos = attacker.f_target.GetNearestPos(attacker.f_position);
                Vector3 dir = vPos - attacker.f_position;
                dir = dir.normalized;

                float hurt = CSHeroSkillProperty.GetOneSkillAtk(attacker.GetModelName(), attacker.f_bIsPlayer);

                attacker.f_target.Hurt(attacker, dir, Vector3.zero, 0f, true, hurt, false, " ", " ", 1f);

                // Damage numbers appear only in the demo scene, only for hits above 0.1, and only
                // for player-controlled "骑士" attackers.
                if (SCR_Demo2SceneObj.f_instance != null && hurt > 0.1f)
                {
                    if (attacker.GetModelName().Contains("骑士") && attacker.f_bIsPlayer)
                    {
                        // The "0.0" format rounds to one decimal, so 12.36 becomes "12.4".
                        string content = Convert.ToDouble(hurt).ToString("0.0");//保留一位小数
                        CSCharacter cse = attacker.f_target as CSCharacter;
                        if (cse != null)
                            SCR_Demo2SceneObj.f_instance.CreateDamageNum(content, cse.f_goTitle.transform.position);
                    }
                }
            }
        }
    }
}
