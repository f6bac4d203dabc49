namespace GameLogic.Config
{
    /// <summary>
    /// BaseItemCfg 的物品类型列。1 是可使用的普通物品（如经验药水）。
    /// </summary>
    public enum ItemType
    {
        COMMON = 1,
        PAPER = 2,
        Solider = 3,
        CooperativeSkill = 4
    }
}
