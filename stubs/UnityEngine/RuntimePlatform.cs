// Stands in for UnityEngine.RuntimePlatform: the platforms the game tests for.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }
}
