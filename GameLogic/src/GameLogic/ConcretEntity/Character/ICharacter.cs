/*
 * Declares the character contract: an attacker that also exposes its model, title, shadow and
 * effect GameObjects, RVO movement control, animation queries and destruction. Position and
 * rotation can be set here, and Reset, ChangeMaterial and SetDir take the side and direction data
 * a character is set up with.
 */
namespace GameLogic.ConcretEntity.Character
{
    using GameLogic.Entity;
    using GameLogic.Fight.Attacker;
    using GameLogic.Fight.Sufferer;
    using UnityEngine;
    using GameLogic.Framework;
    using GameLogic.ConcretEntity.Character.Property;
    using GameLogic.Fight.Skill;

    interface ICharacter : IBaseAttacker
    {
        int f_uGraphMask { get; set; }

        Quaternion f_vecDir { get; set; }

        /// <summary>
        /// This has the same name and type as IBaseEntity.f_position, so it hides the inherited
        /// getter and adds a setter; one public property in an implementer serves both.
        /// </summary>
        Vector3 f_position { get; set; }

        Quaternion f_quaRotation { get; set; }

        GameObject f_goRVOModel { get; }

        Transform f_transRVOModel { get; }

        GameObject f_gModel { get; }

        GameObject f_goChest { get; }

        GameObject f_goTitle { get; }

        Transform f_transTitle { get; }

        GameObject f_goAttack { get; }

        GameObject f_gShadow { get; }

        Transform f_transShadow { get; }

        GameObject f_goGongji { get; }

        GameObject f_goGongji1 { get; }

        GameObject f_goHead { get; }

        GameObject f_goTrail { get; }

        GameObject f_Pocket { get; }

        /// <summary>
        /// The property is set-only, so callers can switch RVO rotation updates on or off but
        /// cannot read the flag through this interface.
        /// </summary>
        bool f_bCanUpdateRVORotation { set; }

        bool isLocked { get; }

        void AddGatherScriptBySkill();

        Vector3 GetAttackPos(int uBulletNum);

        /// <summary>
        /// sScale defaults to 1.0f for calls made through ICharacter.
        /// </summary>
        void Reset(Vector3 pos, bool bIsPlayer, float sScale = 1.0f);

        void ChangeModelScale(Vector3 vec3);

        void ChangeMaterial(bool bIsPlayer, string specifiedMaterialName, bool bForceChange);

        void SetColliderIsTrigger(bool bValue);

        void SetIsKinematic();

        void OnSufferCharge();

        /// <summary>
        /// PlayAni and PlayAnimation have the same signature; the interface alone does not tell
        /// them apart.
        /// </summary>
        void PlayAni(EActionState eActionState, bool bClampForever);

        void PlayAnimation(EActionState eActionState, bool bClampForever);

        bool IsPlaying(EActionState eState);

        bool isAttack();

        bool isSkill();

        /// <summary>
        /// fDestroyTime goes only to this delayed variant; DestoryPlayerImmediately takes no delay.
        /// </summary>
        void DestroyPlayer(float fDestroyTime);

        void DestoryPlayerImmediately();

        void SetHitBoxActive(bool bFlag);

        void OnSufferShock(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier);

        void SetMoveBattlerTarget(CSBaseSufferer traget);

        void SetMoveVecTarget(Vector3 traget);

        void SetRVOState(bool bRvoState);

        void DoStopMove();

        void DoResumeMove();

        float BlowUp(Vector3 vecDir);

        bool f_bIsGameOver { get; set; }

        void SufferHightlight();

        float GetClipLength(EActionState uState);

        void BindingBullet(GameObject goBullet, string tarBone);

        float GetDieActionStateTime();

        void SetRvoControllerActive(bool bStata);

        void SetDir(Vector3 vecDir, Vector3 vecPos);

        bool f_bLog { get; }

        GameObject f_goModel { get; }
    }
}
