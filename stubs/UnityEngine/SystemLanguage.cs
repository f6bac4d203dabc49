// Stands in for UnityEngine.SystemLanguage: the device language (a Chinese device).
namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese = 6,
    }
}
