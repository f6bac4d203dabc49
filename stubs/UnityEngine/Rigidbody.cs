// Stands in for UnityEngine.Rigidbody: a physics body (forces only kept, no simulation).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;

        public void AddForce(Vector3 force) { velocity += force; }
    }
}
