/*
 * Tries to apply a debuff from the owner of a magic effect object to its current target. The
 * operation stops early for a dead or missing attacker or target, for a target that is not a
 * CSCharacter, and for excluded model names or the "系统兵种" soldier type. "木桶" and "忍者" targets get
 * their own reactions. Otherwise CSHeroSkillMgr.CheckCanAddDebuff decides, and success calls
 * DoShowLine on the attacker's CSLineAI. Failure shows a "Miss" effect on the target's title.
 */
using System;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.Config;
using GameLogic.Fight.MagicEffect;
using GameLogic.AI;
using GameLogic.InitData;

namespace GameLogic.Fight.MagicOp
{
    class CSSheepMOP : CSDoMOP
    {
        public override void Do(UnityEngine.GameObject MagicEffectObject)
        {
            CSCharacter attacker = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;

            if (attacker == null)
            {
                return;
            }

            if (attacker.f_bIsDie)
            {
                return;
            }

            if (attacker.f_target == null)
            {
                return;
            }

            if (attacker.f_target.f_bIsDie)
            {
                return;
            }

            CSCharacter target = attacker.f_target as CSCharacter;
            if(target == null)
            {
                return;
            }
            SCsoldier soldier = CSSoldierCfg.GetData(target.f_sModelName);
            // A target without soldier config data gets a null type and is only filtered by model
            // name.
            string type = soldier != null ? soldier.f_sSystemSoldierType : null;
            if (target.f_sModelName == "木头" || target.f_sModelName == "羊羊羊" || type == "系统兵种")
            {
                return;
            }

            if (target.GetModelName().Contains("木桶"))
            {
                (target.f_AI as CSBarrelAI).ShowImmunization();
                return;
            }
            else if (target.GetModelName().Contains("忍者"))
            {
                CSSprintAI sprintAI = target.f_AI as CSSprintAI;
                if (sprintAI != null && !sprintAI.f_bHaveAvoidedSkillHurt)
                {
                    // A ninja dodges only once, while f_bHaveAvoidedSkillHurt is still false.
                    // After that it falls through to the debuff check.
                    sprintAI.DodgeSkillAndStealth();
                    return;
                }
            }

            // A player attacker is checked with its skill's level from CSHeroSkillData. Any other
            // attacker uses its own character level. Both are compared against the target's level.
            if (CSHeroSkillMgr.CheckCanAddDebuff((attacker.f_sSkillName), attacker.f_bIsPlayer ? CSHeroSkillData.GetSkillLevel(attacker.f_sSkillName) : attacker.f_uLevel , target.f_uLevel))
            {
                (attacker.f_AI as CSLineAI).DoShowLine();
            }
            else
            {
                CSEffectControler.CreateParticleEffect("Miss", UnityEngine.Vector3.zero, 3f, 1f, true, target.f_goTitle, default(UnityEngine.Quaternion), false, false, false, true);
            }
        }
    }
}
