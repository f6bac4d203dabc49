using UnityEngine;
using GameEngine.Tick;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene.BattleScene;

namespace GameLogic.AI
{
    /// <summary>
    /// Starts undeployed, with m_bReadyAttack and m_bCanMove false, and uses the translate deploy logic for
    /// both attack and move.
    /// </summary>
    class CSFatGunnerAI : CSTranslateAI
    {
        public CSFatGunnerAI(GameLogic.Fight.Attacker.CSBaseAttacker attacker)
            : base(attacker)
        {
            m_bReadyAttack = false;
            m_bCanMove = false;
            m_bTransAttack = true;
            m_bTransMove = true;
        }
    }
}
