/*
 * Defines two behaviour-tree action tasks that switch a side's fort into or out of its
 * best-refresh state. Each task picks its team once in OnAwake: the player team when PlayerTask is
 * set, otherwise the enemy team. Each update then sets the fort's flag and reports success at
 * once. A team with no fort still gets Success, with no effect.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using GameLogic.Scene.BattleScene;

namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Action : Task
    {
        protected Action()
        {
        }
    }

    //全力造兵
    [TaskIcon("{SkinColor}LogIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=16")]
    [TaskCategory("AI")]
    [TaskDescription("全力出兵.")]
    public class BestRefreshSolider : Action
    {
         CSTeam m_team;

        public override void OnAwake()
        {
            // The team is fixed at awake, so the battle manager instance and its teams must exist
            // by then; OnUpdate dereferences m_team without a null check.
            m_team = (PlayerTask ? CSBattleMgr.f_instance.f_playerTeam : CSBattleMgr.f_instance.f_enemyTeam);
        }

        public override TaskStatus OnUpdate()
        {
            // A missing fort only skips the call; the task still succeeds, so the tree never waits
            // on this node.
            if (m_team.f_fort != null)
            {
                m_team.f_fort.SetBestRefreshState(true);
            }

            return TaskStatus.Success;
        }
    }

    //撤回出兵状态
    [TaskIcon("{SkinColor}LogIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=16")]
    [TaskCategory("AI")]
    [TaskDescription("全力出兵.")]
    public class CancelBestRefreshSolider : Action
    {
        CSTeam m_team;

        public override void OnAwake()
        {
            // Resolved the same way as in BestRefreshSolider, so both tasks on one tree act on the
            // same team's fort.
            m_team = (PlayerTask ? CSBattleMgr.f_instance.f_playerTeam : CSBattleMgr.f_instance.f_enemyTeam);
        }

        public override TaskStatus OnUpdate()
        {
            if (m_team.f_fort != null)
            {
                m_team.f_fort.SetBestRefreshState(false);
            }
            return TaskStatus.Success;
        }
    }
}
