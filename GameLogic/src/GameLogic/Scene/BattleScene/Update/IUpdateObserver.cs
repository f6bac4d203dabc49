/*
 * Declares a public single-method interface; implementers supply OnUpdate, which takes no
 * arguments and returns nothing.
 */
namespace GameLogic.Scene.BattleScene.Update
{
    public interface IUpdateObserver
    {
        void OnUpdate();
    }
}
