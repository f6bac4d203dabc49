namespace GameLogic.Config.MultiLevelMatEffect
{
    /// <summary>
    /// Levels start at 1, so a default-valued variable of 0 matches none of them.
    /// </summary>
    public enum EMaterialLevel
    {
        eML_Low = 1,
        eML_Middle = 2,
        eML_High = 3
    }

    /// <summary>
    /// Numbered 1 to 3 like EMaterialLevel; 0 is not a defined level.
    /// </summary>
    public enum EEffectComplexLevel
    {
        eECL_Low = 1,
        eECL_Middle = 2,
        eECL_High = 3
    }
}
