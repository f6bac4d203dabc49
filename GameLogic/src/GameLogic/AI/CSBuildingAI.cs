/*
 * Drives a building's attack each update by choosing a target and attacking once the target is
 * within reach. Buildings whose sufferer type is "堡垒" use the house-target check with their
 * f_uState. All other buildings use the general attack-target check. Both checks report through
 * SetTarget into the base class's m_target.
 */
using GameEngine;
using GameEngine.Tick;
using GameEngine.Pool;
using GameLogic;
using GameLogic.ConcretEntity;

namespace GameLogic.AI
{
    class CSBuildingAI : CSBaseAttackerAI
    {
        ConcretEntity.Building.Building.CSBuilding m_buliding;

        public CSBuildingAI(Fight.Attacker.CSBaseAttacker attacker)
            : base(attacker)
        {
            m_buliding = attacker as ConcretEntity.Building.Building.CSBuilding;
        }

        public override void OnUpdate()
        {
            // The branch is chosen by exact string comparison on the sufferer type.
            if (m_buliding.f_suffererType != "堡垒")
            {
                CheckTarget.CSCheckTarget.CheckAttackTarget(m_attacker, SetTarget);
            }
            else
            {
                CheckTarget.CSCheckTarget.CheckHouseTarget(m_attacker, m_buliding.f_uState, SetTarget);
            }

            if (m_target == null)
            {
                return;
            }

            // The extra radius argument is 0 because both radii are added explicitly in the reach
            // test below.
            float distance = m_target.GetBattleDistance(m_attacker.f_position, 0);

            // Reach is attack range plus both radii; e.g. range 5, target radius 1 and own radius
            // 2 attack only when the distance is below 8.
            if (distance < m_attacker.attackRange + m_target.f_fRadius + m_attacker.f_fRadius)
            {
                m_buliding.Attack();
            }
        }
    }
}
