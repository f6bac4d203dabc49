namespace GameLogic.Item.Equip
{
    /// <summary>
    /// Equipment slot state as I_Unity2Dll.RetEquipState gives it: 0 empty, 1 to 3 the inlay
    /// states (1 level too low, 2 simple inlay, 3 needs crafting), 4 inlaid.
    /// </summary>
    public enum eEquipState
    {
        Dont = 0,
        LowerHeroLevel = 1,
        LowerHeroLevel1 = 2,
        LowerHeroLevel2 = 3,
        Had = 4,
    }
}
