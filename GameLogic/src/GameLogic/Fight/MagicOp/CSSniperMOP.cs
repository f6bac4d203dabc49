/*
 * Fires the sniper skill's bullet from the owner of a magic effect object. Attackers whose model
 * name contains "胖火枪" aim at their attack rule's skill target, with damage from
 * CSHeroSkillProperty. Damage is multiplied by a configured factor when the target's soldier
 * config lists "大型" defense. The loaded bullet is cleared if that target is gone or dead. Any
 * other attacker loads a bullet with -1 as damage and launches it through the shorter LaunchBullet
 * overload.
 */
using System;
using GameLogic.Fight.Sufferer;
using GameLogic.Config;
using GameLogic.Fight.Magic;
using GameLogic.Fight.Attacker;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.MagicEffect;
using UnityEngine;
using GameLogic.ConcretEntity.Character.AttackRule;
using GameLogic.InitData;

namespace GameLogic.Fight.MagicOp
{
    class CSSniperMOP : CSDoMOP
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

            if (attacker.f_sModelName.Contains("胖火枪"))
            {
                // Stays 1 unless the target qualifies. For example, skill attack 100 with a
                // configured factor of 3 loads 300.
                int Times = 1;

                // A cast that yields null, such as a skill target that is not a CSCharacter, falls
                // through to ClearBullet.
                CSCharacter target_ = (attacker.f_AttackRule as CSFatGunnerAttackRule).f_SkillSuffer as CSCharacter;
                if (target_ != null && (!target_.f_bIsDie) && CSSoldierCfg.GetData(target_.GetModelName()).f_sSpecificDefense == "大型")
                {
                    Times = CSBattleValueCfg.GetData("胖火枪狙击弹打特殊兵种伤害倍数").f_uNum;
                }

                attacker.LoadBullet(1, " ", " ", " ", false, 1f, 1f, CSHeroSkillProperty.GetOneSkillAtk(attacker.f_sModelName, attacker.f_bIsPlayer) * Times, " ");

                if (target_ != null && (!target_.f_bIsDie))
                {
                    attacker.LaunchBullet(-1, target_.f_goChest.transform.position, true, target_, false, 1f);
                }
                else
                {
                    attacker.ClearBullet();
                }
            }
            else
            {
                attacker.LoadBullet(1, " ", " ", " ", false, 1f, 1f, -1, " ");
                attacker.LaunchBullet(-1, 1f);
            }
        }
    }
}
