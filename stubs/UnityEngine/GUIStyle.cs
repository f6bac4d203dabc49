// Stands in for UnityEngine.GUIStyle: how a GUI control looks.
namespace UnityEngine
{
    public sealed class GUIStyle
    {
        public int fontSize;
        public bool wordWrap;
        public bool richText;
        public TextAnchor alignment;
        public float fixedWidth;
        public GUIStyleState normal = new GUIStyleState();
    }
}
