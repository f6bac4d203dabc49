/*
 * Extends the base attacker AI by overriding only the target search and keeps a GameObject
 * reference that other code reads and assigns through a property.
 */
using UnityEngine;
using GameEngine;
using GameEngine.Tick;
using GameEngine.Pool;

using GameLogic.Fight.MagicEffect;
namespace GameLogic.AI
{
    /// <summary>
    /// 耍龙骑
    /// </summary>
    class CSTyphoonAI : CSBaseAttackerAI
    {
        /// <summary>
        /// Stays null until assigned through f_goTyphoon, since nothing in this class creates it.
        /// </summary>
        GameObject m_goTyphoon;

        public CSTyphoonAI(Fight.Attacker.CSBaseAttacker character)
            :base(character)
        {
           
            
        }

        protected override void CheckAttackTarget()
        {
            // Targets are looked for only within a maximum range of 4.
            CheckTarget.CSCheckTarget.CheckAttackTargetMaxRange(m_attacker, false, SetTarget, 4f);
        }

        /// <summary>
        /// Reads and writes the field directly with no checks, so assigning null clears it.
        /// </summary>
        public GameObject f_goTyphoon
        {
            get
            {
                return m_goTyphoon;
            }
            set
            {
                m_goTyphoon = value;
            }
        }
    }
}
