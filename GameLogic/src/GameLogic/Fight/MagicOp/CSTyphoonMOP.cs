/*
 * Creates the Typhoon prefab, stores it on the caster's CSTyphoonAI and places it at floor height
 * under the caster. The caster's f_AI is expected to be a CSTyphoonAI.
 */
namespace GameLogic.Fight.MagicOp
{
    using GameLogic.AI;
    using GameLogic.Common;
    using GameLogic.ConcretEntity.Character;
    using GameLogic.Scene.BattleScene;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CSTyphoonMOP : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter f_character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            (f_character.f_AI as CSTyphoonAI).f_goTyphoon = CSPrefabMgr.CreateGameObject("Typhoon");
            (f_character.f_AI as CSTyphoonAI).f_goTyphoon.transform.position = CSBattleMgr.f_instance.GetFloorHeight(f_character.f_position);
        }
    }
}
