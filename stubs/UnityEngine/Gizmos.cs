// Stands in for UnityEngine.Gizmos: editor debug drawing (nothing drawn here).
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
