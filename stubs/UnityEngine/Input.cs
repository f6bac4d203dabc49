// Stands in for UnityEngine.Input: mouse and touch state (no device here: the mouse rests, no touches).
namespace UnityEngine
{
    public static class Input
    {
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition = Vector3.zero;

        public static bool anyKey { get { return false; } }
        public static int touchCount { get { return 0; } }

        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }

        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
    }
}
