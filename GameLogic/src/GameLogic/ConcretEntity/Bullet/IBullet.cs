/*
 * Declares the bullet contract on top of IBaseEntity, adding settable position and rotation, setup
 * from a CSBullet, material and tail effect calls, and teardown.
 */
namespace GameLogic.ConcretEntity.Bullet
{
    using GameLogic.Fight.Attacker;
    using GameLogic.Entity;
    using UnityEngine;

    interface IBullet : IBaseEntity
    {
        bool f_bLog { get; }

        /// <summary>
        /// The new modifier hides the inherited get-only f_position and adds a setter; one public
        /// property in an implementer can satisfy both.
        /// </summary>
        new Vector3 f_position { get; set; }

        Quaternion dir { get; set; }

        Vector3 localEulerAngles { get; set; }

        void DestroyBullet();

        /// <summary>
        /// When callers leave them out, uBulletNum arrives as -1 and owner as null.
        /// </summary>
        void InitBulletInfo(CSBullet bullet, string tarBone, int uBulletNum = -1, CSBaseAttacker owner = null);

        void SetMaterial(bool bIsPlayer);

        void UnLockBullet();

        void AddTailEffect(string sBulletName, string sModelName);

        Transform f_transform { get; }

        void SelfRotate();

        void SetParticleRotation(Vector3 vecDir);
    }
}
