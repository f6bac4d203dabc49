namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Ids of the game's connections. The stress test uses plain numbers as ids too.
    /// </summary>
    public enum EConnClient : ushort
    {
        eCC_Main = 0,
        eCC_Battle = 1,
    }
}
