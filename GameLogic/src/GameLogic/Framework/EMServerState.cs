/*
 * Server-list states, valued 1 to 4: enabled, crowded, full and under maintenance.
 */
namespace GameLogic.Framework
{
    /// <summary>
    /// 服务器列表中服务器的状态
    /// </summary>
    public enum EMServerState
    {
        EM_SERVER_ENABLE = 1,
        EM_SERVER_CROWDED = 2,
        EM_SERVER_FULL = 3,
        EM_SERVER_MAINTAIN = 4
    }
}
