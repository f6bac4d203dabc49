/// <summary>
/// 战斗中提示气泡的种类（CSBubble）
/// </summary>
public enum eBubbleType
{
    eBT_Magic,
    eBT_Population,
    eBT_ColdDown,
    eBT_FortUpgrade
}
