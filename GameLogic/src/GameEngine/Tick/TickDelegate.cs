namespace GameEngine.Tick
{
    /// <summary>
    /// Callback run by CSTickMgr each time a registered tick comes due.
    /// </summary>
    public delegate void TickDelegate();
}
