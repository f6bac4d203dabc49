// Stands in for UnityEngine.GUI: immediate-mode GUI, recorded for the host, pressed by the host.
namespace UnityEngine
{
    // Immediate-mode GUI. Nothing is drawn; each control is recorded for the host (UnityHost.GuiDrawn), a
    // button answers true when the host has pressed its caption (UnityHost.PressButton), and a text field
    // answers the text the host typed into it (UnityHost.TypeGui).
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin = new GUISkin();

        public static bool Button(Rect position, string text)
        {
            UnityHost.GuiDraw("Button", text);
            return UnityHost.GuiTakePress(text);
        }

        public static void Label(Rect position, string text) { UnityHost.GuiDraw("Label", text); }

        public static string TextField(Rect position, string text, int maxLength)
        {
            string typed = UnityHost.GuiTakeText(text);
            if (typed != null)
            {
                text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
            }
            UnityHost.GuiDraw("TextField", text);
            return text;
        }

        public static string TextArea(Rect position, string text, int maxLength)
        {
            UnityHost.GuiDraw("TextArea", text);
            return text;
        }

        // draws the window's contents at once; the window does not move
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            UnityHost.GuiDraw("Window", text);
            func(id);
            return clientRect;
        }

        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
    }
}
