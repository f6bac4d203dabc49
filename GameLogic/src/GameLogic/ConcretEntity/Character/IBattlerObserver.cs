/*
 * Declares the two callbacks required of objects that IFort and IWall accept as observers.
 */
namespace GameLogic.ConcretEntity.Character
{
    interface IBattlerObserver
    {
        void ResetTarget();

        void ObserverDie();
    }
}
