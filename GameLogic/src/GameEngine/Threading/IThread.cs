namespace GameEngine.Threading
{
    /// <summary>
    /// What a message queue needs of the worker that drains it: its type, and a way to wake it.
    /// </summary>
    public interface IThread
    {
        EThreadType f_ThreadType { get; }

        void InvokeBlockedThread();
    }
}
