// Stands in for UnityEngine.SphereCollider: a sphere shape.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
    }
}
