namespace GameLogic.Config
{
    /// <summary>
    /// 英雄新标记；服务器发 1 表示有标记，其他值表示没有。
    /// </summary>
    public enum HeroMainMarkEnumCfg
    {
        MARK_IS_YES = 1
    }
}
