namespace GameLogic.Config
{
    /// <summary>
    /// 英雄装备槽的镶嵌状态, with the values CSInitEquipMsgGuide.RetEquipState documents (0 is no data).
    /// </summary>
    public enum InlayState
    {
        eIsUncanInlay = 1,
        eIsSimpleCanInlay = 2,
        eIsComplexCanInlay = 3
    }
}
