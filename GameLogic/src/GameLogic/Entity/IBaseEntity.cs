/*
 * Declares the read-only position and radius that sufferers and attackers inherit.
 */
namespace GameLogic.Entity
{
    using UnityEngine;

    interface IBaseEntity
    {
        Vector3 f_position { get; }

        float f_fRadius { get; }
    }
}
