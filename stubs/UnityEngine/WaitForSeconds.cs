// Stands in for UnityEngine.WaitForSeconds: a coroutine yield that resumes after scaled seconds.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_fSeconds;

        public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
    }
}
