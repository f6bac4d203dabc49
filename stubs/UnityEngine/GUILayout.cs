// Stands in for UnityEngine.GUILayout: auto-laid-out GUI, recorded and pressed as GUI's controls.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            UnityHost.GuiDraw("Button", text);
            return UnityHost.GuiTakePress(text);
        }

        public static void Label(string text, params GUILayoutOption[] options) { UnityHost.GuiDraw("Label", text); }

        public static void BeginArea(Rect screenRect) { }

        public static void EndArea() { }

        /// <summary>
        /// Returns the position unchanged in this stub, while Unity returns it as scrolled by the
        /// user.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }

        public static void EndScrollView() { }
    }
}
