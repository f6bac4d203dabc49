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
    /// Keeps the shadow under the unit, whether the shadow is parented or detached.
    /// </summary>
    class CSMorphAI : CSBaseAttackerAI
    {
        CSCharacter m_character;
        public CSMorphAI(CSBaseAttacker attacker): base (attacker)
        {

            m_character = attacker as CSCharacter;
            // Initial shadow offset, 2.5 below the unit.
            m_character.f_transShadow.localPosition = new Vector3(0, -2.5f, 0);
        }

        public override void OnUpdate()
        {
            if (m_character.f_transShadow.parent == null)
            {

                // A detached shadow follows the unit on x and z at a fixed world height of -0.7.
                m_character.f_transShadow.position = new Vector3(m_character.f_position.x, -0.7f, m_character.f_position.z);
            }

                else
                {
                    // A parented shadow keeps its local height but stays centred under the unit.
                    m_character.f_transShadow.localPosition = new Vector3(0, m_character.f_transShadow.localPosition.y, 0);
                }


            

            base.OnUpdate();
        }
    }
}
