// Stands in for UnityEngine.EventType: kinds of GUI event.
namespace UnityEngine
{
    public enum EventType
    {
        MouseMove = 2,
    }
}
