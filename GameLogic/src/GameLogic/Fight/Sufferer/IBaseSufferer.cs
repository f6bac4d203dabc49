/*
 * Declares what each sufferer provides: a nearest position, a model name, effect points and child
 * lookup. Because SetSufferEffectPoint uses out parameters, implementers must assign both before
 * returning.
 */
namespace GameLogic.Fight.Sufferer
{
    using GameLogic.Entity;
    using System.Collections.Generic;
    using UnityEngine;

    interface IBaseSufferer : IBaseEntity
    {
        Vector3 GetNearestPos(Vector3 vec3Pos);

        string GetModelName();

        void SetSufferEffectPoint(out List<GameObject> lstSufferPoints, out bool bMulSufferPoints);
        GameObject GetChildren(string sName);
    }
}
