namespace GameLogic.Item.Hero
{
    /// <summary>
    /// The same slot states as eEquipState, as the hero window labels them.
    /// </summary>
    public enum enumEquipState
    {
        None = 0,           //无装备
        UnEquiped = 1,      //未装备
        CanUse = 2,         //可装备
        CanSynthesis = 3,   //可合成
        Equiped = 4,        //已装备
    }
}
