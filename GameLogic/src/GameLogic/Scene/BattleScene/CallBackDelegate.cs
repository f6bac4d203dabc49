namespace GameLogic.Scene.BattleScene
{
    /// <summary>
    /// Called when the battle start effect has played, to start the battle.
    /// </summary>
    public delegate void CallBackDelegate();
}
