// Stands in for UnityEngine.GUISkin: the styles of the GUI controls.
namespace UnityEngine
{
    public sealed class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle verticalScrollbar = new GUIStyle();
        public GUIStyle verticalScrollbarThumb = new GUIStyle();
    }
}
