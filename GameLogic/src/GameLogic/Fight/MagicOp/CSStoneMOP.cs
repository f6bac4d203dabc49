/*
 * Loads one named bullet with an "Attack" argument on the owning character. It then launches it by
 * name with no target position, leaving the aim to LaunchBulletByBulletName.
 */
namespace GameLogic.Fight.MagicOp
{
    using GameLogic.ConcretEntity.Character;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CSStoneMOP : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter f_character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            f_character.LoadBullet(1, "人间大炮子弹", "Attack", " ", false, 1f, 1f, -1f, " ");
            f_character.LaunchBulletByBulletName("人间大炮子弹");
        }
    }
}
