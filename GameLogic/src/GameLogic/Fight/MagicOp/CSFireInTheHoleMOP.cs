/*
 * Throws a named bullet at the position the caster's target had at cast time, with damage taken
 * from the hero skill attack lookup. Nothing happens if the caster is missing, dead or has no
 * target.
 */
namespace GameLogic.Fight.MagicOp
{
    using GameLogic.Common;
    using GameLogic.ConcretEntity.Character;
    using GameLogic.InitData;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CSFireInTheHoleMOP : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter f_character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            if ((f_character != null) && (!f_character.f_bIsDie && (f_character.f_target != null)))
            {
                // Copied now, so the bullet goes to this point even if the target moves
                // afterwards.
                Vector3 f_position = f_character.f_target.f_position;
                float oneSkillAtk = CSHeroSkillProperty.GetOneSkillAtk(f_character.GetModelName(), f_character.f_bIsPlayer);
                f_character.LoadBullet(1, " ", " ", " ", false, 1f, 1f, oneSkillAtk, " ");
                f_character.LaunchBulletByBulletName("手榴弹", f_position);
            }
        }
    }
}
