namespace GameLogic.Framework
{
    /// <summary>
    /// Positions in the list that I_Unity2Dll.GetSelectHeroData returns (0 name, 1 display name,
    /// 2 sprite).
    /// </summary>
    enum C2I_SelectHeroKey
    {
        Level = 3,
        LevelSub = 4,       // 星级
        StagePicture = 5,
    }
}
