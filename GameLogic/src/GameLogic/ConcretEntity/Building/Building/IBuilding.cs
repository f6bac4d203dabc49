/*
 * Defines what a Unity-side building component must provide to the CSBuilding logic: position,
 * size, child lookup for hit effect points, the title object used for the HP bar, the wall slots,
 * and hooks to reset, despawn and parent bullets.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Entity;
using GameLogic.ConcretEntity.Building;
using GameLogic.Fight.Sufferer;
using GameLogic.Fight.Attacker;
using GameLogic.ConcretEntity.Building.Building;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.Scene.BattleScene;
using GameLogic.ConcretEntity.Character;

namespace GameLogic.ConcretEntity.Building.Building
{
    internal interface IBuilding : IBaseAttacker
    {
        Vector3 GetNearestPos(Vector3 vec3Pos);
        string GetModelName();
        /// <summary>
        /// Fills the list of objects where hit effects appear, and reports whether there is more
        /// than one.
        /// </summary>
        void SetSufferEffectPoint(out List<GameObject> lstSufferPoints, out bool bMulSufferPoints);
        GameObject GetChildren(string sName);
        bool f_bIsPlayer { get; }
        CSBuilding f_building { get; }
        Vector3 f_position { get; }
        float f_fRadius { get; }
        float f_fHeight { get; }
        bool f_bInsideOfWall { get; } 
        
        GameObject f_goTitle {get;} 
        /// <summary>
        /// uState uses the same 0/1/2 ownership values as CSBuilding.
        /// </summary>
        void Reset(string sBuildingName, int uState); 
        void DestroyHouseBtn();
        void DestroyBuilding(float fDestroyTime);
        CSWall[] f_arrWall { get; }
        void BindingBullet(GameObject goBullet, string tarBone);
    }
}
