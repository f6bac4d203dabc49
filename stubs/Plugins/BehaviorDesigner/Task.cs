// Stands in for Behavior Designer's Task: a node of a behaviour tree, woken once and then updated for a status.
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Task
    {
        // Set in the tree: the node drives the player's team rather than the enemy's.
        public bool PlayerTask;

        public virtual void OnAwake()
        {
        }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }
    }
}
