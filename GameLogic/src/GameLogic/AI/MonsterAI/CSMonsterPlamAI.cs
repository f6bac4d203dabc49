/*
 * Monster AI that does nothing per update. On death it spawns a pooled "BuddhaPalmBroken" object
 * at the monster's position. After that object's animation length it despawns the object and
 * removes the monster's parent observer through a battle-manager tick.
 */
using GameEngine;
using GameEngine.Tick;
using GameEngine.Pool;
using GameLogic.Scene.BattleScene;

using UnityEngine;
using GameLogic.Common;

namespace GameLogic.AI.MonsterAI
{
    class CSMonsterPlamAI : CSBaseMonsterAI
    {
        GameObject m_goPlamDie;

        CSTick m_tick;

        public CSMonsterPlamAI(ConcretEntity.Monster.CSMonster monster)
            : base(monster)
        {
           
        }

        public override void OnUpdate()
        {
            
        }

        public override void OnDie()
        {
            PlayPlamDie();
        }

        void PlayPlamDie()
        {
            m_goPlamDie = CSPrefabMgr.CreateGameObject("BuddhaPalmBroken");

            m_goPlamDie.transform.position = m_Monster.f_position;

            Animation ani = m_goPlamDie.GetComponent<Animation>();

            // Defaults to 1 second without animation clips; with several clips the loop keeps the
            // last clip's length.
            float dieTime = 1;
            if (ani != null && ani.GetClipCount() > 0)
            {
                foreach (AnimationState animationState in ani)
                {
                    dieTime = animationState.length;
                }
            }

            // If a tick already exists from an earlier death call, the new object is despawned and
            // the observer removed at once instead of scheduling again.
            if (m_tick != null)
            {
                CSPoolManager.Despawn(m_goPlamDie);

                m_Monster.RemoveParentObserver();

                return;
            }

            // Delay in milliseconds; e.g. a 1.5 s clip gives 1500 ms.
            m_tick = CSBattleMgr.f_instance.RegisterTick(OnTick, (int)(dieTime * 1000));
        }

        /// <summary>
        /// Runs once when the clip time has passed: despawns the palm object, detaches the observer
        /// and unregisters its own tick.
        /// </summary>
        void OnTick()
        {
            CSPoolManager.Despawn(m_goPlamDie);

            m_Monster.RemoveParentObserver();

            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
        }
    }
}
