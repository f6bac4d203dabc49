namespace GameLogic
{
    /// <summary>
    /// 抽卡的消耗方式
    /// </summary>
    public enum ConsumeType
    {
        Scroll = 1
    }
}
