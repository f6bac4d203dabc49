/*
 * Attacker AI with no overrides: it only passes the attacker to CSBaseAttackerAI, so every
 * behaviour comes from the base class.
 */
using UnityEngine;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameEngine.Pool;
using GameLogic.Fight.Sufferer;
using GameLogic.Config;
using GameLogic.Common.Audio;
using GameLogic.Scene.BattleScene;

namespace GameLogic.AI
{
    class CSNormalAI : CSBaseAttackerAI
    {
        public CSNormalAI(CSBaseAttacker character)
            : base(character)
        {

        }
    }
}
