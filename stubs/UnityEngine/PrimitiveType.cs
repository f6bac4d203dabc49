// Stands in for UnityEngine.PrimitiveType: the built-in meshes.
namespace UnityEngine
{
    public enum PrimitiveType
    {
        Plane = 4,
    }
}
