namespace GameLogic.ConcretEntity.Building.Mine
{
    using GameLogic.Entity;

    /// <summary>
    /// A mine is a plain entity: it has a position and radius but cannot attack or be hit.
    /// </summary>
    interface IMine : IBaseEntity
    {
        float f_fHeight { get; }
    }
}
