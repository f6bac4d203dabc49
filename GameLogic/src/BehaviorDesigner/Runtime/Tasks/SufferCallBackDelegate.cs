namespace BehaviorDesigner.Runtime.Tasks
{
    /// <summary>
    /// Called when a fort or wall is hit or dies, for the behaviour tree to react.
    /// </summary>
    public delegate void SufferCallBackDelegate();
}
