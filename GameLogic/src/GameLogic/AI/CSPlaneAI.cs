/*
 * Gives this character an AI that does nothing: OnUpdate and OnDie are empty and do not call the
 * base class, so none of the base per-frame or death logic runs for it.
 */
using UnityEngine;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Building;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.AI;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Skill;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene.Update;
using GameEngine.Tick;
using GameEngine.Pool;
using GameLogic.Common;
using GameLogic.AI.CheckTarget;

namespace GameLogic.AI
{
    class CSPlaneAI : CSBaseAttackerAI
    {
        public CSPlaneAI(CSBaseAttacker attacker)
            : base(attacker)
        {
        }

        public override void OnUpdate()
        {
        }

        public override void OnDie()
        {
        }
    }
}
