// Stands in for UnityEngine.MeshCollider: a mesh shape.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
    }
}
