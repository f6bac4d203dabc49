// Stands in for UnityEngine.Time: frame clock, advanced by UnityHost.Step.
namespace UnityEngine
{
    public static class Time
    {
        static float ms_fTime;
        static float ms_fDeltaTime;
        static float ms_fRealtime;
        static int ms_iFrameCount;
        internal static float m_fFixedTime;
        internal static bool m_bInFixedStep;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        // scaled game time of this frame
        public static float time { get { return m_bInFixedStep ? m_fFixedTime : ms_fTime; } }
        public static float deltaTime { get { return m_bInFixedStep ? fixedDeltaTime : ms_fDeltaTime; } }
        public static float fixedTime { get { return m_fFixedTime; } }
        // unscaled time, advanced by the host's frames (not the wall clock) so runs are repeatable
        public static float realtimeSinceStartup { get { return ms_fRealtime; } }
        public static int frameCount { get { return ms_iFrameCount; } }

        internal static void BeginFrame(float dt)
        {
            ms_iFrameCount++;
            ms_fDeltaTime = dt * timeScale;
            ms_fTime += ms_fDeltaTime;
            ms_fRealtime += dt;
        }

        // a new start in the same process: realtimeSinceStartup goes on (as in Unity, it never goes back;
        // the game's statics keep stamps of it)
        internal static void Reset()
        {
            ms_fTime = ms_fDeltaTime = m_fFixedTime = 0f;
            ms_iFrameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            m_bInFixedStep = false;
        }
    }
}
