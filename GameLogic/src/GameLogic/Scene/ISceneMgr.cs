/*
 * Declares a public interface with one OnPreLoadLevel method, the same name as the I_Dll2Unity
 * call.
 */
namespace GameLogic.Scene
{
    using GameLogic.Framework;

    public interface ISceneMgr
    {
        void OnPreLoadLevel();
    }
}
