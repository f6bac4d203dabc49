/*
 * Defines camera states numbered 0 to 4, with eCAS_Drag at 0 as the default.
 */
namespace GameLogic.Scene.BattleScene
{
    public enum ECameraAnimatorState
    {
        eCAS_Drag,
        eCAS_HorizontalShockWave,
        eCAS_FollowSolider,
        eCAS_Default,
        eCAS_Freeze
    }
}
