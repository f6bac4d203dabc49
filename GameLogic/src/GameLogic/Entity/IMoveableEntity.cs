/*
 * Declares a movable object with a settable position, target, speed, rotation and name, along with
 * bounce values and an owning attacker. It does not extend IBaseEntity.
 */
namespace GameLogic.Entity
{
    using GameLogic.Fight.Attacker;
    using UnityEngine;

    interface IMoveableEntity
    {
        int f_uBounceNum { get; }

        float f_fBounceLength { get; }

        Vector3 f_position { get; set; }

        Vector3 f_targetPosition { get; set; }

        float f_fMoveSpeed { get; set; }

        Quaternion f_direction { get; set; }

        Vector3 f_localEulerAngles { get; set; }

        string f_sName { get; set; }

        CSBaseAttacker owner { get; }

        /// <summary>
        /// IBullet declares SelfRotate, SetParticleRotation, f_transform and f_bLog with matching
        /// signatures.
        /// </summary>
        void SelfRotate();

        void SetParticleRotation(Vector3 vector3);

        Transform f_transform { get; }

        bool f_bLog { get; }
    }
}
