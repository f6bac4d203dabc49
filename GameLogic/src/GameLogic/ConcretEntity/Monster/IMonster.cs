/*
 * Declares the monster contract: an attacker with a settable position, a wall X position and
 * scale, a reset by monster name and wall distance, and animation and parenting calls.
 */
namespace GameLogic.ConcretEntity.Monster
{
    using GameLogic.ConcretEntity.Character;
    using GameLogic.Fight.Attacker;
    using UnityEngine;

    interface IMonster : IBaseAttacker
    {
        /// <summary>
        /// The new modifier adds a setter over the inherited get-only position.
        /// </summary>
        new Vector3 f_position { get; set; }

        bool f_bPlayPushOver { get; set; }

        float f_fWallPosX { get; }

        float f_fScal { set; }

        GameObject f_goTitle { get; }

        void Reset(string sMonsterName, Vector3 pos, bool bIsPlayer, float fWallDistance);

        /// <summary>
        /// This has the same signature as the inherited IBaseSufferer.GetChildren, so one
        /// implementing method covers both.
        /// </summary>
        GameObject GetChildren(string ChildrenName);

        void DestoryImmediately();

        void PlayAni(EActionState eActionState, bool bClampForever = false);

        float GetAniLength(EActionState eActionState);

        bool CheckInWall(Vector3 vec3Pos);

        void SetParent(GameObject parent);
    }
}
