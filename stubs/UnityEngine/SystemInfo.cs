// Stands in for UnityEngine.SystemInfo: facts about the device (a desktop standing in for a phone).
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName.ToLowerInvariant() + "-stand-in"; } }
        public static string deviceModel { get { return "Stand-in device"; } }
        /// <summary>
        /// Always Handheld in this stub. Unity reports the real device type, such as Desktop on a
        /// PC.
        /// </summary>
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static string graphicsDeviceName { get { return "Stand-in GPU"; } }
        public static string graphicsDeviceVendor { get { return "Stand-in"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static bool supportsImageEffects { get { return false; } }
    }
}
