/*
 * Two thread states, running and stopped; eTS_Running is the enum's default value.
 */
namespace GameEngine.Threading
{
    public enum EThreadState
    {
        eTS_Running,
        eTS_Stop,
    }
}
