/*
 * Throws a named bullet at the caster's target; without a target, nothing is loaded or launched.
 * The aim point is normally the target's position. When the target stands within 1 unit of the
 * floor point under the caster, the aim is that floor point moved 1 unit horizontally toward the
 * target instead.
 */
namespace GameLogic.Fight.MagicOp
{
    using GameEngine.Pool;
    using GameLogic.ConcretEntity.Character;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CSEggMOP : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter f_character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            if (f_character.f_target == null)
            {
                return;
            }
            f_character.LoadBullet(1, "臭鸡蛋", " ", " ", false, 1f, 1f, -1f, "热气球2");
            Vector3 vector = f_character.f_target.f_position - f_character.f_position;
            // Flattened so the offset stays on the floor plane.
            vector.y = 0f;
            vector = vector.normalized;
            Vector3 floorHeight = GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.GetFloorHeight(f_character.f_position);
            // Example: a target 0.5 from the floor point gives aim = floor point + unit direction;
            // a target 4 away gives its own position.
            Vector3 targetPos = (Vector3.Distance(floorHeight, f_character.f_target.f_position) < 1f) ? (floorHeight + vector) : f_character.f_target.f_position;
            f_character.LaunchBulletByBulletName("臭鸡蛋", targetPos);
        }
    }
}
