using UnityEngine;
using GameEngine.Template;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.ClientConfig;
using GameLogic.ConcretEntity.Camp;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Building;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.ConcretEntity.Building.Boss;
using GameLogic.ConcretEntity.Building.Hall;
using GameLogic.ConcretEntity.Building.HpBar;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Fight.DamageData;
using GameLogic.Linker;
using GameLogic.AI;
using GameLogic.AI.State;
using GameLogic.Effect;
using GameLogic.Scene.BattleScene.Building;
using GameLogic.Scene.BattleScene;
using GameEngine.Control;
using GameLogic.Fight.Skill;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Scene;
using GameLogic.Sound;
using GameEngine.Regedit;
using GameLogic.Scene.BattleScene.Update;
using GameEngine.Tick;
using GameLogic.AI.Attacker;
using GameLogic.AI.Other;
using GameEngine.Navigate.Assist;
using GameEngine.Pool;
using GameLogic.Common;
using GameEngine.Navigate;
using GameEngine.Device;
using GameLogic.AI.CheckTarget;
using GameLogic.Scene.Push;

namespace GameLogic.AI
{
    /// <summary>
    /// Does nothing on update or death, so this unit runs no AI of its own.
    /// </summary>
    class CSPlaneAI : CSBaseAttackerAI
    {
        public CSPlaneAI(CSBaseAttacker attacker)
            : base(attacker)
        {
        }

        /// <summary>
        /// Left empty on purpose, so the base attacker logic never runs.
        /// </summary>
        public override void OnUpdate()
        {
        }

        public override void OnDie()
        {
        }
    }
}
