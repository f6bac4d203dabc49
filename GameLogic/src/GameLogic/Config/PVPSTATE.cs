namespace GameLogic.Config
{
    /// <summary>
    /// 竞技场战队晋级状态；STATE_MAX 是最高一级，没有下一步。
    /// </summary>
    public enum PVPSTATE
    {
        STATE_MAX = 4
    }
}
