namespace GameLogic.Config.MultiLevelMatEffect
{
    /// <summary>
    /// Levels start at 1; none (0) marks a level not read yet.
    /// </summary>
    public enum EMaterialLevel
    {
        none = 0,
        eML_Low = 1,
        eML_Middle = 2,
        eML_High = 3
    }

    /// <summary>
    /// Numbered 1 to 3 like EMaterialLevel; none (0) marks a level not read yet.
    /// </summary>
    public enum EEffectComplexLevel
    {
        none = 0,
        eECL_Low = 1,
        eECL_Middle = 2,
        eECL_High = 3
    }
}
