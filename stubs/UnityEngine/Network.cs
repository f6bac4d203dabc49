// Stands in for UnityEngine.Network: this machine as a network player.
namespace UnityEngine
{
    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }
}
