// Stands in for Behavior Designer's TaskStatus: what a task's update reports.
namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive,
        Failure,
        Success,
        Running,
    }
}
