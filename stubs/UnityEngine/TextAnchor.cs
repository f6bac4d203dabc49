// Stands in for UnityEngine.TextAnchor: text alignment.
namespace UnityEngine
{
    public enum TextAnchor
    {
        MiddleLeft = 3,
        MiddleCenter = 4,
    }
}
