/*
 * Has the owning character's attack rule create its lightning. The character's f_AttackRule is
 * expected to be a CSLineAttackRule.
 */
namespace GameLogic.Fight.MagicOp
{
    using GameLogic.ConcretEntity.Character;
    using GameLogic.ConcretEntity.Character.AttackRule;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CSLightingMOP : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter f_character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            (f_character.f_AttackRule as CSLineAttackRule).CreateLighting();
        }
    }
}
