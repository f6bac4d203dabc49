/*
 * Attacker AI that adds one optional filter to target checking. When f_bSetTargetNull is true at
 * LaterCheckTarget, a chosen target that is not a CSCharacter is dropped. BeforeCheckTarget clears
 * the flag, so it only applies if set after that hook.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using UnityEngine;

namespace GameLogic.AI
{
    class CSBigGunAI : CSBaseAttackerAI
    {
        bool m_bSetTargetNull;

        public CSBigGunAI(CSBaseAttacker character)
            : base(character)
        {
        }

        protected override void BeforeCheckTarget()
        {
            m_bSetTargetNull = false;
        }

        protected override void LaterCheckTarget()
        {
            if (m_target != null && !(m_target is CSCharacter) && m_bSetTargetNull)
            {
                m_target = null;
            }
        }

        public bool f_bSetTargetNull
        {
            get { return m_bSetTargetNull; }
            set { m_bSetTargetNull = value; }
        }

    }
}
