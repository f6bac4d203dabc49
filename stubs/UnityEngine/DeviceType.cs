// Stands in for UnityEngine.DeviceType: kind of device.
namespace UnityEngine
{
    public enum DeviceType
    {
        Handheld = 1,
    }
}
