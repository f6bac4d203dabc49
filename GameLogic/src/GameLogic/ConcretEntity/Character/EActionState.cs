/*
 * Lists the action states that the PlayAni calls of characters, forts, walls and monsters take.
 */
namespace GameLogic.ConcretEntity.Character
{
    /// <summary>
    /// The values are implicit and follow declaration order, from eAS_Attack01 = 0 to eAS_Start =
    /// 35, so inserting or reordering a member renumbers every later one; eAs_Celebrate is spelled
    /// with a lowercase s.
    /// </summary>
    public enum EActionState
    {
        eAS_Attack01,
        eAS_Attack02,
        eAS_Dead01,
        eAS_Die01,
        eAS_Die02,
        eAS_Die03,
        eAS_Run01,
        eAS_Stand01,
        eAS_Stand02,
        eAS_Stand03,
        eAS_Suffer01,
        eAS_Born,
        eAS_Push,
        eAS_PushOver,
        eAS_close,
        eAS_open,
        eAS_Take,
        eAS_Rush,
        eAS_Birth,
        eAS_Dig,
        eAS_Down,
        eAS_Up,
        eAS_UnderGround,
        eAS_RefreshArms01,
        eAS_RefreshArms02,
        eAS_Skill01,
        eAS_Skill02,
        eAS_Skill03,
        eAs_Celebrate,
        eAS_Jump,
        eAS_Change01,
        eAS_Change02,
        eAS_Out,
        eAS_Back,
        eAS_Over,
        eAS_Start
    }
}
