/*
 * Declares the wall contract: a sufferer with a title object, a battle distance, observer
 * registration, animation, and calls to destroy the wall or close it.
 */
namespace GameLogic.ConcretEntity.Building.Wall
{
    using GameLogic.ConcretEntity.Character;
    using GameLogic.Entity;
    using GameLogic.Fight.Sufferer;
    using UnityEngine;

    interface IWall : IBaseSufferer
    {
        GameObject f_goTitle { get; }

        float GetBattleDistance(Vector3 vecPos);

        void AddObserver(IBattlerObserver observer);

        void RemoveObserver(IBattlerObserver observer);

        /// <summary>
        /// bClampForever defaults to false only for calls made through IWall.
        /// </summary>
        void PlayAni(EActionState eActionState, bool bClampForever = false);

        void DestroyWall();

        void RestCloseWall(bool bClose);
    }
}
