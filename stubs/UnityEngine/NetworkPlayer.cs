// Stands in for UnityEngine.NetworkPlayer: a network peer (this machine: loopback).
namespace UnityEngine
{
    public struct NetworkPlayer
    {
        public string ipAddress { get { return "127.0.0.1"; } }
    }
}
