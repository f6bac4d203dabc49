namespace GameLogic.Scene.BattleScene
{
    /// <summary>
    /// Called when a refresh warning has finished showing, to send out the announced wave.
    /// </summary>
    public delegate void RefreshWarnCallBack();
}
