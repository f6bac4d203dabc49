// Stands in for UnityEngine.MeshFilter: holds a mesh (made by CreatePrimitive).
namespace UnityEngine
{
    public class MeshFilter : Component
    {
    }
}
