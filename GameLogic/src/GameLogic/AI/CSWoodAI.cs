/*
 * Attacker AI with empty update and death hooks, so the entity never acts and skips the base
 * class's death handling.
 */
using GameEngine;
using GameEngine.Tick;
using UnityEngine;

namespace GameLogic.AI
{
    class CSWoodAI : CSBaseAttackerAI
    {
        public CSWoodAI(Fight.Attacker.CSBaseAttacker character)
            : base(character)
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
