using UnityEngine;
using GameLogic.Entity;
using GameLogic.ConcretEntity.Building;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Building.Mine;

namespace GameLogic.ConcretEntity.Building.Mine  
{
    /// <summary>
    /// Bridge from CSMine to its Unity object.
    /// A mine is a plain entity: it has a position and radius but cannot attack or be hit.
    /// </summary>
    internal interface IMine : IBaseEntity
    {
        Vector3 f_position { get; }
        float f_fRadius { get; }
        float f_fHeight { get; }
        CSMine f_mine { get; }
    }
}
