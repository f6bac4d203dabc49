// Stands in for UnityEngine.NetworkReachability: kind of network connection.
namespace UnityEngine
{
    public enum NetworkReachability
    {
        ReachableViaLocalAreaNetwork = 2,
    }
}
