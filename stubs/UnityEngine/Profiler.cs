// Stands in for UnityEngine.Profiler: memory figures of loaded objects (a texture counts 4 bytes a pixel).
namespace UnityEngine
{
    public static class Profiler
    {
        public static int GetRuntimeMemorySize(Object o)
        {
            Texture t = o as Texture;
            return t == null ? 0 : t.width * t.height * 4;
        }
    }
}
