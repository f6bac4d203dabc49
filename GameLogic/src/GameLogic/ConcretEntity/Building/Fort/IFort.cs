/*
 * Declares what a fort object must provide. Through IBaseAttacker it is also a sufferer and an
 * entity with a position and radius. On top of that it adds calls to stop and resume movement,
 * play animations, show and hide the fort, and run repair. It also lets callers register the
 * characters that stand within its walls.
 */
namespace GameLogic.ConcretEntity.Building.Fort
{
    using GameLogic.Entity;
    using GameLogic.Fight.Sufferer;
    using GameLogic.ConcretEntity.Character;
    using UnityEngine;
    using GameLogic.Fight.Attacker;
    using GameLogic.Fight.Skill;

    interface IFort : IBaseAttacker
    {
        float f_height { get; }

        Vector3 f_vecFortDir { get; }

        Vector3 f_vec3FortRefresh01 { get; }

        Vector3 f_vec3FortRefresh02 { get; }

        Quaternion f_quaRotation { get; set; }

        void ShowFort();

        void ShowFortBirth();

        void DoStopMove();

        void DoResumeMove();

        void SetMoveBattlerTarget(CSBaseSufferer target);

        float GetBattleDistance(Vector3 vec3Pos);

        /// <summary>
        /// Registration takes an IBattlerObserver, so only objects with ResetTarget and ObserverDie
        /// can be added; DeleteInWallCharacter takes the same type to undo a registration.
        /// </summary>
        void AddInWallCharacter(IBattlerObserver observer);

        void DeleteInWallCharacter(IBattlerObserver observer);

        void PlayAniByName(string sName);

        /// <summary>
        /// IWall and IMonster give bClampForever a default of false, but here it has none, so every
        /// call made through IFort must pass it.
        /// </summary>
        void PlayAni(EActionState eActionState, bool bClampForever);

        GameObject f_goTitle { get; }

        void Fly();

        void BindingBullet(GameObject gameObject, string tarBone);

        bool CheckInWall(Vector3 vec3Pos);

        void PlayFortRepair();

        void RemoveFortRepair();

        void ReadyRemoveRestSoldier();

        void SetCanShowAward(bool bCanShow);

        void HideFort();
    }
}
