/*
 * Declares a public void callback delegate; any void method without parameters converts to it.
 */
namespace GameLogic.Fight.PassiveSkillOp
{
    public delegate void PlayPIPCallBack();
}
