/*
 * Attacker AI that keeps all base behaviour except DeathImplact, which it overrides with an empty
 * body so no death effect runs for this character.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Scene.BattleScene;
using GameEngine.Pool;

namespace GameLogic.AI
{
    class CSDeathBlockingAI : CSBaseAttackerAI
    {
        private CSCharacter m_character;

        public CSDeathBlockingAI(CSBaseAttacker attacker)
            : base(attacker)
        {
            m_character = attacker as CSCharacter;
        }

        public override void DeathImplact(Vector3 MoveDis)
        {
        }
    }
}
