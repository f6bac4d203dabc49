/*
 * Item categories numbered from 1, so the enum's default value 0 matches none of them.
 */
namespace GameLogic.Config
{
    /// <summary>
    /// 背包分页用的物品类型
    /// </summary>
    public enum ItemType_Enum
    {
        ITEM_BLUE_RESOLVE = 1,
        ITEM_PURPLE_RESOLVE = 2,
        ITEM_ORANGE_RESOLVE = 3,
        ITEM_COST_RESOLVE = 4,
        ITEM_RUNE = 5,
        ITEM_EQUIP_CHEST = 6
    }
}
