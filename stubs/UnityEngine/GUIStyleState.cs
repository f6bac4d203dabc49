// Stands in for UnityEngine.GUIStyleState: a GUI style's look in one state.
namespace UnityEngine
{
    public sealed class GUIStyleState
    {
        public Color textColor = Color.black;
    }
}
