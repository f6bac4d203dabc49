/*
 * Keeps this character's shadow under it. The constructor drops the shadow 2.5 units below its
 * parent, and each update re-places it before the base AI runs.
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
    class CSMorphAI : CSBaseAttackerAI
    {
        CSCharacter m_character;
        public CSMorphAI(CSBaseAttacker attacker): base (attacker)
        {

            m_character = attacker as CSCharacter;
            m_character.f_transShadow.localPosition = new Vector3(0, -2.5f, 0);
        }

        public override void OnUpdate()
        {
            // A detached shadow follows the character in world space at a fixed height of -0.7. An
            // attached one keeps its local height but is re-centred on x and z.
            if (m_character.f_transShadow.parent == null)
            {

                m_character.f_transShadow.position = new Vector3(m_character.f_position.x, -0.7f, m_character.f_position.z);
            }

                else
                {
                    m_character.f_transShadow.localPosition = new Vector3(0, m_character.f_transShadow.localPosition.y, 0);
                }


            

            base.OnUpdate();
        }
    }
}
