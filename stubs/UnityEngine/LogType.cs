// Stands in for UnityEngine.LogType: kinds of log message (order as Unity's; callers index by it).
namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }
}
