/*
 * Keeps the battle camera's current behaviour in one shared instance, made the first time it is
 * asked for, and decides whether a new request may replace it. The chosen state is only stored
 * here and read back through f_curAnimatorState.
 */
namespace GameLogic.Scene.BattleScene
{
    /// <summary>
    /// Which camera behaviour the battle camera runs. A forced request always switches; otherwise
    /// a request only replaces a state of no higher rank (Default lowest, Freeze highest).
    /// </summary>
    class CSCameraAnimatorRule
    {
        private static CSCameraAnimatorRule ms_instance;

        private ECameraAnimatorState m_curAnimatorState = ECameraAnimatorState.eCAS_Default;

        public void PlayAniRule(ECameraAnimatorState eState, bool bForce)
        {
            // Equal rank replaces, so a Drag request takes over from a running Drag. FollowSolider
            // (1) cannot replace Drag (2) unless forced, and only a forced request can drop the
            // state to a lower rank, for example back to Default.
            if (bForce || GetRank(eState) >= GetRank(m_curAnimatorState))
            {
                m_curAnimatorState = eState;
            }
        }

        private static int GetRank(ECameraAnimatorState eState)
        {
            switch (eState)
            {
                case ECameraAnimatorState.eCAS_FollowSolider:
                    return 1;
                case ECameraAnimatorState.eCAS_Drag:
                    return 2;
                case ECameraAnimatorState.eCAS_HorizontalShockWave:
                    return 3;
                case ECameraAnimatorState.eCAS_Freeze:
                    return 4;
                // Default and any state not listed here rank 0.
                default:
                    return 0;
            }
        }

        public static CSCameraAnimatorRule instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSCameraAnimatorRule();
                }
                return ms_instance;
            }
        }

        public ECameraAnimatorState f_curAnimatorState
        {
            get { return m_curAnimatorState; }
        }
    }
}
