// Stands in for UnityEngine.GUILayoutOption: a layout hint (ignored).
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
    }
}
