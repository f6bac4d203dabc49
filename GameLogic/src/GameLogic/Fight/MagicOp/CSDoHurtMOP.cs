/*
 * Deals one hit from the effect's owner to its current target. The owner is the real character
 * behind an SCR_CharacterReplace child when one exists. Otherwise it is the character on the
 * effect object's grandparent. After AddAttackEffect, an owner with a target first applies its
 * impacts through the target's impact manager when it has one. It then calls Hurt, pushing along
 * the direction from the owner toward the target's nearest point.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using UnityEngine;

namespace GameLogic.Fight.MagicOp
{
    /// <summary>
    /// 造成伤害
    /// </summary>
    internal class CSDoHurtMOP : CSDoMOP
    {
		override public void Do( GameObject MagicEffectObject )
        {
            CSCharacter tmpCharacter = null;
            SCR_CharacterReplace tmpCharacterReplace
            = MagicEffectObject.GetComponentInChildren<SCR_CharacterReplace>();
            if (tmpCharacterReplace != null)
            {
                tmpCharacter = tmpCharacterReplace.f_realityCharacter;
            }
            else
            {
                tmpCharacter = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            }
            tmpCharacter.AddAttackEffect(null);
            if (tmpCharacter.f_target != null)
            {
                if (tmpCharacter.f_target.f_implactManager != null)
                {
                    tmpCharacter.f_target.f_implactManager.DoImpacts(tmpCharacter.f_target, tmpCharacter.f_sImpacts);
                }
                Vector3 beatDir = tmpCharacter.f_target.GetNearestPos(tmpCharacter.f_position) - tmpCharacter.f_position;
                // The fourth argument is 0 here. The sector operations pass the gap between the
                // two bodies in that place instead.
                tmpCharacter.f_target.Hurt( tmpCharacter, beatDir.normalized, Vector3.zero, 0, false, 0, false, " ", " ", 1 );
            }
        }
    }
}
