/*
 * Base monster AI. Each update plays the standing animation, lets the monster attack and records
 * its check point. SetParent stores a GameObject for subclasses, and OnDie is an empty hook for
 * them to override.
 */
using GameEngine;
using GameEngine.Pool;
using UnityEngine;
using ConcretEntity = GameLogic.ConcretEntity;

namespace GameLogic.AI.MonsterAI
{
    class CSBaseMonsterAI : CSBaseAI
    {
        protected ConcretEntity.Monster.CSMonster m_Monster;

        protected GameObject m_Parent;

        public CSBaseMonsterAI(ConcretEntity.Monster.CSMonster monster)
        {
            m_Monster = monster;
        }

        public override void OnUpdate()
        {
            m_Monster.PlayAni(ConcretEntity.Character.EActionState.eAS_Stand01, false);

            m_Monster.DoAttack();
            // The check point is recorded after the attack, so the next update measures time from
            // here.
            m_Monster.SetCheckPoint();
        }

        public void SetParent(GameObject parent)
        {
            m_Parent = parent;
        }

        public virtual void OnDie()
        { }
        
    }
}
