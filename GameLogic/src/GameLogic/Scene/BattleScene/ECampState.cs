/*
 * Defines camp states numbered 0 to 5 in order, with ecs_UnLock as the default value.
 */
namespace GameLogic.Scene.BattleScene
{
    enum ECampState
    {
        ecs_UnLock,
        ecs_Lock,
        ecs_Locking,
        ecs_CanUnLock,
        ecs_NeedLevel,
        ecs_NeedMp
    }
}
