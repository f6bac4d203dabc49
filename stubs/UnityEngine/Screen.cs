// Stands in for UnityEngine.Screen: a fixed landscape phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = -2;   // -2: system setting, -1: never sleep

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height }; }
        }
    }
}
