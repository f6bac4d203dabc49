/*
 * Loads one bullet on the character that owns the effect, with blank name arguments, and launches
 * it immediately.
 */
namespace GameLogic.Fight.MagicOp
{
    using GameLogic.ConcretEntity.Character;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CSDoAniBulletHurtOP : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter f_character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            f_character.LoadBullet(1, " ", " ", " ", false, 1f, 1f, -1f, " ");
            f_character.LaunchBullet(-1, 1f);
        }
    }
}
